/*
 * Drives the player's boat through the course. Start finds the model named "Rabelo" and turns on
 * play after two seconds. While playing, each physics step pushes the boat forward, turns it
 * toward target and applies steering through Move. Hitting an object named "Rock" costs 10 points
 * and throws a barrel copy, a "Barrel" trigger gives 10 points, and "Endline" ends the run and
 * lets the boat coast. BoatBalance runs on every physics step in every state.
 */
using UnityEngine;
using System.Collections;

public class BoatController : MonoBehaviour {

	public Transform target;
	public float speed;
	public float smoothSpeed, rotateSpeed,turnSpeed,torque;
	
	/// <summary>
	/// SmoothDamp velocity for the height correction; it must persist between calls for the damping
	/// to be smooth.
	/// </summary>
	private float velocityY;
	private bool isColliding;
	private Transform boatModel;
	/// <summary>
	/// SmoothDamp velocity for the model's yaw, shared by both branches of BoatBalance.
	/// </summary>
	private float yawVelocity;	
	public bool playing, isGameOver;
	public GameObject barrelObject;
	public AudioClip rockCrash;
	public Vector3 endVelocity = Vector3.zero;
	
	// Use this for initialization
	public IEnumerator Start () 
	{
		// Assigned before the yield, so BoatBalance can use it on every physics step, even while
		// playing is still false.
		boatModel = GameObject.Find("Rabelo").transform;
		yield return new WaitForSeconds(2);
		playing = true;
	}
	
	public void Update () {
		if(Input.GetKeyDown(KeyCode.Escape))
			Application.Quit();
	}

	public void FixedUpdate () {
		if(playing){
			// While in contact with something, forward velocity and heading are not forced, so the
			// collision response is left alone; steering still runs.
			if(!isColliding) {
				//Make boat move forward
				rigidbody.velocity = transform.forward * speed;
				
				//Make boat head towards next mark position
				Quaternion tarRot = Quaternion.LookRotation(new Vector3(target.position.x - transform.position.x,0,target.position.z - transform.position.z));
				// Only x and z are used, so the boat turns toward the mark's horizontal direction
				// measured from the boat.
				transform.rotation = Quaternion.Slerp(transform.rotation,tarRot,Time.deltaTime * rotateSpeed);
			}
			Move();

		}
		else if (isGameOver) {
			// Each step keeps 98% of the velocity and 95% of the spin, so 500 drops to about 500 ×
			// 0.98^50 ≈ 182 after 50 steps.
			rigidbody.velocity = rigidbody.velocity * 0.98f;
			rigidbody.angularVelocity = rigidbody.angularVelocity * 0.95f;
			rigidbody.AddRelativeTorque(-transform.forward * 0);
			// The camera orbits the boat by 1 degree per physics step.
			GameObject.Find("Camera").transform.RotateAround(transform.position, transform.up, 1);
		}
		
		BoatBalance();

	}
	
	public IEnumerator OnCollisionEnter ( Collision collision  ) {
		// Set by any collision and cleared by OnCollisionExit.
		isColliding = true;
		if(collision.gameObject.name == "Rock") {
			audio.PlayOneShot(rockCrash);
			GameObject.Find("GUI").SendMessage("UpdateScore", -10);
			// The copy starts at the boat's pose with the boat's velocity plus one unit along its
			// own right axis. It is half size, falls under gravity and is removed after the
			// two-second wait.
			GameObject throwBarrel = (GameObject) Object.Instantiate(barrelObject, transform.position, transform.rotation);
			throwBarrel.rigidbody.velocity = rigidbody.velocity + throwBarrel.transform.right;
			throwBarrel.rigidbody.angularVelocity = rigidbody.angularVelocity;
			throwBarrel.transform.localScale = new Vector3(throwBarrel.transform.localScale.x*0.5f, throwBarrel.transform.localScale.y*0.5f, throwBarrel.transform.localScale.z * 0.5f);
			throwBarrel.rigidbody.useGravity = true;	
			yield return new WaitForSeconds(2);
			Destroy(throwBarrel);
		}
	}
	
	public void OnCollisionExit ( Collision collision ) {
		isColliding = false;
	}
	
	public IEnumerator OnTriggerEnter( Collider collision ) {
		if(collision.gameObject.name == "Barrel") {
			GameObject.Find("GUI").SendMessage("UpdateScore", 10);
			collision.SendMessage("Explode");
		}
		if(collision.gameObject.name == "Endline"){
			isGameOver = true;
			playing = false;
			speed = 500;
			// Water is told to Stop and GUI to Finish only after two seconds, while the boat
			// coasts.
			yield return new WaitForSeconds(2);
			GameObject.Find("Water").SendMessage("Stop");
			GameObject.Find("GUI").SendMessage("Finish");
		}		
	}

	/// <summary>
	/// Eases the height toward 15.1 with smoothSpeed as the smoothing time.
	/// </summary>
	public void BoatBalance() {
		//Prevent the boat from becoming unbalanced (changing it's Y value)
		float smoothY = Mathf.SmoothDamp(transform.position.y, 15.1f, ref velocityY, smoothSpeed);
		transform.position = new Vector3(transform.position.x,smoothY,transform.position.z);
		
		// A model yaw in (0, 2) is eased to 0, and one above 358 is eased to 360, which is the
		// same heading. A smoothing time of 0.001 makes the return almost instant, and yaws from 2
		// to 358 are left unchanged.
		if(boatModel.localEulerAngles.y > 0 && boatModel.localEulerAngles.y < 2){
			smoothY = Mathf.SmoothDamp(boatModel.localEulerAngles.y, 0, ref yawVelocity, 0.001f);
			boatModel.localEulerAngles = new Vector3(boatModel.localEulerAngles.x, smoothY, boatModel.localEulerAngles.z);
		} else if(boatModel.localEulerAngles.y > 358){
			smoothY = Mathf.SmoothDamp(boatModel.localEulerAngles.y, 360, ref yawVelocity, 0.001f);
			boatModel.localEulerAngles = new Vector3(boatModel.localEulerAngles.x, smoothY, boatModel.localEulerAngles.z);
		}
	}
	
	public void Move() {
		// "d" wins over "a". Holding space gives speed 500, otherwise 100, and FixedUpdate reads
		// it on the next step.
		if (Input.GetKey("d")) MoveRight();
		else if (Input.GetKey("a")) MoveLeft();

		if (Input.GetKey("space")) speed = 500;
		else speed = 100;
	}

	public void MoveRight() {
		// Shifts sideways by turnSpeed per second and rolls the boat with torque.
		transform.position += transform.right*turnSpeed*Time.deltaTime;
		rigidbody.AddRelativeTorque(-transform.forward * torque);

		// Adds 0.1 degree of yaw when the model is within about a degree of zero on either side,
		// for example 359.5 to 359.6.
		if (boatModel.localEulerAngles.y < 1) {
			boatModel.localEulerAngles = new Vector3(boatModel.localEulerAngles.x, boatModel.localEulerAngles.y+0.1f, boatModel.localEulerAngles.z);
			Debug.Log(boatModel.localEulerAngles.y);
		}
		if (boatModel.localEulerAngles.y >= 358.9f) {
			boatModel.localEulerAngles = new Vector3(boatModel.localEulerAngles.x, boatModel.localEulerAngles.y+0.1f, boatModel.localEulerAngles.z);
			Debug.Log(boatModel.localEulerAngles.y);
		}	
	}

	public void MoveLeft() {
		// The mirror of MoveRight: shift left, opposite torque, and yaw lowered by 0.1 near zero,
		// for example 0.5 to 0.4.
		transform.position -= transform.right*turnSpeed*Time.deltaTime;
		rigidbody.AddRelativeTorque(transform.forward * torque);

		if (boatModel.localEulerAngles.y > 359) {
			boatModel.localEulerAngles =  new Vector3(boatModel.localEulerAngles.x, boatModel.localEulerAngles.y - 0.1f, boatModel.localEulerAngles.z);
		}
		if (boatModel.localEulerAngles.y <= 1.1f) {
			boatModel.localEulerAngles =  new Vector3(boatModel.localEulerAngles.x, boatModel.localEulerAngles.y - 0.1f, boatModel.localEulerAngles.z);
		}
	}

}
