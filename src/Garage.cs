/*
 * Marks the car or the trailer as parked in the game script when enough tagged sensors lie inside
 * this object's collider bounds and the target is almost still. The flag is recomputed each frame
 * and left as it was if the target is absent.
 */
using UnityEngine;

public class Garage : MonoBehaviour 
{
//check wether this is for the car or the trailer	
public bool parkCar = false;
public bool parkTrailer = false;

game gameScript;
 // Use this for initialization
	 
	 
	 
 public void Start () 
 {
	gameScript = GameObject.FindGameObjectWithTag("game").GetComponent<game>(); 
	// When both options are ticked, the car check wins.
	if(parkCar)
	parkTrailer = false;
	
 }
	 
// Update is called once per frame
public void Update () 
{
	if(parkCar)
	{
	int count=0;
	Bounds thisCollider = new Bounds();
	float speed = 0;
	GameObject target = GameObject.FindGameObjectWithTag("car");
	if (target)
	{
		thisCollider = gameObject.collider.bounds;
		GameObject[] sensors = GameObject.FindGameObjectsWithTag("carsensor");
		 foreach (GameObject sensor in sensors)
		  {
		  	if (thisCollider.Contains(sensor.transform.position))
		    count += 1;
		  }
		if (count >= 4)
		{
			// Speed in m/s times 3.6 is km/h; 0.1 m/s gives 0.36 km/h, under the 0.5 limit.
			speed = target.rigidbody.velocity.magnitude * 3.6f;
			if(speed < 0.5f)	
			 gameScript.carParked = true;
			else  
			 gameScript.carParked = false;
		}
		else
			gameScript.carParked = false;
	}
	}
	
	if(parkTrailer)
	{
	int count=0;
	Bounds thisCollider = new Bounds();
	float speed = 0;
	GameObject target = GameObject.FindGameObjectWithTag("trailer");
	if (target)
	{
		thisCollider = gameObject.collider.bounds;
		GameObject[] sensors = GameObject.FindGameObjectsWithTag("sensor");
		 foreach (GameObject sensor in sensors)
		  {
		  	if (thisCollider.Contains(sensor.transform.position))
		    count += 1;
		  }
		// Sensors are counted by tag across the whole scene, so five is a minimum, not an exact
		// match.
		if (count >= 5)
		{
			speed = target.rigidbody.velocity.magnitude * 3.6f;
			if(speed < 0.5f)	
			 gameScript.trailerParked = true;
			else  
			 gameScript.trailerParked = false;
		}
		else
			gameScript.trailerParked = false;
	}
	}
}


}
