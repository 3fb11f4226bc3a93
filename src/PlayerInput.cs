using UnityEngine;

/// <summary>
/// Input that also has a button, which the controller reads to parry.
/// </summary>
public abstract class PlayerInput : BasePlayerInput
{
    public enum ButtonState
    {
        Null,
        Tapped
    }

    public ButtonState buttonState;
}
