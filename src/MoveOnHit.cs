using UnityEngine;

/// <summary>
/// Scene-wide singleton that the game's punch code tells of each hit, so that others can react in
/// the frame of the hit.
/// </summary>
public class MoveOnHit : MonoBehaviour
{
    private static MoveOnHit instance;
    bool hit;

    public static MoveOnHit Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(MoveOnHit)) as MoveOnHit;

                if (instance == null)
                {
                    instance = new GameObject("MoveOnHit").AddComponent<MoveOnHit>();
                }
            }
            return instance;
        }
    }

    void Awake()
    {
        if (instance == null)
            instance = this;
        else if (instance != this)
        {
            Destroy(this);
            return;
        }
    }

    public void Hit()
    {
        hit = true;
    }

    public bool IsHit()
    {
        return hit;
    }

    // A hit lasts until the end of the frame it was reported in.
    void LateUpdate()
    {
        hit = false;
    }
}
