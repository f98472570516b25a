using UnityEngine;

// Sits on the UI camera. Lock(true) holds touch input back while panels switch (locked), Lock(false) lets it through again.
public class CameraTool : MonoBehaviour
{
    public static GameObject uiCamera;
    public static bool locked { get; private set; }

    void Awake()
    {
        uiCamera = gameObject;
    }

    public static void Lock(bool on)
    {
        locked = on;
    }
}
