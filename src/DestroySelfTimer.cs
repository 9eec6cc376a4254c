/*
 * Destroys its own GameObject timer seconds after the component starts.
 */
using UnityEngine;

public class DestroySelfTimer : MonoBehaviour {

	[SerializeField]
	private float timer;

	void Start()
	{
		Destroy (this.gameObject, timer);
	}
}
