/*
 * Lowers the cargo's centre of mass and treats any contact with an object not tagged trailer or
 * crate as lost cargo.
 */
using UnityEngine;

public class Cargo : MonoBehaviour {
	
	Car carScript;
	
	
	public void Awake()
	{
		gameObject.rigidbody.centerOfMass = new Vector3(0f,-0.35f,0f);
		carScript = GameObject.FindGameObjectWithTag("car").GetComponent<Car>();
		
	}
	public void OnCollisionEnter(Collision col)
	{
		string tag = col.gameObject.tag;
		switch(tag)
		{
			case "trailer":
			case "crate":
			break;
			
			default:
			carScript.LostObject();
			break;
		}
		
	}
	
}
