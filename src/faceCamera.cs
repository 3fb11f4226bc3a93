using UnityEngine;

/// <summary>
/// Turns this object's forward axis toward _c every frame. _c must be assigned.
/// </summary>
public class faceCamera : MonoBehaviour {
	public Transform _c;
	// Use this for initialization
	void Start () 
	{
	}
	void Update()
	{
		transform.LookAt(_c.position);
	}
	
}
