using UnityEngine;

/// <summary>
/// Destroys its GameObject Delay seconds after Start.
/// </summary>
public class AutoDestroy : MonoBehaviour {

	public float Delay;

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
		Invoke("DestroyThis",Delay);
	}

	/// <summary>
	/// Destroies game obejct.
	/// </summary>
	void DestroyThis(){
		Destroy(gameObject);
	}
}
