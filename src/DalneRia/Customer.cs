using UnityEngine;

namespace DalneRia
{
    /// <summary>
    /// The customer of a repair mission: a random name for the gender, the prefixes of the lines
    /// the dialogue window shows, and the talk animation.
    /// </summary>
    [RequireComponent(typeof(MecanimController))]
    public class Customer : MonoBehaviour
    {
        /// <summary>
        /// Used as an index (LocalizationTools name sheets, mission thumbnails), so the order stays.
        /// </summary>
        public enum Gender
        {
            Female,
            Male
        }

        public Gender gender;

        /// <summary>
        /// Prefix of the customer's lines: "&lt;key&gt;_&lt;breakdown DialogueKey&gt;" and
        /// "&lt;key&gt;_RESOLVED".
        /// </summary>
        public string dialogueKey = "CUSTOMER";

        /// <summary>
        /// Prefix of the keys of the customer's small talk in the RandomDialogue sheet.
        /// </summary>
        public string randomDialogueKey = "RANDOM_";

        private string _name;

        /// <summary>
        /// Drawn once, on the first read.
        /// </summary>
        public string Name
        {
            get
            {
                if (_name == null)
                {
                    _name = LocalizationTools.GetRandomFullName(gender);
                }
                return _name;
            }
        }

        public string DialogueKey
        {
            get { return dialogueKey; }
        }

        public string RandomDialogueKey
        {
            get { return randomDialogueKey; }
        }

        public void Talk()
        {
            GetComponent<MecanimController>().DoTalk();
        }
    }
}
