using UnityEngine;

/// <summary>
/// Sets the trailer's parked flag once five trailer sensors are inside this collider and the
/// trailer moves under 0.5 km/h.
/// </summary>
public class parkingspot : MonoBehaviour {

 bool parked;
 game gameScript;
	 // Use this for initialization
	 
	 
	 public void Start () 
	 {
	 	gameScript = GameObject.FindGameObjectWithTag("game").GetComponent<game>();
	 }
	 
	 // Update is called once per frame
	public void Update () 
	{
	 	
		int count=0;
		Bounds thisCollider = new Bounds();
		float speed = 0;
		
		//check if trailer exists
		GameObject target = GameObject.FindGameObjectWithTag("trailer");
		// With no trailer in the scene the flag is never written and keeps its last value.
		if (target)
		{
			thisCollider = gameObject.collider.bounds;  //get the collider bounds of the place where the trailer has to park
			GameObject[] sensors = GameObject.FindGameObjectsWithTag("sensor");  //find the sensor transforms in the trailer
			
			//chack if whether all the sensors are within those bounds
			 foreach (GameObject sensor in sensors) 
			  { 
			  	if (thisCollider.Contains(sensor.transform.position))
			    count += 1;
			  }
			
			if (count >= 5) //if all sensors are within the bounds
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
