/*
 * Button handler that opens a store search page for a publisher.
 */
using UnityEngine;

public class OpenOtherGames : MonoBehaviour
{
    public void OnOpenPressed()
    {
        Application.OpenURL("market://search?q=pub:Example+Works");
    }
}
