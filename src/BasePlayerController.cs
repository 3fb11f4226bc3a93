using UnityEngine;

/// <summary>
/// Moves its player by the input on the same GameObject, and parries for parryTime seconds when
/// the input taps its button.
/// </summary>
public class BasePlayerController : MonoBehaviour
{
    public enum PlayerState
    {
        Idle,
        Parrying
    }

    public PlayerState state;
    public float speed;
    public float parryTime;
    BasePlayerInput input;
    float _parryTime;

    // Use this for initialization
    void Start()
    {
        input = GetComponent<BasePlayerInput>();
    }

    // Update is called once per frame
    void Update()
    {
        transform.position += input.moveDir * speed * Time.deltaTime;

        if (state == PlayerState.Parrying)
        {
            _parryTime -= Time.deltaTime;
            if (_parryTime <= 0)
            {
                state = PlayerState.Idle;
            }
        }
        else
        {
            PlayerInput buttonInput = input as PlayerInput;
            if (buttonInput != null && buttonInput.buttonState == PlayerInput.ButtonState.Tapped)
            {
                state = PlayerState.Parrying;
                _parryTime = parryTime;
            }
        }
    }
}
