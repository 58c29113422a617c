/*
 * Starts one of six tutorial courses from the course menu and, on non-tablet screens, adjusts the
 * menu and tutorial layout at startup. Each StartCourseN method hides the course buttons and
 * toolbar, puts GameControlScript into the Tutorial state, points the camera at Player1 and sets
 * TutorialControl's current step to that course's first step. It then shows the tutorial panel and
 * runs that step. The six methods differ only in the starting step and in whether the step is a
 * plain call or a coroutine. Start runs once and changes layout values only when
 * MainMenu.isTablet() is false.
 */
using UnityEngine;
using UnityEngine.UI;

public class CourseButtons : MonoBehaviour
{
  /// <summary>
  /// Must carry both GameControlScript and TutorialControl, since each StartCourseN fetches both
  /// with GetComponent.
  /// </summary>
  public GameObject gameControl;
  /// <summary>
  /// Must carry a CameraController, which is told to show Player1.
  /// </summary>
  public GameObject mainCamera;
  public GameObject courseButtons;  //the UI container with buttons for all 6 courses
  public GameObject tutorialPanel;  //the UI container with the tutorial textbox and navigation buttons
  public GameObject toolbarPanel;   //the UI container with the toolbar at the top (settings gear, help tips, etc.) 
  /// <summary>
  /// Each entry needs a LayoutElement, whose minHeight Start sets on non-tablet screens.
  /// </summary>
  public GameObject[] panels;       //the UI container for each course button
  public GameObject headerDrillLabel;
  public GameObject tutorialBackground;
  public GameObject mainMenuButton;

  public void StartCourse1()
  {
    courseButtons.gameObject.SetActive(false);
    toolbarPanel.gameObject.SetActive(false);
    // currentStep is then set to the same step that is run right after, so TutorialControl's step
    // marker matches the shown step; every StartCourseN keeps this pairing.
    gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.Tutorial;
    mainCamera.GetComponent<CameraController>().ShowPlayer(GameControlScript.Players.Player1);
    gameControl.GetComponent<TutorialControl>().currentStep = TutorialControl.TutorialSteps.Opening;
    tutorialPanel.gameObject.SetActive(true);
    // A plain call here and in course 2; courses 3 to 6 start an IEnumerator instead.
    gameControl.GetComponent<TutorialControl>().DoOpening();
  }

  public void StartCourse2()
  {
    courseButtons.gameObject.SetActive(false);
    toolbarPanel.gameObject.SetActive(false);
    gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.Tutorial;
    mainCamera.GetComponent<CameraController>().ShowPlayer(GameControlScript.Players.Player1);
    gameControl.GetComponent<TutorialControl>().currentStep = TutorialControl.TutorialSteps.ImmAction1;
    tutorialPanel.gameObject.SetActive(true);
    gameControl.GetComponent<TutorialControl>().DoImmAction1();
  }

  public void StartCourse3()
  {
    courseButtons.gameObject.SetActive(false);
    toolbarPanel.gameObject.SetActive(false);
    gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.Tutorial;
    mainCamera.GetComponent<CameraController>().ShowPlayer(GameControlScript.Players.Player1);
    gameControl.GetComponent<TutorialControl>().currentStep = TutorialControl.TutorialSteps.PinchHit1;
    tutorialPanel.gameObject.SetActive(true);
    // The step is an IEnumerator, so it runs as a coroutine owned by this component; Unity stops
    // it if this behaviour is disabled or its GameObject goes inactive, so this object must stay
    // active while the step runs.
    StartCoroutine(gameControl.GetComponent<TutorialControl>().DoPinchHit1());
  }

  public void StartCourse4()
  {
    courseButtons.gameObject.SetActive(false);
    toolbarPanel.gameObject.SetActive(false);
    gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.Tutorial;
    mainCamera.GetComponent<CameraController>().ShowPlayer(GameControlScript.Players.Player1);
    gameControl.GetComponent<TutorialControl>().currentStep = TutorialControl.TutorialSteps.VisitorSave1;
    tutorialPanel.gameObject.SetActive(true);
    StartCoroutine(gameControl.GetComponent<TutorialControl>().DoVisitorSave1());
  }

  public void StartCourse5()
  {
    courseButtons.gameObject.SetActive(false);
    toolbarPanel.gameObject.SetActive(false);
    gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.Tutorial;
    mainCamera.GetComponent<CameraController>().ShowPlayer(GameControlScript.Players.Player1);
    gameControl.GetComponent<TutorialControl>().currentStep = TutorialControl.TutorialSteps.ExtraInning1;
    tutorialPanel.gameObject.SetActive(true);
    StartCoroutine(gameControl.GetComponent<TutorialControl>().DoExtraInning1());
  }

  public void StartCourse6()
  {
    courseButtons.gameObject.SetActive(false);
    toolbarPanel.gameObject.SetActive(false);
    gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.Tutorial;
    mainCamera.GetComponent<CameraController>().ShowPlayer(GameControlScript.Players.Player1);
    gameControl.GetComponent<TutorialControl>().currentStep = TutorialControl.TutorialSteps.FreeAgent1;
    tutorialPanel.gameObject.SetActive(true);
    StartCoroutine(gameControl.GetComponent<TutorialControl>().DoFreeAgent1());
  }

  // Use this for initialization
  void Start()
  {
    // Tablets keep the layout as built in the scene.
    if (!MainMenu.isTablet())
    {
      Text[] buttonLabels = courseButtons.GetComponentsInChildren<Text>();   // ALL the buttons labels
      foreach (Text btn in buttonLabels)
      {
        // Best-fit lets each label shrink its font to fit the sizes set below.
        btn.resizeTextForBestFit = true;
      }
      Button[] allCourseButtons = courseButtons.GetComponentsInChildren<Button>();   // ALL the buttons (it's a mix of header labels and course buttons). 
      foreach (Button cBtn in allCourseButtons)
      {
        // GetComponentInChildren checks the button itself before its children; if neither has a
        // LayoutElement this line throws, and header labels get the 400 minimum width too.
        cBtn.GetComponentInChildren<LayoutElement>().minWidth = 400.0f;
      }
      for (int i = 0; i < panels.Length; i++)
      {
        // A null slot or a panel without a LayoutElement throws here.
        panels[i].GetComponent<LayoutElement>().minHeight = 55.0f;
      }
      // Adjust expanded button panel padding
      courseButtons.GetComponent<VerticalLayoutGroup>().spacing = 14.0f;

      // Adjust the tutorial window for larger aspect ratio
      headerDrillLabel.GetComponent<LayoutElement>().minWidth = 354.26f;
      // Only x is replaced with 7.4; y and z are read back so they keep their scene values.
      tutorialBackground.transform.localScale = new Vector3(7.4f, tutorialBackground.transform.localScale.y, tutorialBackground.transform.localScale.z);
      mainMenuButton.GetComponentInChildren<Text>().resizeTextForBestFit = true;
    }
  }

  // Update is called once per frame
  void Update()
  {

  }
}
