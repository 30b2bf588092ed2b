/*
 * Keeps one persistent analytics object that opens a Flurry session at start, ends it when the app
 * pauses or quits and reopens it on resume. Later copies destroy themselves before starting a
 * session. It also stops the screen from sleeping and forwards named events through
 * LogFlurryEvent.
 */
using UnityEngine;

public class FlurryServiceScript : MonoBehaviour {

    public static FlurryServiceScript instance = null;
    private string FLURRY_API = "YOUR_FLURRY_API_KEY";

	// Use this for initialization
	void Start ()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad (gameObject);
        }
        else if (instance != this)
        {
            Destroy (gameObject);
            return;
        }
        FlurryAgent.Instance.onStartSession (FLURRY_API);
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    public void OnApplicationPause(bool pause)
    {
        if ( pause )
        {
            FlurryAgent.Instance.onEndSession();
        }
        else
        {
            FlurryAgent.Instance.onStartSession (FLURRY_API);
        }
    }

    public void LogFlurryEvent(string flurryEvent)
    {
        FlurryAgent.Instance.logEvent (flurryEvent);
    }

    public void OnApplicationQuit()
    {
        FlurryAgent.Instance.onEndSession();
    }
}
