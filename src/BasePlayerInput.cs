using UnityEngine;

/// <summary>
/// Reads a player's input once a frame into moveDir, which the player's controller moves by.
/// </summary>
public abstract class BasePlayerInput : MonoBehaviour
{
    public Vector3 moveDir;

    // Update is called once per frame
    void Update()
    {
        _ReadInput();
    }

    protected abstract void _ReadInput();
}
