// Stand-in for 2D Toolkit (tk2d), a sprite and text library for Unity that no registry serves.
// Text keeps tk2d's inline colour tags (^cRGBA) as written; nothing is drawn.
using System;

public class tk2dTextMesh : UnityEngine.MonoBehaviour
{
    public string text = "";
    public UnityEngine.Color color = UnityEngine.Color.white;
}

public class tk2dSprite : UnityEngine.MonoBehaviour
{
    public UnityEngine.Color color = UnityEngine.Color.white;
}

public class tk2dSpriteAnimationClip
{
    public string name;
}

public class tk2dSpriteAnimation
{
    public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];
}

public class tk2dSpriteAnimator : UnityEngine.MonoBehaviour
{
    public tk2dSpriteAnimation Library = new tk2dSpriteAnimation();
    public tk2dSpriteAnimationClip CurrentClip;

    public tk2dSprite Sprite { get { return GetComponent<tk2dSprite>(); } }

    // A name that the library lacks leaves the current clip playing.
    public void Play(string name)
    {
        CurrentClip = Array.Find(Library.clips, c => c.name == name) ?? CurrentClip;
    }
}
