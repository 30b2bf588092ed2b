using UnityEngine;

public class PushRocket : MonoBehaviour
{
    public float speed = 0;
    private bool isFlying = false;

    /// <summary>
    /// Sets the rocket flying; from then on it moves forward along Z each frame.
    /// </summary>
    public void StartRocket()
    {
        isFlying = true;
    }

    // Update is called once per frame
    private void Update()
    {
        if (isFlying)
        {
            transform.localPosition += new Vector3(0, 0, speed * Time.deltaTime);
        }
    }
}
