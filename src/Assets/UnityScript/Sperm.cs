/*
 * Moves an enemy left along x each frame at a random speed between 3 and 8 units per second, and
 * destroys its object once it passes xToDieAt.
 */
using UnityEngine;

[System.Serializable]
public class Sperm : MonoBehaviour
{
	public float horizontalSpeed;
	public float xToDieAt = -15;
	public Transform sperm;
	
	public UVOffsetLoop uVOffsetLoop;
	
	public void Start()
	{
		float newSpeed = Random.Range(3f, 8f);
		
		ChangeSpeed(newSpeed);
	}
	
	public void Update()
	{
		float newX = sperm.position.x - horizontalSpeed * Time.deltaTime;
		Vector3 newPos = sperm.position;
		newPos.x = newX;
		sperm.position = newPos;
		// At speed zero, as set on death, the object stays where it is until Resurrect destroys
		// it.
		if (sperm.position.x < xToDieAt)
		{
			Destroy(gameObject);
		}
	}
	
	public void ChangeSpeed( float newSpeed )
	{
		horizontalSpeed = newSpeed;
	}
	
	public void ChangePos( Vector3 newPos )
	{
		sperm.position = newPos;
	}
	
	public void stopSwimmingAnimation()
	{
		uVOffsetLoop.changeDoOffset(false);
	}
}
