/*
 * Warns that the opponent runs a different game version: ShowDialog picks the newer or older
 * wording and shows the dialog, and OK only hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class NetworkVersionMismatchDialog : MonoBehaviour
{
    public Text messageField;

    public void ShowDialog(MismatchType mismatch)
    {
        // Any other value, including OpponentVersionOlder, gets the older-version text.
        if (mismatch == MismatchType.OpponentVersionNewer)
        {
            messageField.text = "Your opponent is using a newer version of the game than you. " +
                                "You may continue playing but may encounter errors.";
        }
        else
        {
            messageField.text = "Your opponent is using an older version of the game than you. " +
                                "You may continue playing but may encounter errors.";
        }
        gameObject.SetActive(true);
    }

    public void OkButtonPressed()
    {
        gameObject.SetActive(false);
    }

    public enum MismatchType
    {
        OpponentVersionOlder,
        OpponentVersionNewer
    }
}
