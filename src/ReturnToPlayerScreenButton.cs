using UnityEngine;

public class ReturnToPlayerScreenButton : MonoBehaviour
{
    public GameObject audioSource;
    public GameObject mainCamera;

    public void ButtonPressed()
    {
        // Only animate if we're in the free agent screen
        if (mainCamera.GetComponent<CameraController>().displayShown == CameraController.Display.FreeAgent)
        {
            audioSource.GetComponent<Audio>().Play(Audio.Sounds.Whoosh);
            mainCamera.GetComponent<CameraController>().AnimateToLastPlayer();
        }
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
