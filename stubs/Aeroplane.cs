// Stand-ins for the aircraft scripts of Unity's standard assets: a jet that flies straight ahead until
// it is immobilized, and its engine sound.
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Aeroplane
{
	public class AeroplaneController : MonoBehaviour
	{
		public float speed = 100;
		private bool immobilized = false;

		private void Update()
		{
			if (!immobilized)
			{
				transform.localPosition += new Vector3(0, 0, speed * Time.deltaTime);
			}
		}

		public void Immobilize() => immobilized = true;
	}

	public class AeroplaneAudio : MonoBehaviour
	{
		private void Start() => GetComponent<AudioSource>().Play();

		public void AppPaused(bool paused)
		{
			if (paused)
			{
				GetComponent<AudioSource>().Pause();
			}
			else
			{
				GetComponent<AudioSource>().UnPause();
			}
		}
	}
}
