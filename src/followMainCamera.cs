/*
 * Offsets this object's local position from where it started by a scaled share of the main
 * camera's FollowPlayers.inBetween point.
 */
using UnityEngine;

public class followMainCamera : MonoBehaviour
{
    public float amountX;
    public float amountY;
    private Vector3 initialPosition;
    FollowPlayers fp;

    // Use this for initialization
    void Start()
    {
        initialPosition = transform.localPosition;
        fp = Camera.main.GetComponent<FollowPlayers>();

    }

    // Update is called once per frame
    void Update()
    {

        Vector3 moveBy = Vector3.zero;
        // x is weighted 0.4 and y 0.2. With inBetween.x 10 and amountX 1, the object shifts 4
        // units.
        moveBy.x =  fp.inBetween.x * amountX * 0.4f;
        moveBy.y = fp.inBetween.y * amountY * 0.2f;
        transform.localPosition = initialPosition + moveBy;
    }
}
