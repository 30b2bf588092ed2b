/*
 * Switches the menu aircraft from its Animator to an endless DOTween bob between heights -0.6 and
 * -0.1 after five seconds.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class MenuAirplaneScript : MonoBehaviour
{
    // Use this for initialization
    private void Start()
    {
        StartCoroutine(ShakeShip(5f));
    }

    private IEnumerator ShakeShip(float time)
    {
        yield return new WaitForSeconds(time);
        GetComponent<Animator>().enabled = false;
        // Loop length is Time.timeScale times 3, so 3 seconds at scale 1; x and z are fixed at the
        // position held when the path starts.
        transform
            .DOPath(new[] { new Vector3(transform.position.x, -0.6f, transform.position.z),
                            new Vector3(transform.position.x, -0.1f, transform.position.z),
                            new Vector3(transform.position.x, -0.6f, transform.position.z) }, Time.timeScale * 3, PathType.Linear, PathMode.Full3D, 10)
            .SetLoops(-1)
            .SetEase(Ease.Linear);
    }
}
