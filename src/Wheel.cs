/*
 * Keeps a visual wheel on its WheelCollider: placed at the ground contact found by a downward
 * raycast, or at full suspension drop when nothing is hit, and spun by rpm.
 */
using UnityEngine;

public class Wheel : MonoBehaviour 
{
 public WheelCollider wCollider;
 private float wheelRotation ;

	public void Awake () 
	{
		wheelRotation = 0;
	}
	
	// Update is called once per frame
	public void Update () 
	{
		RaycastHit hit = new RaycastHit();
		Vector3 pos = new Vector3();
		
		if(Physics.Raycast(wCollider.transform.position,-wCollider.transform.up,out hit,wCollider.radius +wCollider.suspensionDistance))
		pos = hit.point+ wCollider.transform.up * wCollider.radius;

		else
		pos = wCollider.transform.position - wCollider.transform.up*wCollider.suspensionDistance;
		
		transform.position = pos;
		transform.rotation = wCollider.transform.rotation * Quaternion.Euler(wheelRotation,wCollider.steerAngle,0);
		// rpm×360/60 is degrees per second: 60 rpm over 0.02 s adds 7.2 degrees.
		wheelRotation += wCollider.rpm * 360/60 * Time.deltaTime;
	}
	
	
}
