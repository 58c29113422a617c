/*
 * Moves the main camera between two player boards, a free-agent board, a settings panel and a
 * tutorial selection screen, always at height 200, and toggles the matching menu bars. The Show
 * methods snap the camera at once, the Animate methods slide it through the MoveCamera coroutine,
 * and the Wipe coroutines blend to a second camera through a scene CameraTransition before
 * snapping. All paths share targetPosition, targetCameraSize, displayShown and playerShown. Awake
 * derives the normal and zoomed orthographic sizes, and Start finds the transition component that
 * the Wipe coroutines need.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using CameraTransitions;

public class CameraController : MonoBehaviour
{
    public enum Display
    {
        Player,
        FreeAgent,
        Settings,
        TutorialStart
    }

    /// <summary>
    /// Destination that MoveCamera slides toward; every snap method resets it to the new camera
    /// position so a later MoveCamera has no leftover distance to travel.
    /// </summary>
    public Vector3 targetPosition;
    public GameObject gameController;
    public Display displayShown;
    /// <summary>
    /// Display to go back to from settings, read by ReturnFromSettings.
    /// </summary>
    public Display prevDisplayShown;
    public GameControlScript.Players playerShown;
    /// <summary>
    /// World units per second, since MoveCamera scales it by frame time.
    /// </summary>
    public float positionSpeed = 1.0f;
    public float targetCameraSize;
    public float zoomedCameraSize;
    public float normalCameraSize;
    /// <summary>
    /// Change in orthographic size per frame, not scaled by frame time; with 10 and a size gap of
    /// about 2.7, the zoom completes in one frame.
    /// </summary>
    public float zoomSpeed = 10.0f;
    /// <summary>
    /// Fraction removed from the normal size when zoomed, so 0.40 gives a zoomed size of 60% of
    /// normal.
    /// </summary>
    public float zoomRatio = 0.40f;
    /// <summary>
    /// Configured aspect ratio that Awake compares with the screen's aspect ratio.
    /// </summary>
    public float targetAspect;
    public GameObject player1Board;
    public GameObject player2Board;
    public GameObject freeAgentBoard;
    public GameObject settings;
    public GameObject tutorialSelectionScreen;
    public GameObject gameMenuBar;
    public GameObject freeAgentMenuBar;

    private CameraTransitions.CameraTransition cameraTransition;
    public GameObject mainCamera;
    public GameObject tempCamera;
    public GameObject audioSource;

    public bool isShowingActiveTeam()
    {
        bool showing = false;

        // True only on a player board whose player matches the game controller's active team;
        // free-agent, settings and tutorial views never count.
        if (this.displayShown == Display.Player
            && this.playerShown == this.gameController.GetComponent<GameControlScript>().activeTeam)
        {
            showing = true;
        }

        return showing;
    }

    public void SetDisplayShown(Display displayShown)
    {
        this.displayShown = displayShown;

        // Player shows only the game bar, FreeAgent shows only the free-agent bar, and Settings
        // and TutorialStart hide both.
        if (displayShown == Display.Player)
        {
            this.gameMenuBar.SetActive(true);
            this.freeAgentMenuBar.SetActive(false);
        }
        else if (displayShown == Display.FreeAgent)
        {
            this.gameMenuBar.SetActive(false);
            this.freeAgentMenuBar.SetActive(true);
        }
        else if (displayShown == Display.Settings)
        {
            this.gameMenuBar.SetActive(false);
            this.freeAgentMenuBar.SetActive(false);
        }
        else if (displayShown == Display.TutorialStart)
        {
            this.gameMenuBar.SetActive(false);
            this.freeAgentMenuBar.SetActive(false);
        }
    }

    public void RestoreCamera()
    {
        // Settings and TutorialStart also fall through to the player board named by playerShown.
        if (this.displayShown == Display.FreeAgent)
        {
            this.ShowFreeAgent();
        }
        else
        {
            this.ShowPlayer(this.playerShown);
        }
    }

    void ShowPlayer1()
    {


        // Offsets x and z by -1 from the board centre, the same spot that AnimateToPlayer1 and
        // WipeToPlayer use, so the instant and animated paths end up in the same place.
        this.mainCamera.GetComponent<Camera>().gameObject.transform.position =
            new Vector3(
                this.player1Board.transform.position.x - 1,
                200,
                this.player1Board.transform.position.z - 1
            );

        this.SetDisplayShown(Display.Player);

        this.playerShown = GameControlScript.Players.Player1;

        this.targetPosition =
           this.mainCamera.GetComponent<Camera>().gameObject.transform.position;
    }

    void ShowPlayer2()
    {
        this.mainCamera.GetComponent<Camera>().gameObject.transform.position =
            new Vector3(
                this.player2Board.transform.position.x - 1,
                200,
                this.player2Board.transform.position.z - 1
            );

        this.SetDisplayShown(Display.Player);

        this.playerShown = GameControlScript.Players.Player2;

        this.targetPosition =
            this.mainCamera.GetComponent<Camera>().gameObject.transform.position;
    }

    public void ShowPlayer(GameControlScript.Players player)
    {
        // Any value other than Player1 selects Player2.
        if (player == GameControlScript.Players.Player1)
        {
            this.ShowPlayer1();
        }
        else
        {
            this.ShowPlayer2();
        }
    }

    public void ShowSettings()
    {
        // Skipping the save when settings is already shown keeps prevDisplayShown from becoming
        // Settings, which ReturnFromSettings would send to the free-agent board.
        if (this.displayShown != CameraController.Display.Settings)
        {
            this.prevDisplayShown = this.displayShown;
        }

        this.mainCamera.GetComponent<Camera>().gameObject.transform.position =
            new Vector3(
                this.settings.transform.position.x, 
                200, 
                this.settings.transform.position.z
            );


        this.SetDisplayShown(Display.Settings);

        this.targetPosition =
            this.mainCamera.GetComponent<Camera>().gameObject.transform.position;
    }

    /// <summary>
    /// Returns to the last player's board or the tutorial's course list; any other previous display
    /// returns to the free-agent board.
    /// </summary>
    public void ReturnFromSettings()
    {
        if (this.prevDisplayShown == Display.Player)
        {
            this.ShowLastPlayer();
        }
        else if (this.prevDisplayShown == Display.TutorialStart)
        {
            this.ShowTutorial();
        }
        else
        {
            this.ShowFreeAgent();
        }
    }

    public void ShowFreeAgent()
    {
        this.SetDisplayShown(Display.FreeAgent);

        // Unlike the player boards, the free-agent view is offset +1 on x.
        this.mainCamera.GetComponent<Camera>().gameObject.transform.position =
            new Vector3(
                this.freeAgentBoard.transform.position.x + 1,
                200,
                this.freeAgentBoard.transform.position.z - 1
            );

        this.targetPosition =
            this.mainCamera.GetComponent<Camera>().gameObject.transform.position;
    }

    public void ShowTutorial()
    {
        // Saved unconditionally, unlike ShowSettings.
        this.prevDisplayShown = this.displayShown;

        this.mainCamera.GetComponent<Camera>().gameObject.transform.position =
            new Vector3(
                this.tutorialSelectionScreen.transform.position.x,
                200,
                this.tutorialSelectionScreen.transform.position.z
            );

        this.SetDisplayShown(Display.TutorialStart);

        this.targetPosition =
            this.mainCamera.GetComponent<Camera>().gameObject.transform.position;
    }

    public void ShowLastPlayer()
    {
        if (this.playerShown == GameControlScript.Players.Player1)
        {
            this.ShowPlayer1();
        }
        else
        {
            this.ShowPlayer2();
        }
    }

    IEnumerator AnimateToPlayer1()
    {
        this.freeAgentMenuBar.SetActive(false);

        this.targetPosition =
            new Vector3(
                this.player1Board.transform.position.x - 1,
                200,
                this.player1Board.transform.position.z - 1
            );

        // MoveCamera gets no callback, so the display and player are set here only after the slide
        // and any pending size change finish.
        yield return this.StartCoroutine(
            this.MoveCamera(null, Display.Player)
        );

        this.SetDisplayShown(Display.Player);

        this.playerShown = GameControlScript.Players.Player1;
    }

    IEnumerator AnimateToPlayer2()
    {
        this.freeAgentMenuBar.SetActive(false);

        this.targetPosition =
            new Vector3(
                this.player2Board.transform.position.x - 1,
                200,
                this.player2Board.transform.position.z - 1
            );


        yield return this.StartCoroutine(
            this.MoveCamera(null, Display.Player)
        );

        this.SetDisplayShown(Display.Player);

        this.playerShown = GameControlScript.Players.Player2;
    }

    /// <summary>
    /// Waiting on the nested coroutine means doAfter runs only after the camera has arrived and
    /// playerShown is updated; the final yield adds one more frame before the caller resumes.
    /// </summary>
    public IEnumerator AnimateToPlayer(GameControlScript.Players player, System.Action doAfter = null)
    {
        this.freeAgentMenuBar.SetActive(false);

        if (player == GameControlScript.Players.Player1)
        {
            yield return StartCoroutine(this.AnimateToPlayer1());
        }
        else
        {
            yield return StartCoroutine(this.AnimateToPlayer2());
        }

        if (doAfter != null)
        {
            doAfter();
        }

        yield return null;
    }


    /// <summary>
    /// Starts the slide without waiting and returns at once; playerShown still holds the old player
    /// until the slide ends.
    /// </summary>
    public void AnimateToOtherPlayer()
    {
        this.freeAgentMenuBar.SetActive(false);

        if (this.playerShown == GameControlScript.Players.Player1)
        {           
            this.StartCoroutine(this.AnimateToPlayer2());
        }
        else
        {
            this.StartCoroutine(this.AnimateToPlayer1());
        }

    }


    public void AnimateToFreeAgent()
    {
        this.gameMenuBar.SetActive(false);

        this.targetPosition =
            new Vector3(
                this.freeAgentBoard.transform.position.x + 1,
                200,
                this.freeAgentBoard.transform.position.z - 1
            );

        // SetDisplayShown is handed to MoveCamera as the callback, so displayShown becomes
        // FreeAgent only on arrival; targetCameraSize is left unchanged, so a pending size change
        // also runs.
        this.StartCoroutine(
            this.MoveCamera(this.SetDisplayShown, Display.FreeAgent)
        );


    }


    public void AnimateToLastPlayer()
    {
        this.freeAgentMenuBar.SetActive(false);

        if (this.playerShown == GameControlScript.Players.Player1)
        {
            this.StartCoroutine(this.AnimateToPlayer1());
        }
        else
        {
            this.StartCoroutine(this.AnimateToPlayer2());
        }
    }

    public bool isZoomed()
    {
        bool zoomed = false;

        // Exact comparison holds after a zoom because Mathf.MoveTowards returns the target itself
        // once within one step.
        if (this.mainCamera.GetComponent<Camera>().orthographicSize == this.zoomedCameraSize)
        {
            zoomed = true;
        }

        return zoomed;
    }

    /// <summary>
    /// Moves to zoomTarget first and only then shrinks to the zoomed size, because MoveCamera runs
    /// its two loops in sequence.
    /// </summary>
    public IEnumerator Zoom(Vector3 zoomTarget)
    {
        this.targetPosition = zoomTarget;
        this.targetCameraSize = this.zoomedCameraSize;

        yield return this.StartCoroutine(
            this.MoveCamera(null, Display.Player)
        );
    }

    public IEnumerator Unzoom()
    {
        // The size target is set before the slide starts, so the return trip ends by growing back
        // to the normal size.
        this.targetCameraSize = this.normalCameraSize;

        if (this.displayShown == Display.FreeAgent)
        {
            this.AnimateToFreeAgent();
        }
        else
        {
            yield return StartCoroutine(
               this.AnimateToPlayer(this.playerShown, null)
            );
        }


    }

    IEnumerator MoveCamera(System.Action<Display> doAfterMove, Display parameter)
    {
        // MoveTowards lands exactly on targetPosition once the remaining distance is within one
        // step, so the loop ends; at speed 1 and 60 frames per second, a 2 unit move takes about
        // 120 frames.
        while (this.targetPosition != this.mainCamera.GetComponent<Camera>().gameObject.transform.position)
        {
            float step = this.positionSpeed * Time.deltaTime;

            Vector3 newPosition = Vector3.MoveTowards(
                this.mainCamera.GetComponent<Camera>().gameObject.transform.position,
                this.targetPosition, step
            );


            this.mainCamera.GetComponent<Camera>().gameObject.transform.position =
                newPosition;

            yield return null;
        }

        // Runs only after the position loop, so a zoom never changes size while the camera is
        // moving.
        while (this.targetCameraSize != this.mainCamera.GetComponent<Camera>().orthographicSize)
        {
            this.mainCamera.GetComponent<Camera>().orthographicSize =
                Mathf.MoveTowards(
                    this.mainCamera.GetComponent<Camera>().orthographicSize,
                    this.targetCameraSize,
                    this.zoomSpeed
                );

            yield return null;
        }

        // Called with the display the starter passed in, which lets the display change only after
        // both loops are done.
        if (doAfterMove != null)
        {
            doAfterMove(parameter);
        }
    }

    void Awake()
    {
        // Local value is the screen's aspect ratio, while this.targetAspect is the configured one.
        float targetAspect = (float)Screen.width / (float)Screen.height;
        float scaleOfChange = targetAspect / this.targetAspect;
        Camera myCamera = this.mainCamera.GetComponent<Camera>();
        Camera myTempCamera = this.tempCamera.GetComponent<Camera>();

        // Widens the view only for narrower screens: a configured aspect of 16:9 against a 4:3
        // screen gives 0.75, so a size of 5 becomes about 6.67 on both cameras.
        if (SceneManager.GetActiveScene().name != "UserManual"
            && scaleOfChange < 1.0f)
        {
            myCamera.orthographicSize = myCamera.orthographicSize / scaleOfChange;
            myTempCamera.orthographicSize = myTempCamera.orthographicSize / scaleOfChange;
        }

        this.normalCameraSize = myCamera.orthographicSize;
        // With a normal size of 6.67 and a zoom ratio of 0.40, the zoomed size is about 4.0.
        this.zoomedCameraSize = this.normalCameraSize - (this.normalCameraSize * this.zoomRatio);
        // Matching both targets to the current camera state makes any MoveCamera started before
        // the first move end at once.
        this.targetPosition = this.mainCamera.GetComponent<Camera>().gameObject.transform.position;
        this.targetCameraSize = this.mainCamera.GetComponent<Camera>().orthographicSize;

        // GamePlay starts on Player1's board; Tutorial starts on its selection screen; any other
        // scene keeps the serialized values.
        if (SceneManager.GetActiveScene().name == "GamePlay")
        {
            this.displayShown = Display.Player;
            this.playerShown = GameControlScript.Players.Player1;
        }
        else if (SceneManager.GetActiveScene().name == "Tutorial")
        {
            this.displayShown = Display.TutorialStart;
        }
    }

    public IEnumerator WipeToPlayer(GameControlScript.Players player)
    {
        this.freeAgentMenuBar.SetActive(false);

        // Does nothing when that player's board is already shown.
        if (this.displayShown != CameraController.Display.Player
            || this.playerShown != player)
        {
            if (player == GameControlScript.Players.Player1)
            {
                // The second camera is placed where ShowPlayer will later put the main camera, so
                // the image after the blend matches the snapped view.
                this.tempCamera.transform.position =
                    new Vector3
                    (this.player1Board.transform.position.x - 1, 200,
                        this.player1Board.transform.position.z - 1
                    );
            }
            else
            {
                this.tempCamera.transform.position =
                    new Vector3(
                        this.player2Board.transform.position.x - 1,
                        200,
                        this.player2Board.transform.position.z - 1
                    );
            }

            this.cameraTransition.DoTransition(                
                CameraTransitionEffects.FadeToGrayscale,                
                this.mainCamera.GetComponent<Camera>(), 
                this.tempCamera.GetComponent<Camera>(), 
                1.0f,
                0f
            );

            // Polls once per frame until the scene CameraTransition reports it has finished.
            while (this.cameraTransition.IsRunning)
            {
                yield return null;
            }


            // Deactivates the second camera and activates the main one, then snaps the main camera
            // to the board so the shared state matches what is on screen.
            this.tempCamera.gameObject.SetActive(false);

            this.mainCamera.gameObject.SetActive(true);

            this.ShowPlayer(player);

        }
    }

    public IEnumerator WipeToFreeAgent()
    {
        this.gameMenuBar.SetActive(false);

        // Skips the wipe when the free-agent board is already shown; the game menu bar is hidden
        // either way.
        if (this.displayShown != CameraController.Display.FreeAgent)
        {
                this.tempCamera.transform.position =
                    new Vector3(
                    this.freeAgentBoard.transform.position.x + 1,
                    200,
                    this.freeAgentBoard.transform.position.z - 1
                );



            // Angle and threshold are handed to the SmoothLine effect as extra arguments.
            float angle = 90f;
            float threshold = 0.5f;

            this.cameraTransition.DoTransition
            (
                CameraTransitionEffects.SmoothLine,
                this.mainCamera.GetComponent<Camera>(), 
                this.tempCamera.GetComponent<Camera>(), 
                1.0f,
                angle, threshold
            );

            while (this.cameraTransition.IsRunning)
            {
                yield return null;
            }


            this.tempCamera.gameObject.SetActive(false);

            this.mainCamera.gameObject.SetActive(true);



            this.ShowFreeAgent();

        
        }
    }

    void Start()
    {
        // Looked up once from the scene; both Wipe coroutines call into it.
        this.cameraTransition = GameObject.FindObjectOfType<CameraTransitions.CameraTransition>();

        if (this.cameraTransition == null)
        {
            // Logs a warning and leaves the field null when no CameraTransition is in the scene.
            Debug.LogWarning("CameraTransition not found.");
        }
    }


    // Update is called once per frame
    void Update()
    {

    }
}
