/*
 * Animates the _Modulus float on the renderer's shared material. It rises from minFade toward
 * maxFade until shouldFadeOut is set, then decays toward zero. fadedIn reports when the rise has
 * finished and clears near the end of the fall.
 */
using UnityEngine;

public class fadeTitle : MonoBehaviour {

    Material mat;
	public float fade = 1f;
    public float maxFade;
    public float minFade;
	public bool fadeIn = true;
    public bool shouldFadeOut;
    public bool fadedIn;
	// Use this for initialization
	void Start () {
		// sharedMaterial means every renderer using this material sees the same _Modulus.
		mat = this.GetComponent<Renderer>().sharedMaterial;
        mat.SetFloat("_Modulus", minFade);
        fade = minFade;
        fadeIn = true;
    }

	// Update is called once per frame
	void Update () {
       
        if (!shouldFadeOut)
        {
            fade = Mathf.Lerp(fade, maxFade, Time.unscaledDeltaTime*2.0f);
            // The ease never lands exactly, so it snaps to maxFade once within 0.1 and marks
            // fadedIn.
            if(Mathf.Abs(fade-maxFade) < 0.1f)
            {
                fade = maxFade;
                fadedIn = true;
            }
            mat.SetFloat("_Modulus", fade);
        }

        if (shouldFadeOut)
        {
            // Fades toward zero, not minFade; fadedIn clears once fade passes within 0.1 of
            // minFade.
            fade = Mathf.Lerp(fade, 0.0f, Time.unscaledDeltaTime);
            mat.SetFloat("_Modulus", fade);
            if(Mathf.Abs(fade-minFade) < 0.1f)
            {
                fadedIn = false;
            }
        }
        
	}
}
