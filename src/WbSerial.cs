/*
 * Gates entry to the next scene behind a serial check. At start it resolves localized texts, then
 * accepts a stored serial if the SHA-1 of SALT, serial and this machine's address matches the
 * stored hash; otherwise it draws an IMGUI form. Online, four blocks of four characters are posted
 * to a server, whose returned hash is stored and rechecked; in phone mode the user types the hash
 * directly. Both paths write the serial and hash to PlayerPrefs and pass only when checkSerial
 * agrees, so getMacAddress must return the same value on every run.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;
using Fragment.Utility;

public class WbSerial : MonoBehaviour {
    /// <summary>
    /// Requests go to this endpoint with GAME_CODE in every form, and SALT is put in front of the
    /// hashed text in checkSerial.
    /// </summary>
    private const string SERIAL_INFO_URL  = "http://serialsystem.example/serial.php";
    private const string GAME_CODE        = "GAME_CODE_PLACEHOLDER";
    private const string SALT             = "SALT_PLACEHOLDER";
    /// <summary>
    /// The serial and hash keys are both required by checkSerial; the activation key keeps the
    /// random fallback code stable across runs when no network address is found.
    /// </summary>
    private const string PREF_SERIAL_KEY  = "SERIAL_KEY";
    private const string PREF_HASH_KEY    = "HASH_KEY";
    private const string PREF_ACTIVATION_KEY = "ACTIVATION_KEY";

    /// <summary>
    /// Scene loaded by continueGame once a serial passes; the text keys below are looked up in the
    /// copy-protection sheet at Start and cached in the matching private fields.
    /// </summary>
    public  string            nextSceneName                  = string.Empty;
    public  string            headlineTextKey                = "SERIAL_START";
    public  string            checkTextKey                   = "SERIAL_CHECK";
    public  string            enterSerialTextKey             = "SERIAL_ENTER_DIGIT";
    public  string            serialInvalidTextKey           = "SERIAL_INVALID";
    public  string            tooManyRegistrationsTextKey    = "SERIAL_TOO_MANY_ATTEMPTS";
    public  string            internalErrorTextKey           = "SERIAL_CHECK_ERROR";
    public  string            offlineTextKey                 = "SERIAL_OFFLINE";
    public  string            phoneActivationTextKey         = "SERIAL_PHONE_ACTIVATION";
    public  string            phoneInfoTextKey               = "SERIAL_PHONE_SUPPORT";
    public  string            phoneErrorTextKey              = "SERIAL_ACTIVATION_ERROR";

    /// <summary>
    /// showSerialUi gates all drawing in OnGUI; showPhoneActivation switches between the online and
    /// phone forms, and phoneActivationError picks the phone error text over the info text.
    /// </summary>
    private bool              showSerialUi                   = false;
    private  bool             showPhoneActivation            = false;
    private  bool             phoneActivationError           = false;
    /// <summary>
    /// serialState is drawn under the inputs whenever it is not empty; macAdress is filled at Start
    /// and shown as the activation code in the phone form.
    /// </summary>
    private  string           serial                         = string.Empty;
    private  string           serialState                    = string.Empty;
    private  string           macAdress                      = string.Empty;

    public  GUIStyle          bgStyle;
    public  GUIStyle          inputGroupStyle;
    public  GUIStyle          inputHashStyle;
    public  GUIStyle          headlineStyle;
    public  GUIStyle          stateStyle;
    public  GUIStyle          statePhoneStyle;
    public  GUIStyle          confirmBtnStyle;
    public  GUIStyle          phoneBtnStyle;
    public  Texture           phoneIcon;
    public  Texture           netIcon;

    /// <summary>
    /// Cleared while a request runs or when offline, which disables the online inputs and the
    /// confirm buttons.
    /// </summary>
    private bool              enableSerialUi                 = true;
    /// <summary>
    /// Each block holds at most four trimmed upper-case characters after every OnGUI pass.
    /// </summary>
    private string            serialBlock1                   = string.Empty;
    private string            serialBlock2                   = string.Empty;
    private string            serialBlock3                   = string.Empty;
    private string            serialBlock4                   = string.Empty;
    private string            hashBlock                      = string.Empty;

    private string            headlineText;
    private string            checkText;
    private string            enterSerialText;
    private string            serialInvalidText;
    private string            tooManyRegistrationsText;
    private string            internalErrorText;
    private string            offlineText;
    private string            phoneActivationText;
    private string            phoneInfoText;
    private string            phoneErrorText;


    /// <summary>
    /// Called only after checkSerial has returned true.
    /// </summary>
    private void continueGame(){
        Debug.Log ("Continue Game");
        Application.LoadLevel (nextSceneName);
    }

    public void Start(){
        // All texts are resolved here, before the first OnGUI pass draws them.
        string sheetName = LocalizationSheets.Get(LocalizationSheets.Sheet.CopyProtection);
        headlineText = Language.Get (headlineTextKey, sheetName);
        checkText = Language.Get (checkTextKey, sheetName);
        enterSerialText = Language.Get (enterSerialTextKey, sheetName);
        serialInvalidText = Language.Get (serialInvalidTextKey, sheetName);
        tooManyRegistrationsText = Language.Get (tooManyRegistrationsTextKey, sheetName);
        internalErrorText = Language.Get (internalErrorTextKey, sheetName);
        offlineText = Language.Get (offlineTextKey, sheetName);
        phoneActivationText = Language.Get (phoneActivationTextKey, sheetName);
        phoneInfoText = Language.Get (phoneInfoTextKey, sheetName);
        phoneErrorText = Language.Get (phoneErrorTextKey, sheetName);

        // A stored serial with a matching hash skips the form entirely.
        if(checkSerial ()){
            continueGame ();
        } else {
            macAdress = getMacAddress ();
            showSerialUi = true;
            // Offline, enableSerialUi stays false and serialState shows the offline text instead
            // of the entry prompt.
            if (Application.internetReachability != NetworkReachability.NotReachable) {
                enableSerialUi = true;
                serialState = enterSerialText;
            } else {
                enableSerialUi = false;
                serialState = offlineText;
            }
        }
    }

    /// <summary>
    /// Runs on every GUI event; the group is 640 wide and 300 tall, or 350 in phone mode, centred,
    /// so on a 1920x1080 screen the online form's corner is at (640, 390).
    /// </summary>
    public void OnGUI(){
        if (showSerialUi) {
            float serialGroupHeight = showPhoneActivation ? 350.0f : 300.0f;
            GUI.BeginGroup (new Rect (Screen.width * 0.5f - 320.0f, Screen.height * 0.5f - serialGroupHeight * 0.5f, 640.0f, serialGroupHeight));
            GUI.Label (new Rect (0.0f, 0.0f, 640.0f, serialGroupHeight), string.Empty, bgStyle);
            if (!showPhoneActivation) {
                GUI.Label (new Rect (20.0f, 20.0f, 360.0f, 40.0f), headlineText, headlineStyle);
                
                // Set before the text fields so they cannot be edited while a request runs.
                GUI.enabled = enableSerialUi;
                serialBlock1 = GUI.TextField (new Rect (30.0f, 90.0f, 80.0f, 40.0f), serialBlock1, inputGroupStyle);
                // The field is cut to its first four characters, then trimmed and upper-cased;
                // typing "ab1c9" leaves "AB1C".
                serialBlock1  = serialBlock1.Substring (0, Mathf.Min (4, serialBlock1.Length)).Trim().ToUpper();
                serialBlock2 = GUI.TextField (new Rect (120.0f, 90.0f, 80.0f, 40.0f), serialBlock2, inputGroupStyle);
                serialBlock2  = serialBlock2.Substring (0, Mathf.Min (4, serialBlock2.Length)).Trim().ToUpper();
                serialBlock3 = GUI.TextField (new Rect (210.0f, 90.0f, 80.0f, 40.0f), serialBlock3, inputGroupStyle);
                serialBlock3  = serialBlock3.Substring (0, Mathf.Min (4, serialBlock3.Length)).Trim().ToUpper();
                serialBlock4 = GUI.TextField (new Rect (300.0f, 90.0f, 80.0f, 40.0f), serialBlock4, inputGroupStyle);
                serialBlock4  = serialBlock4.Substring (0, Mathf.Min (4, serialBlock4.Length)).Trim().ToUpper();
                
                // Since each block holds at most four characters, a total of 16 means every block
                // is full.
                GUI.enabled = enableSerialUi && 16 == (serialBlock1.Length + serialBlock2.Length + serialBlock3.Length + serialBlock4.Length);
                if (GUI.Button (new Rect (410.0f, 90.0f, 200.0f, 40.0f), checkText, confirmBtnStyle)) {
                    // The coroutine clears enableSerialUi before its first yield, so further
                    // clicks are blocked until the request ends.
                    StartCoroutine (downloadSerialInformation ());
                }
                // Reset so the mode toggle below stays clickable whatever the form state.
                GUI.enabled = true;
                
                if (serialState != string.Empty) {
                    GUI.Label (new Rect (20.0f, 90.0f, 400.0f, 40.0f), serialState, stateStyle);
                }
            } else {
                // Same four serial blocks as the online form, plus a hash field that is trimmed
                // and upper-cased but not cut to a length.
                GUI.Label (new Rect (20.0f, 20.0f, 360.0f, 40.0f), phoneActivationText, headlineStyle);
                serialBlock1 = GUI.TextField (new Rect(30.0f, 90.0f, 80.0f, 40.0f), serialBlock1, inputGroupStyle);
                serialBlock1 = serialBlock1.Substring(0, Mathf.Min(4, serialBlock1.Length)).Trim().ToUpper();
                serialBlock2 = GUI.TextField (new Rect(120.0f, 90.0f, 80.0f, 40.0f), serialBlock2, inputGroupStyle);
                serialBlock2 = serialBlock2.Substring(0, Mathf.Min(4, serialBlock2.Length)).Trim().ToUpper();
                serialBlock3 = GUI.TextField (new Rect(210.0f, 90.0f, 80.0f, 40.0f), serialBlock3, inputGroupStyle);
                serialBlock3 = serialBlock3.Substring(0, Mathf.Min(4, serialBlock3.Length)).Trim().ToUpper();
                serialBlock4 = GUI.TextField (new Rect(300.0f, 90.0f, 80.0f, 40.0f), serialBlock4, inputGroupStyle);
                serialBlock4 = serialBlock4.Substring(0, Mathf.Min(4, serialBlock4.Length)).Trim().ToUpper();
                hashBlock  = GUI.TextField (new Rect(30.0f, 140.0f, 350.0f, 40.0f), hashBlock, inputHashStyle);
                hashBlock = hashBlock.Trim().ToUpper();

                // Needs a full 16-character serial, a non-empty hash and enableSerialUi.
                GUI.enabled = enableSerialUi && 16 == (serialBlock1.Length + serialBlock2.Length + serialBlock3.Length + serialBlock4.Length) && hashBlock.Length > 0;
                if (GUI.Button (new Rect (410.0f, 90.0f, 200.0f, 40.0f), checkText, confirmBtnStyle)) {
                    // Nothing is sent over the network here: the joined serial and the hash, with
                    // spaces removed, are stored and checkSerial alone decides.
                    serial = serialBlock1 + serialBlock2 + serialBlock3 + serialBlock4;
                    serial  = serial.Substring(0, Mathf.Min (16, serial.Length)).Trim().ToUpper();
                    hashBlock = hashBlock.Trim().ToUpper().Replace(" ", string.Empty);
                    PlayerPrefs.SetString (PREF_SERIAL_KEY, serial);
                    PlayerPrefs.SetString (PREF_HASH_KEY, hashBlock);
                    if(checkSerial()){
                        showSerialUi = false;
                        continueGame();
                    } else {
                        // The stored values stay in PlayerPrefs, and from then on the error text
                        // replaces the info text.
                        phoneActivationError = true;
                    }
                }
                GUI.enabled = true;

                // Appends the cached macAdress as the activation code below the info or error
                // text.
                GUI.Label (new Rect (20.0f, 125.0f, 450.0f, 40.0f), (phoneActivationError ? phoneErrorText : phoneInfoText) + "\n\nActivation Code: " + macAdress, statePhoneStyle);
            }

            // Placed 60 units above the group's bottom edge so it follows the height change; the
            // icon shows the other mode, the phone icon in the online form and the net icon in the
            // phone form.
            if (GUI.Button (new Rect (570.0f, serialGroupHeight - 60.0f, 40.0f, 40.0f), (!showPhoneActivation ? phoneIcon : netIcon), phoneBtnStyle)) {
                showPhoneActivation = !showPhoneActivation;
            }

            GUI.EndGroup ();
        }
    }

    /// <summary>
    /// Passes only when both keys exist and the stored hash equals the upper-case hex SHA-1 of
    /// SALT, the stored serial and the current address, so the same serial and hash fail where the
    /// address differs.
    /// </summary>
    private bool checkSerial(){
        if (PlayerPrefs.HasKey (PREF_SERIAL_KEY) && PlayerPrefs.HasKey (PREF_HASH_KEY)) {
            string serialHash = getSHA1Hash(SALT +
                PlayerPrefs.GetString(PREF_SERIAL_KEY) +
                    getMacAddress());
            if(serialHash == PlayerPrefs.GetString(PREF_HASH_KEY)){
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Makes one server round trip; enableSerialUi stays false until the request ends, and every
    /// exit path sets it back to true.
    /// </summary>
    private IEnumerator downloadSerialInformation() {
        enableSerialUi = false;
        // Clears the previous message so only this request's outcome is shown.
        serialState = string.Empty;

        serial = serialBlock1 + serialBlock2 + serialBlock3 + serialBlock4;
        // The blocks are already full and upper-case when the button is enabled, so this normally
        // leaves the 16 characters unchanged.
        serial  = serial.Substring(0, Mathf.Min (16, serial.Length)).Trim().ToUpper();

        WWWForm form = new WWWForm();
        form.AddField ( "serial", serial);
        form.AddField ( "gameCode", GAME_CODE);
        // The address is sent so that a hash bound to this machine can come back in the response.
        form.AddField ( "mac", getMacAddress());
        
        WWW www = new WWW(SERIAL_INFO_URL, form);
        
        // Suspends the coroutine until the request completes.
        yield return www;
        
        if (www.isDone) {
            // Both a null and an empty error string count as success.
            if(www.error == string.Empty || www.error == null){
                try {
                    WbJsonParser parser = new WbJsonParser(www.text);
                    Dictionary<string, object> serialInformation = parser.Parse();
                    // A missing "code" key or a non-numeric value throws and is handled by the
                    // catch below.
                    WbSerialServerResponse responseCode = (WbSerialServerResponse)Convert.ToInt32(serialInformation["code"]);
                    // Code 0 stores the server's hash with the serial, but the scene changes only
                    // if that hash also passes the local check; codes not listed leave serialState
                    // empty.
                    if(responseCode == 0){
                        PlayerPrefs.SetString (PREF_SERIAL_KEY, serial);
                        PlayerPrefs.SetString (PREF_HASH_KEY, Convert.ToString(serialInformation["hash"]));
                        if(checkSerial()){
                            showSerialUi = false;
                            continueGame();
                        }
                    } else if(responseCode == WbSerialServerResponse.InvalidSerial){
                        serialState = serialInvalidText;
                    } else if(responseCode == WbSerialServerResponse.TooManyRegistrations){
                        serialState = tooManyRegistrationsText;
                    } else if(responseCode == WbSerialServerResponse.InternalError){
                        serialState = internalErrorText;
                    }
                    
                    // Runs after every response code, re-enabling the form even when the scene is
                    // about to change.
                    enableSerialUi = true;
                } catch (Exception e){
                    Debug.Log ("Error while parsing Serial-Information JSON.\nDetails: " + e.Message);
                    serialState = internalErrorText;
                    enableSerialUi = true;
                }
                // Ends here so the download error below runs only when the request itself failed.
                yield break;
            }
        }

        // The message shown is the generic internal error text, the same one used for a parse
        // failure.
        Debug.Log ("Error while downloading Serial-Information\nUrl: " + SERIAL_INFO_URL + "\nDetails: " + www.error);
        serialState = internalErrorText;
        enableSerialUi = true;
    }

    /// <summary>
    /// Interfaces whose physical address is shorter than 12 hex characters, and tunnels, are
    /// dropped; the rest are sorted and the first one's address is returned in upper case. With
    /// none left, a random code is created once and kept in PlayerPrefs so later calls return the
    /// same value.
    /// </summary>
    private string getMacAddress(){
        // A later index sorts first, so Ethernet3Megabit comes before Ethernet, which comes before
        // Wireless80211; unlisted types get index -1 and sort after all listed ones.
        List<NetworkInterfaceType> networkInterfaceTypes = new List<NetworkInterfaceType>();
        networkInterfaceTypes.Add(NetworkInterfaceType.Wireless80211);
        networkInterfaceTypes.Add(NetworkInterfaceType.Ethernet);
        networkInterfaceTypes.Add(NetworkInterfaceType.FastEthernetFx);
        networkInterfaceTypes.Add(NetworkInterfaceType.FastEthernetT);
        networkInterfaceTypes.Add(NetworkInterfaceType.Ethernet3Megabit);
        List<NetworkInterface> interfaces = new List<NetworkInterface>(NetworkInterface.GetAllNetworkInterfaces());
        interfaces.RemoveAll(a => a.GetPhysicalAddress().ToString().Length < 12 || a.NetworkInterfaceType == NetworkInterfaceType.Tunnel);
        interfaces.Sort(delegate(NetworkInterface a, NetworkInterface b) {
            if(a.NetworkInterfaceType == b.NetworkInterfaceType){
                // Within one type, the faster interface comes first.
                return (a.Speed > b.Speed) ? -1 : 1;
            } else {
                return (networkInterfaceTypes.IndexOf(a.NetworkInterfaceType) > networkInterfaceTypes.IndexOf(b.NetworkInterfaceType)) ? -1 : 1;
            }
        });
        if(interfaces.Count > 0){
            return interfaces[0].GetPhysicalAddress().ToString().ToUpper();
        } else {
            if(PlayerPrefs.HasKey(PREF_ACTIVATION_KEY)){
                return PlayerPrefs.GetString(PREF_ACTIVATION_KEY);
            } else {
                // Gives 100000 to 999998, since Unity's integer range excludes the upper bound.
                int randomCode = UnityEngine.Random.Range (100000, 999999);
                PlayerPrefs.SetString(PREF_ACTIVATION_KEY, randomCode.ToString ());
                return randomCode.ToString();
            }
        }
    }

    /// <summary>
    /// Builds the hex form of the SHA-1 of the UTF-8 bytes, padding each byte to two digits, so
    /// 0x0A gives "0a", which upper-casing turns into "0A"; the result is always 40 characters.
    /// </summary>
    public string getSHA1Hash(string text) {
        SHA1CryptoServiceProvider cryptoTransformSHA1 = new SHA1CryptoServiceProvider();
        byte[] bytesToHash, bytesHashed;
        string resultHash = null;
        string tmpHash = null;
        bytesToHash = Encoding.UTF8.GetBytes(text);
        bytesHashed = cryptoTransformSHA1.ComputeHash(bytesToHash);
        for (int i = 0; i < bytesHashed.Length; i++) {
            tmpHash = Convert.ToString(bytesHashed[i], 16);
            if (tmpHash.Length == 1)
                tmpHash = "0" + tmpHash;
            resultHash += tmpHash;
        }
        return resultHash.ToUpper();
    }
    
    /// <summary>
    /// Forgets the stored serial and hash so the form appears on the next start; the activation
    /// fallback code is kept, so the fallback address does not change.
    /// </summary>
    [ContextMenu("Remove Serial Player Prefs")]
    public void removeSerialPlayerPrefs(){
        if (PlayerPrefs.HasKey (PREF_SERIAL_KEY)) {
            PlayerPrefs.DeleteKey(PREF_SERIAL_KEY);
        }
        if (PlayerPrefs.HasKey (PREF_HASH_KEY)) {
            PlayerPrefs.DeleteKey(PREF_HASH_KEY);
        }
    }
}
