using UnityEngine;

/// <summary>
/// Pulls the trailer guide onto the hook over time, then parents it to the hook so it follows the
/// truck.
/// </summary>
public class Guide : MonoBehaviour {
	
	public float connectSpeed;
	Vector3 cPos;
	Vector3 hookPos;
	float timer = 0;
	bool connect = false;
	GameObject hookObj;
	game gameScript;
	// Use this for initialization
	
	public void Start () 
	{
		gameScript = GameObject.FindGameObjectWithTag("game").GetComponent<game>();
	}
	
	// Update is called once per frame
	public void Update () 
	{
		// The kinematic state doubles as the connection flag read by the game HUD.
		if(gameObject.rigidbody.isKinematic == true)
		{
			gameScript.connected = true;
		}
		else
			gameScript.connected = false;
	}
	
	public void FixedUpdate()
	{
		ConnectTrailer();
	}
	
	public void MakeConnection()
	{
		rigidbody.isKinematic = true;
		cPos = transform.position;
		hookObj = GameObject.FindGameObjectWithTag("hook");
		hookPos = hookObj.transform.position;
		connect = true;	
	}
	
public void DisconnectTrailer()
{
 gameObject.transform.parent = null;
 rigidbody.isKinematic = false;
 connect = false;
 timer = 0;
}

	
	public void ConnectTrailer()
	{
		if(connect)
		{
			if(timer < 1f)
			{
			// With connectSpeed 2 the lerp reaches the hook in about half a second; the hook
			// position is re-read each step, so it tracks a moving truck.
			timer += connectSpeed * Time.deltaTime;
			hookPos = hookObj.transform.position;			
			transform.position = Vector3.Lerp(cPos,hookPos,timer);
			}	
			else
			{
			transform.position = hookPos;
			connect = false;
			timer  = 0;
			// Parenting only happens after the lerp ends; a disconnect in the middle of a lerp
			// stops it.
			gameObject.transform.parent = hookObj.transform;
			}
			
		}
	
	}	

}
