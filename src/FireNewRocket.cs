/*
 * Button handler that calls StartRocket on the assigned rocket's PushRocket component.
 */
using UnityEngine;

public class FireNewRocket : MonoBehaviour
{
    public GameObject rocket;

    public void OnFireRocket()
    {
        rocket.GetComponent<PushRocket>().StartRocket();
    }
}
