using UnityEngine;

public class EmptyObj : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Hides this object on the first particle hit. The log line needs the colliding object to have
	/// a parent.
	/// </summary>
	void OnParticleCollision(GameObject other) {
		gameObject.SetActive(false);
		FindNearestParticle ();
			print("Partcl "+other.transform.parent.gameObject.name);
			print ("--------------------------------------------Colided-------------");
	}
	void FindNearestParticle () {

	
	}


	// Update is called once per frame
	void Update () {
	
	}
}
