/*
 * Shows a message in a panel; OK hides the panel and clears the text.
 */
using UnityEngine;
using UnityEngine.UI;

public class NetworkConfirmDialog : MonoBehaviour
{
    public Text messageField;
    
    public void ShowDialog(string message)
    {
        messageField.text = message;
        this.gameObject.SetActive(true);
    }
    
    public void OkButtonPressed()
    {
        this.gameObject.SetActive(false);
        messageField.text = string.Empty;
    }
}
