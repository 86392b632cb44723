/*
 * Locks the screen to landscape on start and passes resurrect and restart calls on to the player
 * controller.
 */
using UnityEngine;

[System.Serializable]
public class Cam : MonoBehaviour
{
	public Playercontrol playercontrol;
	
	public void Start ()
	{
		Screen.orientation = ScreenOrientation.LandscapeLeft;
	}
	
	public void resurrect()
	{
		playercontrol.Resurrect();
	}
	
	public void restart()
	{
		playercontrol.Restart();
	}
}
