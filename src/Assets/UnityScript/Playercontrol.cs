/*
 * Drives the player and the run. Holding the left mouse button pushes the player up and letting go
 * lets it fall. The first press starts the run: it hides the title texts and starts points, veins,
 * sperm spawning, texture animation and the trail. Touching a Respawn collider, a Sperm or a
 * Tubecollider runs Died, which freezes everything and records the best score. After one second it
 * resets the scene through Resurrect and Restart.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class Playercontrol : MonoBehaviour
{
//Characters' vertical constants
	public float posVerticalSpeed = 10;
	public float negVerticalSpeed = 10;
	public float maxPosVertSpeed = 8;
	public float maxNegVertSpeed = 8;
	public float horizontalSpeed = 10;
	public float verticalLimit = 6.1f;
	public float horizontalLimit = 12.3f;
	
//References to other cs-files
	public Points points;
	public Best best;
	public VeinController veinController;
	public SpermController spermController;
	
//state variables
	public bool started = false;
	
//Resurrect the lost
	public Vector3 startPos;
	
	public GUIText text1;
	public GUIText text2;
	public GUIText text3;
	public MeshRenderer line;
	
	public UVOffsetLoop uVOffsetLoop;
	public ParticleEmitter trail;
	
	private bool alive = true;
	
	public Animation camAnimation;
	
	public void Start ()
	{
		startPos = transform.position;
	}

	public void FixedUpdate () 
	{
		// The alive check ignores presses during the one-second pause after death.
		if (Input.GetKey("mouse 0") && alive)
		{
			if(!started)
			{
				text1.enabled = false;
				text2.enabled = false;
				text3.enabled = false;
				line.enabled = false;
				started = true;
				spermController.Started();
				veinController.Started();
				points.Started();
				uVOffsetLoop.changeDoOffset(true);
				trail.emit = true;
			}
			
			// Force is added only while the upward speed is under the cap, so the speed can pass
			// the cap by at most one step of acceleration.
			if(rigidbody.velocity.y < maxPosVertSpeed )
			{
				rigidbody.AddForce(Vector3.up * posVerticalSpeed, ForceMode.Acceleration);
			}
		}
		else if (started && alive){
			if(rigidbody.velocity.y > -maxNegVertSpeed )
			{
				rigidbody.AddForce(-Vector3.up * negVerticalSpeed, ForceMode.Acceleration);
			}
		}
	}
	
	public IEnumerator Died ()
	{
		alive = false;
		
		points.Halt();
		// Points are halted first, so the score passed to Best is final.
		best.SetPoints(points.GetPoints());
		veinController.Halt();
		spermController.Restart();
		
		GameObject[] sperms = GameObject.FindGameObjectsWithTag("Sperm");
		foreach (GameObject sperm in sperms)
		{
			sperm.GetComponent<Sperm>().ChangeSpeed(0);
			sperm.GetComponent<Sperm>().stopSwimmingAnimation();
		}
		uVOffsetLoop.changeDoOffset(false);
		
		trail.emit = false;
		
		rigidbody.velocity = Vector3.zero;
		yield return new WaitForSeconds(1);
		// Resurrect resets the scene before Restart clears started and sets alive again, so the
		// next press runs the start block again.
		Resurrect();
		Restart();
	}

	public void Resurrect()
	{
		uVOffsetLoop.changeDoOffset(true);
		veinController.Restart();
		points.Restart();
		text1.enabled = true;
		text2.enabled = true;
		text3.enabled = true;
		line.enabled = true;
		
		GameObject[] sperms = GameObject.FindGameObjectsWithTag("Sperm");
		foreach (GameObject sperm in sperms)
		{
			Destroy(sperm);
		}
		
		transform.position = startPos;
	}
	
	public void Restart()
	{
		started = false;
		alive = true;
	}
 
	public void OnCollisionEnter(Collision collision)
	{
		if (collision.collider.CompareTag("Respawn"))
		{
			StartCoroutine(Died());
		}
	}
 
	public void OnTriggerEnter (Collider other)
	{
		if(other.collider.CompareTag("Sperm") || other.collider.CompareTag("Tubecollider"))
		{
			StartCoroutine(Died());
		}
	}
}
