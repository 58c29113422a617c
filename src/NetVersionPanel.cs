/*
 * Shows the networking version in the assigned text label when the panel starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class NetVersionPanel : MonoBehaviour
{
    public Text textArea;
    void Start()
    {
        textArea.text = "Net Play Version " + NetworkGameControl.networkingVersion;

    }

}
