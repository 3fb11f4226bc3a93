/*
 * Animates an object from a point circling initialPosition into the local position it had when
 * enabled, then lets it bob in place. Each enable captures endPosition and shows the object at
 * radius 5 around initialPosition. Update first waits beginOffset seconds with sprites dark, then
 * lerps over time seconds while the circle shrinks and the colour brightens, then settles. A
 * button press, or onlyOnce after ten seconds, skips straight to settling. Timing uses unscaled
 * delta time, so it still runs when the time scale is zero.
 */
using UnityEngine;

public class moveToPlace : MonoBehaviour
{
    public Vector3 initialPosition;
    Vector3 endPosition;

    public AnimationCurve transitionX, transitionY, transitionZ;
    public float time;

    public float offset;
    public float speed;
    public float endSpeed;

    public float beginOffset;
    float _t;
    float _beginOffset;

    public bool resetTimer;

    tk2dSprite _spriteRenderer;
    public bool fadeSprites = true;

    tk2dTextMesh _textMesh;
    Color c;

    public bool disabled;
    public bool canBedisabled;
    public bool onlyOnce;

    public bool done;
    public bool isPaused;

    void OnEnable()
    {
        _spriteRenderer = GetComponentInChildren<tk2dSprite> ();
        _textMesh = GetComponentInChildren<tk2dTextMesh> ();
        // endPosition is whatever local position the object holds on enable, so it must already be
        // placed at its destination.
        endPosition = transform.localPosition;
        _t = 0;
        _beginOffset = beginOffset;

        if (_textMesh != null)
        {
            _textMesh.color = Vector4.zero;
        }

        transform.localPosition = initialPosition + Vector3.right * Mathf.Sin (_t * speed + offset) * 5f + Vector3.up * Mathf.Cos (_t * speed + offset) * 5f;
    }

    void Update()
    {
        // Any button press from any controller skips the intro by marking it done.
        if (Rewired.ReInput.controllers.GetAnyButtonDown ()) {
            done = true;
        }
        
        // While disabled, the timer is flagged to restart from the beginning when re-enabled.
        if (disabled && canBedisabled)
        {
            resetTimer = true;
            return;
        }

        if (resetTimer)
        {
            done = false;
            resetTimer = false;
            _beginOffset = beginOffset;
            _t = 0;
        }

        // Forcing _t to at least time and clearing the wait jumps straight to the settle branch
        // below.
        if (done || (onlyOnce && Time.timeSinceLevelLoad > 10f))
        {
            _t = Mathf.Max (time, _t);
            _beginOffset = 0;
        } 

        // Waiting phase: the object sits on the radius-5 circle at a fixed angle, since _t is
        // still 0.
        if (_beginOffset > 0) 
        {
            transform.localPosition = initialPosition + Vector3.right * Mathf.Sin (_t * speed + offset) * 5f + Vector3.up * Mathf.Cos (_t * speed + offset) * 5f;
            if(fadeSprites && _spriteRenderer != null){
                _spriteRenderer.color = Color.black;
            }
            if(_textMesh != null){
                SetColors(Color.clear, false, 0);
            }
                _beginOffset -= Time.unscaledDeltaTime;
        } 
        else 
        {
            // With time 2 and _t 1, s is 0.5, so the object sits halfway between the two points.
            float s = Mathf.Min (_t / time, 1f);
            transform.localPosition = Vector3.Lerp (initialPosition, endPosition, s);
            if (_t >= time) 
            {
                done = true;
                Vector3 offsetVector = Vector3.right * Mathf.Sin (_t * speed + offset) * (1 - s) * 5f + Vector3.up * Mathf.Cos (_t * speed + offset) * (1 - s) * 5f;
                // Because s is 1 here, offsetVector is zero; the object eases from endPosition
                // into a vertical bob of amplitude 0.3, fully reached after endSpeed seconds.
                transform.localPosition = Vector3.Lerp (endPosition + offsetVector, endPosition + Vector3.up * Mathf.Sin (_t + offset) * .3f, Mathf.Clamp01((_t - time) / endSpeed));
               
                if(fadeSprites && _spriteRenderer != null){
                    _spriteRenderer.color = Color.Lerp(_spriteRenderer.color, Color.HSVToRGB (0, 0, 1, true), Time.unscaledDeltaTime);
                }
                if(_textMesh != null){
                    SetColors(Color.HSVToRGB (0, 0, 1, true), true, Time.unscaledDeltaTime);
                }
            } 
            else 
            {
                _t = Mathf.Min (_t, time);
                // The circle's radius shrinks as 5*(1-s), so at s 0.5 the object orbits 2.5 units
                // around the lerped point; hue cycles with _t while saturation and value rise with
                // s.
                transform.localPosition = transform.localPosition + Vector3.right * Mathf.Sin (_t * speed + offset) * (1 - s) * 5f + Vector3.up * Mathf.Cos (_t * speed + offset) * (1 - s) * 5f;
                if(fadeSprites && _spriteRenderer != null){
                    _spriteRenderer.color = Color.HSVToRGB (Mathf.PingPong (_t, 1.0f), s, s, true);
                }
                if(_textMesh != null){
                    SetColors(Color.HSVToRGB (Mathf.PingPong (_t, 1.0f), s, s, true), false, 0);
                }
            }

            // isPaused only freezes the clock once the move has finished.
            if (!(_t >= time && isPaused)) {
                _t += Time.unscaledDeltaTime;
            }
        }
    }

    /// <summary>
    /// Applies the colour to every child text mesh, and to every child sprite when fadeSprites is
    /// set; when lerp is true, each colour moves a fraction step toward toColor.
    /// </summary>
    private void SetColors(Color toColor, bool lerp, float step){
        var textMeshes =  GetComponentsInChildren<tk2dTextMesh>();
        foreach(var textMesh in textMeshes){
            if(lerp){
                textMesh.color = Color.Lerp(textMesh.color, toColor, step);
            } else{
                textMesh.color = toColor;
            }
        }

        if(!fadeSprites){
            return;
        }

        var sprites =  GetComponentsInChildren<tk2dSprite>();
        foreach(var sprite in sprites){
            if(lerp){
                sprite.color = Color.Lerp(sprite.color, toColor, step);
            } else{
                sprite.color = toColor;
            }
        }
    }

    /// <summary>
    /// Eases back toward the circle position and hides the sprites and text; setting disabled makes
    /// Update restart the timer while canBedisabled is set.
    /// </summary>
    void MakeDark()
    {
        transform.localPosition = Vector3.Lerp (transform.localPosition, initialPosition + Vector3.right * Mathf.Sin (_t * speed + offset) * 5f + Vector3.up * Mathf.Cos (_t * speed + offset) * 5f, Time.unscaledDeltaTime);
        if(fadeSprites && _spriteRenderer != null){
            _spriteRenderer.color = Color.clear;
        }
        if(_textMesh != null){
            SetColors(Color.clear, true, 1);
        }
        disabled = true;
    }

    /// <summary>
    /// Clearing disabled lets the next Update consume resetTimer and replay the animation from the
    /// start.
    /// </summary>
    void MakeLight()
    {
        disabled = false;
    }
}
