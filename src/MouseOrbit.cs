using UnityEngine;

/// <summary>
/// Keeps the camera on the car from behind; a drag on the camera panel orbits it around the car.
/// Controller sets SetRotation when the player drives and switchVision for the other view.
/// </summary>
public class MouseOrbit : MonoBehaviour
{
	public Transform target;
	public float nearDistance = 8f;
	public float farDistance = 16f;
	public float angle = 20f;
	// Degrees turned for each pixel dragged.
	public float dragSpeed = 0.5f;
	[HideInInspector]
	public int SetRotation = 0;
	[HideInInspector]
	public int switchVision = 0;
	float orbit = 0;
	bool farView = false;

	// Sent by the camera panel while the player drags over it.
	public void OnDrag(Vector2 delta)
	{
		orbit += delta.x * dragSpeed;
	}

	public void Update()
	{
		// Each request is taken once and cleared, as Car takes hookClick.
		if(SetRotation == 1)
		{
			// Driving swings the camera back behind the car.
			orbit = 0;
			SetRotation = 0;
		}
		if(switchVision == 1)
		{
			farView = !farView;
			switchVision = 0;
		}
		float distance = farView ? farDistance : nearDistance;
		transform.rotation = target.rotation * Quaternion.Euler(angle,orbit,0);
		transform.position = target.position + transform.rotation * new Vector3(0,0,-distance);
	}
}
