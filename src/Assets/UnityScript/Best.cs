/*
 * Keeps the highest score: Start loads the stored best from PlayerPrefs, and SetPoints shows and
 * saves a new score only when it beats the current one.
 */
using UnityEngine;

[System.Serializable]
public class Best : MonoBehaviour
{
	private long points;
	
	public object savedPoints;
	
	public object bestPoints;

	public void Start()
	{
		savedPoints = PlayerPrefs.GetFloat("bestScore");
		if(savedPoints != null)
		{
			SetPoints((float)savedPoints);
			print(savedPoints);
		}
	}

	public void SetPoints(float newPoints)
	{
		if(newPoints > points)
		{
			points = (long)newPoints;
			guiText.text = "Best " + points.ToString();
			
			SavePoints(points);
		}
	}
		
	public void SavePoints(float bestpoints)
	{
		PlayerPrefs.SetFloat("bestScore", bestpoints);
	}
}
