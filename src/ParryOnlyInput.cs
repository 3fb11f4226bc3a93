/*
 * Automated input that seeks nearby colliders and taps the button when one comes close. _ReadInput
 * re-evaluates only once every thinkFrequency seconds, gathering every collider within 50 units
 * and finding the nearest one other than itself. While pc reports Parrying it heads for the
 * second-nearest instead. Otherwise it stops and taps when the nearest is within closeThreshold,
 * or walks toward it. pc is fetched in Start and must exist before the first read.
 */
using UnityEngine;

public class ParryOnlyInput : PlayerInput
{
    public float closeThreshold;
    public float thinkFrequency = .1f;
    BasePlayerController pc;
    float _thinkFrequency = 0;
    void Start()
    {
        pc = GetComponent<BasePlayerController>();
    }

    protected override void _ReadInput()
    {
        
        // Between evaluations moveDir and buttonState keep their last values; with thinkFrequency
        // 0.1 at 60 frames a second, roughly one frame in six or seven re-evaluates.
        if (_thinkFrequency > 0)
        {
            _thinkFrequency -= Time.deltaTime;
            return;
        }
        _thinkFrequency = thinkFrequency;
        Collider2D[] targets = Physics2D.OverlapCircleAll(transform.position, 50f);
        // More than one hit is required because this object's own collider can be among the
        // results; on the else branch moveDir is left unchanged.
        if (targets.Length > 1)
        {
            Vector3 closest = closestTarget(targets);
            if (pc.state == BasePlayerController.PlayerState.Parrying)
            {
                Vector3 nextClosest = closestTarget(targets, closest);
                moveDir = (nextClosest - transform.position).normalized;
                buttonState = ButtonState.Null;
            }
            else
            {
                if (Vector3.Distance(closest, transform.position) < closeThreshold)
                {
                    moveDir = Vector3.zero;
                    buttonState = ButtonState.Tapped;
                }
                else
                {
                    moveDir = (closest - transform.position).normalized;
                    buttonState = ButtonState.Null;
                }
            }
            
        } else
        {
            buttonState = ButtonState.Null;
        }
    }
    /// <summary>
    /// Returns Vector3.zero when no collider other than this object's own is found.
    /// </summary>
    private Vector3 closestTarget(Collider2D[] targets)
    {
        Vector3 closest = Vector3.zero;
        float shortestDistance = float.PositiveInfinity;
        float thisDist;
        foreach (Collider2D col in targets)
        {
            if (col.transform != transform)
            {
                thisDist = Vector3.Distance(col.transform.position, transform.position);
                if (shortestDistance > thisDist){
                    shortestDistance = thisDist;
                    closest = col.transform.position;
                }
            }
        }
        return closest;
    }

    /// <summary>
    /// A collider is skipped when its position equals exclude exactly, so colliders stacked on the
    /// nearest point are skipped together.
    /// </summary>
    private Vector3 closestTarget(Collider2D[] targets, Vector3 exclude)
    {
        Vector3 closest = Vector3.zero;
        float shortestDistance = float.PositiveInfinity;
        float thisDist;
        foreach (Collider2D col in targets)
        {
            if (col.transform != transform && col.transform.position != exclude)
            {
                thisDist = Vector3.Distance(col.transform.position, transform.position);
                if (shortestDistance > thisDist)
                {
                    shortestDistance = thisDist;
                    closest = col.transform.position;
                }
            }
        }
        return closest;
    }

    private void OnDrawGizmos()
    {
        Gizmos.DrawLine(transform.position, transform.position + new Vector3(moveDir.x, moveDir.y, 0 ) * 4);
    }
}
