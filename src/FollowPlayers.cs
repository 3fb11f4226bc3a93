/*
 * Moves and zooms an orthographic camera to frame every Player-tagged object found at Start. Each
 * FixedUpdate eases position toward inBetween and orthographicSize toward desiredZoom, faster once
 * GameManager reports the game started. It also adds a decaying shake, toggles useSplitScreen, and
 * scales the background and watcher with zoom. It then calls UpdateAverage, so the next step moves
 * toward freshly computed targets.
 */
using UnityEngine;

public class FollowPlayers : MonoBehaviour
{
    Camera _c;

    public Transform[] targets;
    public Vector3 aimTarget;

    public Vector3 inBetween;

    public float minSize;
    public float maxSize;

    public float cutoffDistance;

    public float minDistance;
    public float maxDistance;
    public float desiredZoom;

    public float maxZoom = 100f;
    public float minZoom = 40f;

    public float cameraZ = -10f;

    public Rect playArea;

    // This is what auto-zoom will restrict the camera to
    public Rect scaledArea;

    public Transform background;
    public Transform watcher;

    public bool useSplitScreen = false;

    // Start is called before the first frame update
    void Start()
    {
        _c = GetComponent<Camera>();

        // Players are gathered only once, so objects tagged later are not followed.
        GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
        targets = new Transform[players.Length];
        for (int i = 0; i < players.Length; i++)
        {
            targets[i] = players[i].transform;
        }


    }

    // Update is called once per frame
    void Update()
    {
    }

    /// Shake Vector attribute
    Vector3 shakeOffset;
    float shakeMag;

    /// <summary>
    /// A new call replaces the direction but only raises the magnitude, which FixedUpdate then
    /// decays.
    /// </summary>
    public void Shake(Vector3 amount, float mag)
    {
        shakeOffset = amount;
        shakeMag = Mathf.Max(shakeMag, mag);
    }

    private void FixedUpdate()
    {
        shakeMag = Mathf.Lerp(shakeMag, 0, Time.deltaTime * 3);

        if (GameManager.Instance.gameStarted)
        {
            transform.position = Vector3.Lerp(transform.position, inBetween + Vector3.forward * cameraZ, Time.fixedDeltaTime * 10);
            // The sine of the decaying magnitude makes the offset swing: at magnitude 0.25 the
            // full offset times 0.25 is added, and at 0.5 nothing is.
            transform.position += shakeOffset * shakeMag * Mathf.Sin(shakeMag * 2f * Mathf.PI);

            _c.orthographicSize = Mathf.Lerp(_c.orthographicSize, desiredZoom, Time.fixedDeltaTime * 10);

        }
        else
        {
            transform.position = Vector3.Lerp(transform.position, inBetween + Vector3.forward * cameraZ, Time.fixedDeltaTime * 3);

            _c.orthographicSize = Mathf.Lerp(_c.orthographicSize, desiredZoom, Time.fixedDeltaTime * 2);
        }

        // Split screen turns on at maxZoom and off below minZoom, keeping its state in between.
        // Because desiredZoom is capped at maxSize, it can only reach maxZoom if maxSize is at
        // least that large.
        if (desiredZoom >= maxZoom && GameManager.Instance.gameStarted)
        {
            useSplitScreen = true;
        }

        if (desiredZoom < minZoom)
        {
            useSplitScreen = false;
        }

        if (watcher != null)
            watcher.localScale = Vector3.one * _c.orthographicSize / minSize * 32.1f;

        background.localScale = Vector3.one * _c.orthographicSize / minSize * 1.1f;

        UpdateAverage();
    }

    // Updates the desired place for the camera to watch, average it
    void UpdateAverage()
    {
        // With no players only aimTarget is reset, and inBetween and desiredZoom keep their
        // previous values.
        if (targets.Length == 0)
        {
            aimTarget = Vector3.zero;
            aimTarget.z = -10;
            return;
        }

        Vector3 average = Vector3.zero;
        maxDistance = 0;
        minDistance = float.PositiveInfinity;

        foreach (Transform player in targets)
        {
            float aspect = _c.aspect;
            // Distance is measured from the previous inBetween, shifted 5 in x and weighted by
            // aspect. With aspect 2, inBetween at the origin and a player at (15,4), x is -5 and y
            // is -8, for a length of about 9.43.
            maxDistance = Mathf.Max(((new Vector2((inBetween.x - player.position.x + 5) / aspect, (inBetween.y - player.position.y) * aspect))).magnitude, maxDistance);
            minDistance = Mathf.Min(((new Vector2((inBetween.x - player.position.x + 5) / aspect, (inBetween.y - player.position.y) * aspect))).magnitude, minDistance);

            average += player.position;
        }

        average /= targets.Length;
        aimTarget = average;

        // Restrict scaled area to where its allowed to go
        scaledArea = playArea;
        // Shrinks the area by the zoom's share of maxSize, so a wider shot is held closer in.
        scaledArea.height = playArea.height * (1 - desiredZoom / maxSize);
        scaledArea.width = playArea.width * (1 - desiredZoom / maxSize);
        // The area is recentred on the origin, so playArea's own position is ignored. With width
        // 100, desiredZoom 30 and maxSize 60, the centre is clamped to x between -25 and 25.
        scaledArea.x = -scaledArea.width / 2;
        scaledArea.y = -scaledArea.height / 2;

        average.x = Mathf.Clamp(average.x, scaledArea.x, scaledArea.x + scaledArea.width);
        average.y = Mathf.Clamp(average.y, scaledArea.y, scaledArea.y + scaledArea.height);

        inBetween = average;

        desiredZoom = Mathf.Max(Mathf.Min(maxDistance, maxSize), minSize); // This max just ensures it stays as close as it can and allows for the correct split
        aimTarget.z = cameraZ;
    }

    void CalculateAppropriateShot()
    {
        Rect r = _c.rect;
            r.xMax = Mathf.Min(r.xMax, 40);
            r.xMin = Mathf.Max(r.xMin, -40);


        _c.rect = r;
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.white;
        Gizmos.DrawSphere(inBetween, 1f);

        Gizmos.color = Color.red;
        Gizmos.DrawSphere(aimTarget + Vector3.forward * 10, 1f);
    }



}
