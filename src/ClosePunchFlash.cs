/*
 * A scene-wide single instance that emits bursts of colored particles from the ParticleSystem on
 * its own object when asked. It wipes every live particle on each frame in which MoveOnHit reports
 * a hit.
 */
using UnityEngine;

public class ClosePunchFlash : MonoBehaviour
{
    ParticleSystem ps;
    private static ClosePunchFlash instance;

    public static ClosePunchFlash Instance
    {
        get
        {
            if (instance == null)
            {
                // Instance prefers an existing component in the scene and creates a fresh
                // GameObject only when none is found.
                instance = FindObjectOfType(typeof(ClosePunchFlash)) as ClosePunchFlash;
                
                if (instance == null)
                {
                    instance = new GameObject("ClosePunchFlash").AddComponent<ClosePunchFlash>();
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
            // Destroy(this) removes only this component; the duplicate GameObject and its particle
            // system stay.
            Destroy(this);
            return;
        }
        
        
    }

    // Use this for initialization
    void Start()
    {
        ps = GetComponent<ParticleSystem>();
    }

    // Update is called once per frame
    void Update()
    {
        if (MoveOnHit.Instance.IsHit())
        {
            this.ps.Clear();
        }

    }
    public void Flash(Color c)
    {
        // Default burst of 30 particles.
        this.Flash(c, 30);
    }
    public void Flash(Color c, int amount)
    {
        // startColor affects particles emitted afterwards, so each burst takes the color passed to
        // its own call.
        this.ps.startColor = c;
        this.ps.Emit(amount);
    }
}
