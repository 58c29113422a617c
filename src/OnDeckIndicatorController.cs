using UnityEngine;

/// <summary>
/// Has no behavior of its own; it exists only as a component on an object.
/// </summary>
public class OnDeckIndicatorController : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
