using UnityEngine;

public class ExitWhenCalled : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void QuitGame()
	{
		// This call is ignored while running inside the editor.
		Application.Quit();
	}
}
