/*
 * Shows the game's version and state on this object's text component once, at start.
 */
using UnityEngine;

using TMPro;

[RequireComponent(typeof(TextMeshProUGUI))]
public class VersionDisplay : MonoBehaviour {

    [SerializeField] private string format = "Version: {0}";

    private void Start() {
        
        TextMeshProUGUI text = GetComponent<TextMeshProUGUI>();
        // Stops the label from catching pointer events.
        text.raycastTarget = false;
        GameInformation info = GameInformation.Instance;
        // Builds "{version} ({state})" and places it at {0} in format, after the "Version: "
        // prefix by default; an empty format shows the string alone.
        string versionStr = string.Format("{0} ({1})", info.version, info.state.ToString());

        if(string.IsNullOrEmpty(format)){
            text.text = versionStr;
        } else {
            text.text = string.Format(format, versionStr);
        }
    }
    
}
