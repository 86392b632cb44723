/*
 * Counts the score while started, adding 25 points per second of frame time and showing the
 * rounded value after startText. Halt freezes the score and Restart sets it back to zero.
 */
using UnityEngine;

[System.Serializable]
public class Points : MonoBehaviour
{
	private float points;
	public string startText;
	private string pointsText = "0";
	public bool started = false;
	
//We can get the point variable from other scripts
	public void Start () {
		guiText.text = startText + pointsText;
	}

	public void Update () {
		if(started)
		{
			// For example, two seconds of play adds 50 points.
			points += Time.deltaTime * 25;
			guiText.text = startText + Mathf.Round(points).ToString();
		}
	}
 
	public float GetPoints()
	{
		return Mathf.Round(points);
	}
	
	public void Started()
	{
		started = true;
	}
 
	public void Halt()
	{
		started = false;
	}
 
	public void Restart()
	{
		points = 0;
		guiText.text = startText + Mathf.Round(points).ToString();
		started = false;
	}
}
