using UnityEngine;

/// <summary>
/// Pans the manual page camera with a one-finger drag and zooms it with a two-finger pinch.
/// </summary>
public class PinchZoom : MonoBehaviour 
{
    public GameObject mainCamera;
    Lean.LeanFinger draggingFinger;
    
    /// <summary>
    /// Larger values make the same pinch change the field of view more per second.
    /// </summary>
    public float perspectiveZoomSpeed = 0.5f;        // The rate of change of the field of view in perspective mode.
    public float orthoZoomSpeed = 0.5f;         	 // The rate of change of the orthographic size in orthographic mode.
    public float minOrthographicSize = 10.0f;
    public float maxOrthogrpahicSize = 24.0f;
    public float panSpeed = 10.0f;
         
    /// <summary>
    /// Handlers are added on enable and removed on disable so a disabled page keeps no stale
    /// subscriptions.
    /// </summary>
    protected virtual void OnEnable()
    {
        // Hook into the OnFingerDown event
        Lean.LeanTouch.OnFingerDown += OnFingerDown;
        // Hook into the OnFingerUp event
        Lean.LeanTouch.OnFingerUp += OnFingerUp;
    }
     
    protected virtual void OnDisable()
    {
        // Unhook the OnFingerDown event
        Lean.LeanTouch.OnFingerDown -= OnFingerDown;
        // Unhook the OnFingerUp event
        Lean.LeanTouch.OnFingerUp -= OnFingerUp;
    }
     
    /// <summary>
    /// Panning runs in LateUpdate, after the frame's touch data is updated, and only while a drag
    /// that began on a manual page is held.
    /// </summary>
    protected virtual void LateUpdate()
    {
        if(draggingFinger != null)
        {
            Camera cam = mainCamera.GetComponent<Camera>();
            Vector2 fingerDelta = draggingFinger.DeltaScreenPosition;

            print("FingerDelta = " + fingerDelta);
            print("CameraPosition before move = " + cam.transform.localPosition);

            float pageWidth = GetComponent<MeshRenderer>().bounds.size.x;
            float pageHeight = GetComponent<MeshRenderer>().bounds.size.z;

            print("Tutorial Page width = " + pageWidth + " height = " + pageHeight);

            // Calculate the min and max camera positions for the left/right edges
            float cameraHalfSize = cam.orthographicSize * Screen.width / Screen.height;
            float cameraMinX = GetComponent<MeshRenderer>().bounds.center.x + (cameraHalfSize - pageWidth / 2);
            // If the page is narrower than the view, the minimum exceeds the maximum and
            // Mathf.Clamp cannot keep both edges inside.
            float cameraMaxX = GetComponent<MeshRenderer>().bounds.center.x + (pageWidth / 2 - cameraHalfSize);

            // Calculate the min and max camera positions for the top/bottom edges
            cameraHalfSize = cam.orthographicSize;
            float cameraMinZ = GetComponent<MeshRenderer>().bounds.center.z + (cameraHalfSize - pageHeight / 2);
            float cameraMaxZ = GetComponent<MeshRenderer>().bounds.center.z + (pageHeight / 2 - cameraHalfSize);
            print("Camera Min X = " + cameraMinX + " Max X = " + cameraMaxX);
            print("Camera Min Z = " + cameraMinZ + " Max Z = " + cameraMaxZ);
            // Subtracting the finger delta moves the page with the finger; panSpeed 10 turns a 50
            // pixel drag into 5 units.
            Vector3 newCameraPosition = new Vector3(cam.transform.localPosition.x - fingerDelta.x / panSpeed,
                            cam.transform.localPosition.y,
                            cam.transform.localPosition.z - fingerDelta.y / panSpeed);
            if (newCameraPosition.x < cameraMinX || newCameraPosition.x > cameraMaxX
                || newCameraPosition.z < cameraMinZ || newCameraPosition.z > cameraMaxZ)
            {
                print("Camera Movement should be clamped!");
            }
            // Clamping keeps the page edges from coming inside the view edges.
            newCameraPosition.x = Mathf.Clamp (newCameraPosition.x, cameraMinX, cameraMaxX);
            newCameraPosition.z = Mathf.Clamp (newCameraPosition.z, cameraMinZ, cameraMaxZ);
            cam.transform.localPosition = newCameraPosition;
        }
    }
     
    /// <summary>
    /// A drag starts only from a touch off the GUI that hits a collider on the ManualPages layer.
    /// </summary>
    public void OnFingerDown(Lean.LeanFinger finger)
    {
        // Raycast information
        if (!finger.StartedOverGui)
        {
            Ray ray = finger.GetRay();
            RaycastHit hit = new RaycastHit();
            int layerMask = LayerMask.GetMask("ManualPages");
            if (Physics.Raycast(ray, out hit, Mathf.Infinity, layerMask))
            {
                draggingFinger = finger;
            }
        }
    }
     
    public void OnFingerUp(Lean.LeanFinger finger)
    {
        // Only the finger that began the drag can end it, so lifting a second finger leaves the
        // pan running.
        if (!finger.StartedOverGui && finger == draggingFinger)
        {
            draggingFinger = null;
        }
    }

    void Update()
    {
        // If there are two touches on the device...
        if (Input.touchCount == 2)
        {
            // Store both touches.
            Touch touchZero = Input.GetTouch(0);
            Touch touchOne = Input.GetTouch(1);

            // Find the position in the previous frame of each touch.
            Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
            Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

            // Find the magnitude of the vector (the distance) between the touches in each frame.
            float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
            float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;

            // Find the difference in the distances between each frame.
            float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;

            print("deltaMagnitudeDiff = " + deltaMagnitudeDiff);

            // If the camera is orthographic...
            Camera cam = mainCamera.GetComponent<Camera>();
            if (cam.orthographic)
            {
                print("Initial orthographic size: " + cam.orthographicSize);
                // ... change the orthographic size based on the change in distance between the touches.
                cam.orthographicSize += deltaMagnitudeDiff * orthoZoomSpeed * Time.deltaTime;

                // Keep the orthographic size between the minimum and maximum sizes.
                cam.orthographicSize = Mathf.Clamp(cam.orthographicSize, minOrthographicSize, maxOrthogrpahicSize);
                print("Updated orthographic size: " + cam.orthographicSize);
            }
            else
            {
                print("Initial field of view: " + cam.fieldOfView);
                // Otherwise change the field of view based on the change in distance between the touches.
                cam.fieldOfView += deltaMagnitudeDiff * perspectiveZoomSpeed * Time.deltaTime;

                // Clamp the field of view to make sure it's between 0 and 180.
                cam.fieldOfView = Mathf.Clamp(cam.fieldOfView, 0.1f, 179.9f);
                print("Updated field of view: " + cam.fieldOfView);
            }
        }
    }
}
