/*
 * Shows this camera as a square inset over the main camera, but only while the main camera's
 * orthographic size is above 45; otherwise the inset shrinks away. Each Update eases the inset
 * size on unscaled time, hides the camera when it gets small, and places the viewport around this
 * object's position as seen by the main camera.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sizes and places this camera's viewport as an inset over the main camera, which it finds through
/// FollowPlayers at Start.
/// </summary>
public class FollowPlayerOnScreen : MonoBehaviour
{
    Camera _c;
    Camera _thisCamera;

    float size = 0.5f;
    PlayerCluster p;
    bool shouldPause;

    // Start is called before the first frame update
    void Start()
    {
        _c = FindObjectOfType<FollowPlayers>().GetComponent<Camera>();
        _thisCamera = GetComponent<Camera>();
    }

    public void SetCluster(PlayerCluster pc)
    {
        p = pc;
    }

    // Update is called once per frame
    void Update()
    {
        if (_c.orthographicSize > 45)
        {
            if (p != null)
            {
                // The target is a third of the assigned cluster's size, floored at zero;
                // Mathf.Lerp clamps its factor, so a frame longer than 1/15 s jumps straight to
                // the target.
                size = Mathf.Lerp(size, Mathf.Max(p.getSize() * 0.33f, 0), Time.unscaledDeltaTime * 15f);
            }
            else
            {
                size = Mathf.Lerp(size, 0.5f, Time.unscaledDeltaTime * 15f);
            }
        }
        else
        {
            size = Mathf.Lerp(size, 0.01f, Time.unscaledDeltaTime * 15f);
        }

        // The camera hides below 0.05, but the slow-motion only fires once size is back to 0.1, so
        // sizes in between show the inset without triggering it.
        if (size < 0.05f)
        {
            _thisCamera.enabled = false;
            shouldPause = true;
        }
        else
        {
            _thisCamera.enabled = true;

            if (shouldPause && size >= 0.1f)
            {
                StartCoroutine(PauseFor(0.1f));
                shouldPause = false;
            }

        }

        Vector3 topLeft = _c.WorldToViewportPoint(transform.position);
        topLeft -= Vector3.one * size / 2;
        topLeft.y = Mathf.Clamp(topLeft.y, 0.02f, 1 - size);
        topLeft.x = Mathf.Clamp(topLeft.x, -0.3f, 1 - size / 2);

        _thisCamera.rect = new Rect(topLeft, Vector2.one * size);


    }

    IEnumerator PauseFor(float seconds)
    {
        // Time scale drops to 0.01 for 0.1 real seconds, and because Update uses unscaledDeltaTime
        // the inset keeps growing meanwhile.
        Time.timeScale = 0.01f;
        yield return new WaitForSecondsRealtime(seconds);
        Time.timeScale = 1;
    }
}
