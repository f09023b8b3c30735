using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// T1 and T2: the developer tools.
    /// </summary>
    public class ToolTests
    {
        [Fact]
        public void T2_BreakdownGeneratorTester_LogsTheShareOfEachBreakdownOfARun()
        {
            GameRun.Start("Intro");
            BreakdownGeneratorTester tester = new GameObject("Tester").AddComponent<BreakdownGeneratorTester>();
            tester.BreakdownsToGenerate = 40;
            tester.RunningTest = true;
            System.IO.StringWriter log = new System.IO.StringWriter();
            System.IO.TextWriter stderr = System.Console.Error;
            System.Console.SetError(log);
            try
            {
                GameRun.Do("frames 45");
            }
            finally
            {
                System.Console.SetError(stderr);
            }
            Assert.Contains("Total breakdowns generated: 40", log.ToString());
            int counted = 0;
            foreach (System.Text.RegularExpressions.Match share in System.Text.RegularExpressions.Regex.Matches(log.ToString(), @"\w+Breakdown: (\d+) \("))
            {
                counted += int.Parse(share.Groups[1].Value);
            }
            Assert.Equal(40, counted);
            Assert.False(tester.RunningTest);
        }
    }
}
