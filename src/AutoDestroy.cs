/*
 * Destroys its own GameObject once Delay seconds have passed after Start.
 */
using UnityEngine;

public class AutoDestroy : MonoBehaviour {

	public float Delay;

	void Start () {
		Invoke("DestroyThis",Delay);
	}

	void DestroyThis(){
		Destroy(gameObject);
	}
}
