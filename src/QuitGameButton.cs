using UnityEngine;

public class QuitGameButton : MonoBehaviour
{
    public GameObject quitGameDialog;

    public void ButtonPressed()
    {
        // Only opens the confirmation; quitting happens in the dialog's Yes handler.
        quitGameDialog.SetActive(true);
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
