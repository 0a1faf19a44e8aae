// Stand-in for Google VR's GvrViewer (the members the game calls): one viewer that keeps whether VR mode is on.
using UnityEngine;

public class GvrViewer : MonoBehaviour
{
    static GvrViewer instance;

    [SerializeField]
    bool vrModeEnabled;

    // Found in the scenes, or made on first use, as the SDK does.
    public static GvrViewer Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<GvrViewer>();
            }
            if (instance == null)
            {
                instance = new GameObject("GvrViewerMain").AddComponent<GvrViewer>();
            }
            return instance;
        }
    }

    public static bool Exists
    {
        get { return instance != null; }
    }

    public bool VRModeEnabled
    {
        get { return vrModeEnabled; }
        set { vrModeEnabled = value; }
    }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
}
