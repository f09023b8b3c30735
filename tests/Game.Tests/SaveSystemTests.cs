/*
 * Checks that a game saves and loads through the menu slots, and checks the save system's own
 * rules. M16 changes the game, saves it to a slot, changes it again, and loads the slot back. The
 * other tests call SaveDataCreator, BinarySaveWriter and SaveDataRestorer directly on Holder's
 * statics and the Node graph they reach. Holder's fields are static, so values set in one test
 * remain until another overwrites them.
 */
using System.IO;
using SaveGameSystem;
using SaveGameSystem.GUI;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// M16 and the rules of the save system: which fields a save holds, shared references and
    /// cycles, and objects rebuilt through their parameterless constructors.
    /// </summary>
    public class SaveSystemTests
    {
        [Fact]
        public void M16_SaveFromTheMainMenuAndLoadTheSlotBack_RestoresTheSavedGame()
        {
            const string ui = "HQ_Menu/UI/";
            MenuTests.Start(true);
            Region.Regions[0].CurrentReputation = 1000;
            Reputation.AddReputation(60);
            PlayerData.Current.PurchaseUnit<Car>(1, 2);
            Upgrade.PurchaseUpgrade(Upgrade.Upgrades[0].UpgradeType);
            // These values are read after the changes and before saving; after the load they must
            // come back, and the later purchase, upgrade and reputation changes must be undone.
            float reputation = Region.Regions[0].CurrentReputation;
            float members = Reputation.GetTotalReputation();
            int budget = Budget.Available;

            GameRun.Do("key S", "click " + ui + "MainMenu/Grid/Save", "click " + ui + "SaveMenu(Clone)/Slots/Slot2", "type " + ui + "SaveMenu(Clone)/Name First month", "click " + ui + "SaveMenu(Clone)/Save");
            Assert.Contains("Name [UILabel text=\"First month\"]", GameRun.Show(ui + "SaveMenu(Clone)/Slots/Slot2"));
            GameRun.Do("click " + ui + "SaveMenu(Clone)/Cancel");

            PlayerData.Current.PurchaseUnit<Car>(1, 3);
            Upgrade.PurchaseUpgrade(Upgrade.Upgrades[0].UpgradeType);
            Region.Regions[0].CurrentReputation = 0;
            Reputation.AddReputation(500);

            // Two frames let the load finish and the load menu close before the game is read.
            GameRun.Do("click " + ui + "MainMenu/Grid/Load", "click " + ui + "LoadMenu(Clone)/Slots/Slot2", "click " + ui + "LoadMenu(Clone)/Load", "frames 2");
            Assert.False(LoadMenu.IsOpen);
            Assert.Equal(2, Unit.GetUnits<Car>().Length);
            Assert.Equal(1, Upgrade.Upgrades[0].Level);
            Assert.Equal(reputation, Region.Regions[0].CurrentReputation);
            Assert.Equal(members, Reputation.GetTotalReputation());
            Assert.Contains("Value [UILabel text=\"" + budget + "\"]", GameRun.Show(ui + "Info/Budget"));
        }

        [Fact]
        public void FieldSelection_SharedReferencesAndCycles_SurviveASave()
        {
            Node first = new Node(1);
            Node second = new Node(2);
            first.Next = second;
            second.Next = first;
            first.Skipped = 7;
            first.hidden = 8;
            Holder.First = first;
            Holder.Second = second;
            Holder.NotSaved = 9;

            // The round trip through bytes makes the restore read only what the binary writer
            // kept.
            SaveGame save = WriteAndRead(Create(typeof(Holder)));
            Holder.First = null;
            Holder.Second = null;
            Holder.NotSaved = 0;
            // The restorer rebuilds each Node through its private parameterless constructor, so
            // the restored objects are new instances.
            new SaveDataRestorer().RestoreSave(save);

            Assert.NotSame(first, Holder.First);
            Assert.Equal(1, Holder.First.Value);
            // The cycle comes back as a cycle: each node's Next is the same instance Holder holds,
            // not a copy.
            Assert.Same(Holder.Second, Holder.First.Next);
            Assert.Same(Holder.First, Holder.Second.Next);
            // Skipped carries ExcludeFromSave, and hidden is internal rather than public, so
            // neither was saved and both restore as 0.
            Assert.Equal(0, Holder.First.Skipped);
            Assert.Equal(0, Holder.First.hidden);
            Assert.Equal(0, Holder.NotSaved);
        }

        [Fact]
        public void Restore_RaisesEachMissingPiece_OrSkipsItWhenExceptionsAreOff()
        {
            Holder.First = new Node(1);
            Holder.Other = new NoDefault(3);
            SaveGame save = Create(typeof(Holder));
            Holder.Other = null;
            // NoDefault has no parameterless constructor, so rebuilding Other throws.
            Assert.Throws<MissingConstuctorException>(delegate { new SaveDataRestorer().RestoreSave(save); });

            // With the saved NoDefault removed, the reference to it in Other points at nothing.
            save.Objects.RemoveAll(delegate(SavedObject saved) { return saved.TypeName.Contains("NoDefault"); });
            Assert.Throws<ObjectNotFoundException>(delegate { new SaveDataRestorer().RestoreSave(save); });

            // "Gone" names no field on Holder.
            save.Statics[0].Fields["Gone"] = 1;
            SaveDataRestorer lenient = new SaveDataRestorer();
            lenient.ExceptionsEnabled = false;
            // With exceptions off, the unknown field and the missing object are skipped: First is
            // still restored and Other stays null.
            lenient.RestoreSave(save);
            Assert.Equal(1, Holder.First.Value);
            Assert.Null(Holder.Other);

            save.Statics[0].Fields.Remove("Other");
            // The errors come one at a time. Without Other, the unknown field is raised next, and
            // once that is removed a reference that cannot be resolved is raised.
            Assert.Throws<FieldNotFoundException>(delegate { new SaveDataRestorer().RestoreSave(save); });
            save.Statics[0].Fields.Remove("Gone");
            Assert.Throws<ReferenceNotFoundException>(delegate { new SaveDataRestorer().RestoreSave(save); });
        }

        private static SaveGame Create(System.Type type)
        {
            SaveDataCreator creator = new SaveDataCreator();
            // The type has to be registered before CreateData, which fills the save from what was
            // registered.
            creator.AddStaticsToSave(type);
            SaveGame save = new SaveGame(new SaveHeader("test"));
            creator.CreateData(save);
            return save;
        }

        private static SaveGame WriteAndRead(SaveGame save)
        {
            BinarySaveWriter writer = new BinarySaveWriter();
            MemoryStream stream = new MemoryStream();
            writer.WriteSave(save, stream);
            // Rewinding is needed because ReadSave starts at the stream's current position.
            stream.Position = 0;
            return writer.ReadSave(stream);
        }

        /// <summary>
        /// Only public static fields are saved, minus any marked ExcludeFromSave.
        /// </summary>
        [SaveStaticFields(Visibilities.Public)]
        private class Holder
        {
            public static Node First;
            public static Node Second;
            public static NoDefault Other;
            [ExcludeFromSave]
            public static int NotSaved;
        }

        /// <summary>
        /// Public instance fields are saved. IncludeInSave adds the private _value, and
        /// ExcludeFromSave removes Skipped.
        /// </summary>
        [SaveInstanceFields(Visibilities.Public)]
        private class Node
        {
            public Node Next;
            [IncludeInSave]
            private int _value;
            [ExcludeFromSave]
            public int Skipped;
            internal int hidden;

            /// <summary>
            /// The restorer uses this constructor to rebuild saved nodes.
            /// </summary>
            private Node()
            {
            }

            public Node(int value)
            {
                _value = value;
            }

            public int Value
            {
                get { return _value; }
            }
        }

        private class NoDefault
        {
            public NoDefault(int value)
            {
            }
        }
    }
}
