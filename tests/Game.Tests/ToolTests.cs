/*
 * Drives the game through GameRun's scripted input (frames, keys, clicks and GUI clicks) and
 * checks what each developer tool changes. It covers the F9 debug panel and its shift shortcuts,
 * the breakdown generator tester's log, and the self-sizing container, frame and orbit camera.
 * Each test starts its own scene with GameRun.Start before sending any commands.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// T1 to T3: the developer tools and a scene part that sizes itself.
    /// </summary>
    public class ToolTests
    {
        /// <summary>
        /// Sets up a region session, shows that the panel is hidden until F9 is pressed, then
        /// checks that each panel button and shortcut changes the mission, unit, reputation,
        /// district or month state by exactly one step.
        /// </summary>
        [Fact]
        public void T1_DebugPanel_F9OpensItInARegion_ShortcutsAndButtonsActOnTheMonth()
        {
            // Fresh player data, a zero tick count and the first region make the month label
            // predictable when End Month is pressed later.
            PlayerData.CreateNewData();
            Timer.MonthTicksElapsed = 0;
            Region.Current = Region.Regions[0];
            GameRun.Start("Region1");
            // Two frames let the region's opening prompt appear before its OK button is clicked,
            // so the prompt no longer covers the debug panel.
            GameRun.Do("frames 2", "click PromptHolder/Prompt(Clone)/OK");
            Assert.DoesNotContain("End Month", GameRun.Show("DebugActions"));

            string screen = GameRun.Do("key F9", "show DebugActions");
            Assert.Contains("Button \"End Month\"", screen);
            // Each "+" button adds one item, so Single holds only if the scene started with no
            // missions and no cars.
            GameRun.Do("guiclick + Breakdown", "guiclick + Car");
            Assert.Single(Region.Current.Missions);
            Assert.Single(Unit.GetUnits<Car>());

            // The shortcut amounts are checked against values read just before, so the tests hold
            // whatever reputation or district control the region starts with.
            float reputation = Region.Current.CurrentReputation;
            GameRun.Do("key LeftShift+F6");
            Assert.Equal(reputation + 100, Region.Current.CurrentReputation);
            int controlled = System.Array.FindAll(Region.Current.Districts, delegate(District d) { return d.Controlled; }).Length;
            GameRun.Do("key LeftShift+F7");
            Assert.Equal(controlled + 1, System.Array.FindAll(Region.Current.Districts, delegate(District d) { return d.Controlled; }).Length);

            // Three frames after End Month let the month change finish. It must leave no missions
            // open and the label must read January.
            screen = GameRun.Do("guiclick End Month", "wait 3", "show");
            Assert.Empty(Region.Current.Missions);
            Assert.Contains("Month [UILabel text=\"Month: January\"]", screen);
        }

        [Fact]
        public void T2_BreakdownGeneratorTester_LogsTheShareOfEachBreakdownOfARun()
        {
            GameRun.Start("Intro");
            BreakdownGeneratorTester tester = new GameObject("Tester").AddComponent<BreakdownGeneratorTester>();
            tester.BreakdownsToGenerate = 40;
            tester.RunningTest = true;
            // The tester reports through Console.Error, so the stream is captured into a writer
            // for the length of the run.
            System.IO.StringWriter log = new System.IO.StringWriter();
            System.IO.TextWriter stderr = System.Console.Error;
            System.Console.SetError(log);
            try
            {
                GameRun.Do("frames 45");
            }
            finally
            {
                // Restoring the stream in finally keeps later tests writing to the real error
                // output even if the frames throw.
                System.Console.SetError(stderr);
            }
            Assert.Contains("Total breakdowns generated: 40", log.ToString());
            int counted = 0;
            // Each "...Breakdown: n (" line gives one breakdown type's count. The counts must add
            // up to the 40 requested, so no breakdown goes missing from the tally.
            foreach (System.Text.RegularExpressions.Match share in System.Text.RegularExpressions.Regex.Matches(log.ToString(), @"\w+Breakdown: (\d+) \("))
            {
                counted += int.Parse(share.Groups[1].Value);
            }
            Assert.Equal(40, counted);
            // The tester clears RunningTest itself once the run is done, which shows that 45
            // frames were enough for 40 breakdowns.
            Assert.False(tester.RunningTest);
        }

        [Fact]
        public void T3_ResizeWidgetContainer_FitsTheBoundsOfItsChildWidgetsPlusTheOffset()
        {
            GameRun.Start("Intro");
            GameObject container = new GameObject("Container");
            UIWidget widget = container.AddComponent<UIWidget>();
            ResizeWidgetContainer resize = container.AddComponent<ResizeWidgetContainer>();
            resize.offset = new Vector2(10, 20);
            // With 100-unit child widgets centred on these points, as the expected numbers assume,
            // the bounds run from x 100 to 320 and y -50 to 80, that is 220 by 130. Adding the
            // offset of 10 by 20 gives 230 by 150.
            Vector3[] positions = { new Vector3(150, 0, 0), new Vector3(270, 30, 0) };
            foreach (Vector3 position in positions)
            {
                GameObject child = new GameObject("Child");
                child.transform.parent = container.transform;
                child.transform.localPosition = position;
                child.AddComponent<UIWidget>();
            }
            // The resize happens on request only; one frame later the container widget has taken
            // the new size.
            resize.resizeNow = true;
            GameRun.Do("frames 1");
            Assert.Equal(230, widget.width);
            Assert.Equal(150, widget.height);

            // ScaleToFitWidgets: a larger top margin moves the frame up.
            GameObject frame = new GameObject("Frame");
            // The frame is built inactive so that its widget parent and margins are already set
            // when it activates and fits itself.
            frame.SetActive(false);
            ScaleToFitWidgets fit = frame.AddComponent<ScaleToFitWidgets>();
            fit.widgetParent = container.transform.GetChild(0);
            fit.margins = new ScaleToFitWidgets.Margins();
            fit.margins.top = 20;
            frame.SetActive(true);
            Assert.Equal(10f, frame.transform.localPosition.y);

            // An orbit camera that starts looking up and to the left keeps its heading when the
            // right button goes down with the pointer still.
            GameRun.Do("rclickat 0 0");
            // The right click at 0 0 just before this puts the pointer there, so the next press
            // comes with no pointer movement at all.
            GameObject orbit = new GameObject("Orbit");
            orbit.transform.position = new Vector3(3, -2, -5);
            orbit.AddComponent<CameraOrbit>();
            Vector3 facing = orbit.transform.forward;
            GameRun.Do("rclickat 0 0");
            // A change of under a tenth of a degree counts as keeping the heading.
            Assert.True(Vector3.Angle(facing, orbit.transform.forward) < 0.1f);
        }
    }
}
