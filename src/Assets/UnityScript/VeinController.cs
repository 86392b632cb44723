/*
 * Scrolls three vein segments left together. Any segment that passes leftLimit is moved to sit
 * behind the segment that follows it in the loop, so the scrolling never runs out. Start records
 * their positions and Restart puts them back there. Halt stops the scrolling without moving them.
 */
using UnityEngine;

[System.Serializable]
public class VeinController : MonoBehaviour
{
	public float horizontalSpeed;
	public float leftLimit = -84.45f;
	public Transform veinLeft;
	public Transform veinMiddle;
	public Transform veinRight;
	public Vector3 leftStart;
	public Vector3 middleStart;
	public Vector3 rightStart;
	public float speedStart;
	public bool started = false;
	
	public void Start()
	{
		leftStart = veinLeft.position;
		middleStart = veinMiddle.position;
		rightStart = veinRight.position;
	}
	
	public void Update()
	{
		if(started)
		{
			// A wrapped segment is placed rightStart.x past another segment: left goes past right,
			// middle past left, and right past middle. The middle check reads left's position
			// after this step, so the order of the three checks matters.
			if(veinLeft.position.x <= leftLimit)
			{
				float newLeftX = veinRight.position.x + rightStart.x;
				Vector3 newLeftPos = veinLeft.position;
				newLeftPos.x = newLeftX;
				veinLeft.position = newLeftPos;
			}
			if(veinMiddle.position.x <= leftLimit)
			{
				float newMiddleX = veinLeft.position.x + rightStart.x;
				Vector3 newMiddlePos = veinMiddle.position;
				newMiddlePos.x = newMiddleX;
				veinMiddle.position = newMiddlePos;
			}
			if(veinRight.position.x <= leftLimit)
			{
				float newRightX = veinMiddle.position.x + rightStart.x;
				Vector3 newRightPos = veinRight.position;
				newRightPos.x = newRightX;
				veinRight.position = newRightPos;
			}
			
			// Wrapping is checked before moving, so a segment can sit up to one frame's travel
			// past leftLimit before it is moved.
			MoveVeins();
		}
	}
	
	public void SetSpeed(float newSpeed)
	{
		horizontalSpeed = newSpeed;
	}
	
	public float GetSpeed()
	{
		return horizontalSpeed;
	}
	
	public void Started()
	{
		started = true;
	}
	
	public void MoveVeins()
	{
		// For example, at speed 10 and 0.02 seconds per frame, each segment moves 0.2 units.
		float newLeftX = veinLeft.position.x - horizontalSpeed * Time.deltaTime;
		Vector3 newLeftPos = veinLeft.position;
		newLeftPos.x = newLeftX;
		veinLeft.position = newLeftPos;
		
		
		float newMiddleX = veinMiddle.position.x - horizontalSpeed * Time.deltaTime;
		Vector3 newMiddlePos = veinMiddle.position;
		newMiddlePos.x = newMiddleX;
		veinMiddle.position = newMiddlePos;
		
		float newRightX = veinRight.position.x - horizontalSpeed * Time.deltaTime;
		Vector3 newRightPos = veinRight.position;
		newRightPos.x = newRightX;
		veinRight.position = newRightPos;
	}
 
	public void Halt()
	{
		started = false;
	}
 
	/// <summary>
	/// Restart does not clear started, so scrolling stops only if Halt was called first, as Died
	/// does.
	/// </summary>
	public void Restart()
	{
		veinLeft.position = leftStart;
		veinMiddle.position = middleStart;
		veinRight.position = rightStart;
	}
}
