/*
 * Reports a crash through the car's Crashed when the trailer hits an object with one of the listed
 * obstacle tags.
 */
using UnityEngine;

public class Trailer : MonoBehaviour 
{

	Car carScript;
	public void Awake()
	{
		carScript = GameObject.FindGameObjectWithTag("car").GetComponent<Car>();
	}
	public void OnCollisionEnter(Collision col)
	{
		string tag = col.gameObject.tag;
		switch(tag)
		{
			case "cone":
			case "baricade":
			case "fence":
			case "pole":
			case "garadge":
			case "block":
			case "pipe":
			carScript.Crashed();
			break;
			
			
		}
	
	}
	
}
