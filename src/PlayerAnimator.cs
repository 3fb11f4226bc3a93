/*
 * Plays prefixed tk2d animations on the avatar child, flips and rotates it to face a direction,
 * and tints its sprite. The colour last given to SetColor is kept so resetColor and flash can
 * return to it.
 */
using UnityEngine;

public class PlayerAnimator : MonoBehaviour
{

    public Transform avatar;

    protected tk2dSpriteAnimator sa;
    public string animationPrefix;

    Color originalColor;

    void Start()
    {
        sa = avatar.GetComponent<tk2dSpriteAnimator>();
    }

    /// <summary>
    /// sa is fetched again here because SetColor may run before Start has assigned it.
    /// </summary>
    public void SetColor(Color c)
    {
        if (sa == null)
        {
            sa = avatar.GetComponent<tk2dSpriteAnimator>();
        }
        sa.Sprite.color = c;
        originalColor = c;
    }

    public void Face(Vector3 direction)
    {
        // A negative x flips the scale, and multiplying by that sign keeps the sprite upright; for
        // (-3,4) the scale is -1 and right becomes (0.6,-0.8).
        avatar.localScale = new Vector3(Mathf.Sign(direction.x), 1, 1);
        avatar.right = direction.normalized * avatar.localScale.x;
    }

    protected bool IsPlaying(string animationName)
    {
        return sa.CurrentClip.name == animationPrefix + animationName;
    }

    public void QuickPlay(string animationName) {
        Play(animationName); 
    }

    protected void Play(string animationName)
    {
        sa.Play(animationPrefix + animationName);
    }
    protected void resetColor(){
        sa.Sprite.color = originalColor;
    }
    protected void flash(){
        // Time.time*30 mod 4 is below 2 for 2/30 s, then above it for 2/30 s, so the sprite
        // toggles visibility about every 0.067 seconds.
        sa.Sprite.color = (((Time.time * 30.0f) % 4.0f) < 2.0f) ? Color.clear : originalColor;
    }

}
