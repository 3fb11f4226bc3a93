/*
 * Eases a renderer's material color toward toColor once MakeLight has run, after a startTimer
 * delay counted in unscaled time. After MakeDark, or before either is called, it eases toward
 * fromColor.
 */
using UnityEngine;

public class fadeFader : MonoBehaviour {
	public float speed = 1f;
	public Color fromColor;
	public Color toColor;
	bool fadeIn;
	public float startTimer;
	float _startTimer;
	Material m;
	// Use this for initialization
	void Start () {
		_startTimer = startTimer;
		m = GetComponent<Renderer>().material;
	}

	// Update is called once per frame
	void Update () {
		if(fadeIn)
		{
			if(_startTimer > 0f)
			{
				// The delay is copied only in Start and never refilled, so it applies to the first
				// MakeLight alone.
				_startTimer-=Time.unscaledDeltaTime;
				return;
			}

			// Each frame closes a fraction unscaledDeltaTime*speed of the remaining gap, an
			// ease-out that approaches but never exactly reaches the target.
			m.color = Color.Lerp(m.color, toColor, Time.unscaledDeltaTime * speed);
		}
		else
		{
			m.color = Color.Lerp(m.color, fromColor, Time.unscaledDeltaTime  * speed);
		}
	}

	void MakeDark() {
		fadeIn = false;
	}

	void MakeLight() {
		fadeIn = true;
	}
}
