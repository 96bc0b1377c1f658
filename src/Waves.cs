/*
 * Spins the object by rotateSpeed degrees each frame and pulses its x and z scale, until Stop is
 * called.
 */
using UnityEngine;

public class Waves : MonoBehaviour {

	public float rotateSpeed;
	public float scaleSpeed;
	public Vector3 initialScale;
	
	private bool activeWaves = true;
	
	// Update is called once per frame
	public void Update () {
		if(activeWaves) {
			transform.Rotate(0, rotateSpeed,0);
			
			scaleSpeed += Time.deltaTime;
			// sin(phase)+2 ranges from 1 to 3 and is added to the starting scale, while y stays
			// fixed at 1.
			transform.localScale = new Vector3(initialScale.x + (Mathf.Sin(scaleSpeed)+2),1,initialScale.z + ((Mathf.Sin(scaleSpeed)+2)));
		}
	}
	public void Start() {
		initialScale = transform.localScale;	
	}
	
	public void Stop() {
		activeWaves = false;
	}
}
