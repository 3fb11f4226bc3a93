using UnityEngine;


/// <summary>
/// Runs in the editor too, keeping the Camera or Renderer disabled while editing.
/// </summary>
[ExecuteInEditMode]
public class EnableOnPlay : MonoBehaviour {

	[SerializeField]
	public ScriptKind kind;

	public enum ScriptKind {
		Camera,
		Renderer
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (kind == ScriptKind.Camera) {
			GetComponent<Camera>().enabled = Application.isPlaying;
		}
		
		if (kind == ScriptKind.Renderer) {
			GetComponent<Renderer>().enabled = Application.isPlaying;
		}
		
		// In play mode it enables the component once and then removes itself.
		if (Application.isPlaying){
			Destroy(this);
		}
	}
}
