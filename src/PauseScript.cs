/*
 * Toggles pause from one button: pausing shows restart and menu, pauses the aircraft audio and
 * stops time; pressing again hides them and restores time.
 */
using UnityEngine;

public class PauseScript : MonoBehaviour
{
    private bool isPaused = false;
    public GameObject restart;
    public GameObject menu;
	public UnityStandardAssets.Vehicles.Aeroplane.AeroplaneAudio aa;

	private float timeScale;

    // Use this for initialization
    private void Start()
    {
        // The scale seen at start is what unpausing restores.
        timeScale = Time.timeScale;
    }

    public void OnPausePressed()
    {
        if (!isPaused)
        {
            restart.SetActive(true);
            menu.SetActive(true);
            aa.AppPaused( true );
			Time.timeScale = 0f;
            isPaused = true;
        }
        else
        {
            restart.SetActive(false);
            menu.SetActive(false);
            aa.AppPaused( false );
			Time.timeScale = timeScale;
            isPaused = false;
        }
    }
}
