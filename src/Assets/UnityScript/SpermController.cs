/*
 * Spawns copies of the sperm prefab at random points inside the box spanned by upperPoint and
 * lowerPoint while started. A countdown spawns one each time it reaches zero. The interval between
 * spawns shrinks over time until it reaches minSpawnInterval. Restart sets the interval back to
 * its starting value.
 */
using UnityEngine;

[System.Serializable]
public class SpermController : MonoBehaviour
{
	public Transform upperPoint;
	public Transform lowerPoint;
	public GameObject sperm;
	
	public float spawnInterval = 1;
	public float intervalDecreasePerSec = 0.01f;
	public float minSpawnInterval = 0.1f;
	
	private float timeSinceSpawn;
	
	public bool started = false;
	public float startRate;
	public VeinController veinController;
	
	public void Start()
	{
		// startRate keeps the inspector interval so Restart can undo the shrinking.
		startRate = spawnInterval;
		timeSinceSpawn = spawnInterval;
	}
	
	public void FixedUpdate()
	{
		if(started)
		{
			timeSinceSpawn -= Time.deltaTime;
			
			if(timeSinceSpawn <= 0)
			{
				timeSinceSpawn = spawnInterval;
				Vector3 rndPos = new Vector3(Random.Range(upperPoint.position.x, lowerPoint.position.x), 
						   							Random.Range(upperPoint.position.y, lowerPoint.position.y), 
						   							Random.Range(upperPoint.position.z, lowerPoint.position.z));
				MakeSpermAt(rndPos);
			}
			if(spawnInterval > minSpawnInterval)
			{
				// At the defaults, 0.01 per second, the interval takes about 90 seconds to fall
				// from 1 to 0.1.
				spawnInterval -= Time.deltaTime * intervalDecreasePerSec;
			}
		}
	}
	
	public void MakeSpermAt(Vector3 pos)
	{
		//Spawn the sperm with 'instantiate'
		Instantiate(sperm, pos, transform.rotation);
	}
	
	public void SetRate(float newRate)
	{
		spawnInterval = newRate;
	}
	
	public void Started()
	{
		started = true;
	}
 
	public void Restart()
	{
		spawnInterval = startRate;
		started = false;
	}
}
