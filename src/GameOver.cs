/*
 * Ends the run when a Player-tagged collider hits this object: the aircraft is immobilized, the
 * restart, menu, pause and wasted objects are shown, and time freezes three seconds later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameOver : MonoBehaviour
{
	public UnityStandardAssets.Vehicles.Aeroplane.AeroplaneController ac;
    public GameObject restart;
    public GameObject menu;
    public GameObject pause;
    public GameObject wasted;

	void OnCollisionEnter(Collision collision)
	{
		if (collision.collider.gameObject.tag == "Player")
		{
			ac.Immobilize();
            restart.SetActive( true );
            menu.SetActive( true );
            pause.SetActive( true );
            wasted.SetActive( true );
            wasted.GetComponentInParent<Image>().raycastTarget = true;
            // Started by name, so the string must match the coroutine's method name.
            StartCoroutine("Wasted");
		}
	}

    IEnumerator Wasted()
    {
        yield return new WaitForSeconds(3f);
        Time.timeScale = 0;
    }
}
