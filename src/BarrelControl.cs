using UnityEngine;

public class BarrelControl : MonoBehaviour {
	
	public float rotateSpeed;
	public GameObject explosion;

	// Update is called once per frame
	public void Update () {
		// Spins around the collider's bounds centre so the barrel turns in place even when its
		// pivot is off-centre; rotateSpeed is degrees per frame.
		transform.RotateAround(collider.bounds.center, Vector3.up, rotateSpeed);
	}

	public void Explode() {
		Destroy(gameObject);
	}
}
