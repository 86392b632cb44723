/*
 * While doOffset is set, moves a material's texture offset one step every offsetTime seconds
 * through a 3 by 3 grid.
 */
using UnityEngine;

[System.Serializable]
public class UVOffsetLoop : MonoBehaviour
{
	private float timeOfLastOffset;
	public float offsetTime;
	private float xPos;
	private float yPos;
	private float xMax = 0.9f;
	private float yMax = 0.9f;
	private float xInterval = 0.33333333f;
	private float yInterval = 0.33333333f;
	public bool doOffset = false;

	public void Update()
	{
		if(doOffset)
		{
			if(Time.time - timeOfLastOffset >= offsetTime)
			{
				
				timeOfLastOffset = Time.time;
				
				// Tracing from zero, x goes 0.33, 0.67, then 1.0. Since 1.0 is over 0.9, x wraps
				// to 0 and y moves on the same way, which gives three columns and three rows.
				xPos += xInterval;
				if(xPos > xMax)
				{
					xPos = 0;
					yPos += yInterval;
					if(yPos > yMax)
					{
						yPos = 0;
					}
				}
				renderer.material.mainTextureOffset = new Vector2(xPos, yPos);
			}
		}
	}
	
	public void changeDoOffset( bool newValue )
	{
		doOffset = newValue;
	}
}
