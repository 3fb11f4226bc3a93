using UnityEngine;

public class followCameraX : MonoBehaviour {

	public FollowPlayers fp;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Tracks only the x of the midpoint, with y and z pinned at 0.
		this.transform.position = new Vector3(fp.inBetween.x, 0, 0);
	}
}
