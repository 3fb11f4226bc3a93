/*
 * Each input read sets moveDir to the unit vector pointing from this object toward target.
 */
using UnityEngine;

public class MoveTowardsPlayerInput : BasePlayerInput
{
    public Transform target;
    // Use this for initialization
    void Start()
    {

    }

    protected override void _ReadInput()
    {
        moveDir = (target.position - transform.position).normalized;
    }
}
