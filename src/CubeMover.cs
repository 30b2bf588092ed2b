/*
 * Slides an obstacle toward local height zero once the tracked jet gets close along z.
 */
using UnityEngine;
using DG.Tweening;

public class CubeMover : MonoBehaviour
{

	public GameObject jet = null;
	private float z;

	// Use this for initialization
	void Start ()
	{
		z = transform.position.z;
	}

	// Update is called once per frame
	void Update ()
	{
		if ( null != jet )
		{
			if ( z != transform.position.z )
			{
				z = transform.position.z;
			}

			// True also once the jet is past; the tween takes y to 0 over 10 seconds.
			if ( transform.position.z - jet.transform.position.z < 3000 )
			{
				transform.DOLocalMoveY( 0, 10 ).SetEase( Ease.Linear );
			}
		}
	}

	void Resetter()
	{
		DOTween.Kill( transform );
	}
}
