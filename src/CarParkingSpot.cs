using UnityEngine;

/// <summary>
/// Flags the car as parked once at least four car sensors sit inside this collider and the car is
/// nearly still.
/// </summary>
public class CarParkingSpot : MonoBehaviour {
 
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
		
		//check if car exists
		GameObject target = GameObject.FindGameObjectWithTag("car");
		if (target)
		{
			thisCollider = gameObject.collider.bounds;  //get the collider bounds of the place where the car has to park
			GameObject[] sensors = GameObject.FindGameObjectsWithTag("carsensor");  //find the sensor transforms in the car
			
			//chack if whether all the sensors are within those bounds
			 foreach (GameObject sensor in sensors) 
			  { 
			  	if (thisCollider.Contains(sensor.transform.position))
			    count += 1;
			  }
			
			// The threshold assumes four "carsensor" objects; sensors tagged this way elsewhere in
			// the scene also count.
			if (count >= 4) //if all sensors are within the bounds
			{
				// Converts m/s to km/h, so the cutoff of 0.5 km/h is about 0.14 m/s.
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
}
