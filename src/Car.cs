/*
 * Drives a four-wheel physics car from input flags set by other scripts and reports crashes and
 * lost cargo to the game script. Each physics step either brakes all wheels or powers them, then
 * ramps the front steer angle toward the turn direction; Update toggles the trailer hitch when a
 * hook request is pending.
 */
using UnityEngine;

public class Car:MonoBehaviour
{
	public WheelCollider frontRight;
	public WheelCollider frontLeft;
	public WheelCollider backRight;
	public WheelCollider backLeft;
	public float maxAngle;
	public float maxTorque ;
	public int brakeTorque;
	/// <summary>
	/// Current front steer angle in degrees; it keeps its last value when turnDirection returns to
	/// 0, so the wheels stay turned.
	/// </summary>
	[HideInInspector]
	public float wheelAngle=0;
	public float turnSpeed;
	[HideInInspector]
	public bool lostObj = false;
	[HideInInspector]
	public bool crashed = false;
	[HideInInspector]
	public bool outOfTime = false;
	[HideInInspector]
	public bool clear = false;
	[HideInInspector]
	public game gameScript;
	[HideInInspector]
	public float moveSpeed = 0;
	[HideInInspector]
	public float turnDirection = 0;
	[HideInInspector]
	public bool hookClick = false; 

	public void Start()
	{
		rigidbody.centerOfMass = new Vector3(0f,-0.05f,0f);
		gameScript = GameObject.FindGameObjectWithTag("game").GetComponent<game>();
		hookClick = false;
		
	}

	public void FixedUpdate()
	{
		
		// Space or a cleared level brakes all four wheels and cuts motor torque; otherwise brakes
		// are released, and torque is applied only while moveSpeed is nonzero and no end flag is
		// set.
		if(Input.GetKey(KeyCode.Space)||clear == true)
		{
			backLeft.brakeTorque =brakeTorque;
			backRight.brakeTorque = brakeTorque;
			frontLeft.brakeTorque = brakeTorque;
			frontRight.brakeTorque = brakeTorque;		
			backLeft.motorTorque = 0;
			backRight.motorTorque = 0;
			frontLeft.motorTorque = 0;
			frontRight.motorTorque = 0;	
		}
		else
		{
  		backRight.brakeTorque = 0;
		backLeft.brakeTorque = 0;
		frontRight.brakeTorque = 0;
		frontLeft.brakeTorque = 0;
		if( moveSpeed !=0 && crashed == false && lostObj == false && outOfTime == false && clear == false)
		{

		// In FixedUpdate Time.deltaTime is the fixed step, so with moveSpeed 1, maxTorque 500 and
		// a 0.02 s step each wheel gets 10.
		backRight.motorTorque = moveSpeed * maxTorque* Time.deltaTime;
		backLeft.motorTorque = moveSpeed * maxTorque* Time.deltaTime;
		frontRight.motorTorque = moveSpeed * maxTorque* Time.deltaTime;
		frontLeft.motorTorque = moveSpeed * maxTorque* Time.deltaTime;
		}
		else
		{
		backRight.motorTorque = 0;
		backLeft.motorTorque = 0;
		frontLeft.motorTorque = 0;	
		frontRight.motorTorque = 0;	
		}
				
		}
		if(turnDirection!=0 )
		{
			if(turnDirection < 0)
			{
				// The angle can overshoot by one step before snapping: maxAngle 30, angle 29.5 and
				// a step of 1.2 give 30.7, then 30 on the next step.
				if(wheelAngle>-maxAngle)	
				
				wheelAngle -= turnSpeed * Time.deltaTime;
				else
				wheelAngle = -maxAngle;	
			}
			if(turnDirection > 0)
			{
				if(wheelAngle<maxAngle)
				wheelAngle += turnSpeed * Time.deltaTime;
				else
					wheelAngle = maxAngle;	
			}			
		frontRight.steerAngle = wheelAngle;
		frontLeft.steerAngle = wheelAngle;
		}	
	}
	
	public void Update()
	{
		if(hookClick)
		{
		GameObject guide = GameObject.FindGameObjectWithTag("guide");	
		GameObject hook = GameObject.FindGameObjectWithTag("hook");
		float dist = Vector3.Distance(guide.transform.position,hook.transform.position);	
		// The request is consumed once whether or not the hook is within 0.3 units; a kinematic
		// guide means attached, so the click detaches it, otherwise it attaches.
		if(dist<0.3f)			
		{
			if(!guide.rigidbody.isKinematic)
			{
		 guide.GetComponent<Guide>().MakeConnection();	
			}
			else
			{
		guide.GetComponent<Guide>().DisconnectTrailer();
			}
		}
		hookClick = false;
		}
	}	
	public void OnCollisionEnter(Collision col)
	{
		string tag = col.gameObject.tag;
		switch(tag)
		{
			case "cone":
			case "baricade":
			case "crate":
			case "fence":
			case "pole":
			case "wall":
			case "block":
			case "pipe":
			Crashed();
			break;
			
			
		}
		
	}
	
	public  virtual void Crashed()
	{
		crashed = true;
		gameScript.Crashed();
	}	
	
	public virtual void LostObject()
	{
		lostObj = true;
		gameScript.CargoLost();
	}
	
	/// <summary>
	/// The game script calls this and Clear itself, so they only set the flag that stops motor
	/// torque.
	/// </summary>
	public virtual void OutOfTime()
	{
		outOfTime = true;	
	}
	
	public virtual void Clear()
	{
		clear = true;	
	}
}
