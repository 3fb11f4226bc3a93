/*
 * Checks the main camera's follow behaviour and the scripts that track it by building small scenes
 * in code and stepping the host loop. MainCamera supplies tagged players, a started game manager
 * and a camera with fixed zoom thresholds and play area. Each test then runs frames and reads the
 * camera's position, orthographic size, split-screen state or gizmos.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CameraTests : SceneTest
{
    /// <summary>
    /// Players sit on y 0, so only their x spread drives the zoom; minZoom 40 and maxZoom 50 are
    /// the thresholds the split-screen test crosses.
    /// </summary>
    FollowPlayers MainCamera(float minSize, float maxSize, params float[] xs)
    {
        foreach (var x in xs)
        {
            Make("Player", x, 0, "Player");
        }
        Make("GameManager").AddComponent<GameManager>().gameStarted = true;
        var go = Make("Main camera");
        go.tag = "MainCamera";
        go.AddComponent<Camera>();
        var follow = go.AddComponent<FollowPlayers>();
        follow.minSize = minSize;
        follow.maxSize = maxSize;
        follow.minZoom = 40;
        follow.maxZoom = 50;
        follow.playArea = new Rect(-100, -50, 200, 100);
        follow.background = Make("Background").transform;
        return follow;
    }

    [Fact]
    public void MainCameraCentresOnThePlayersAndZoomsToTheirSpread()
    {
        var follow = MainCamera(5, 60, -20, 20);
        var camera = follow.GetComponent<Camera>();
        // Run(3) is 180 frames, enough to settle; players at -20 and 20 centre the camera on 0 and
        // give a size of 25 / 1.78 ≈ 14.06.
        Run(3);

        Assert.Equal(new Vector3(0, 0, -10), follow.transform.position);
        // The farther player, 20 + 5 away, over the aspect.
        Assert.Equal(25 / (16f / 9), camera.orthographicSize, 2);
        // The background's scale follows the size: 14.06 / 5 * 1.1 ≈ 3.09.
        Assert.Equal(camera.orthographicSize / 5 * 1.1f, follow.background.localScale.x, 3);
        Host.DrawGizmos();
        Assert.Contains(Gizmos.drawn, s => s.kind == "Sphere" && s.color.Equals(Color.white) && s.from == follow.inBetween);

        follow.Shake(Vector3.up, 1);
        Run(0.1f);
        Assert.NotEqual(0, follow.transform.position.y, 2);
        Run(3);
        Assert.Equal(0, follow.transform.position.y, 2);
    }

    [Fact]
    public void SplitScreenTurnsOnAtMaxZoomOnceStartedAndOffBelowMinZoom()
    {
        // Players at -120 and 120 give (120 + 5) / 1.78 ≈ 70, above maxZoom 50, yet split screen
        // stays off until gameStarted is set.
        var follow = MainCamera(5, 60, -120, 120);
        var players = GameObject.FindGameObjectsWithTag("Player");
        GameManager.Instance.gameStarted = false;
        Run(0.5f);
        Assert.False(follow.useSplitScreen);

        GameManager.Instance.gameStarted = true;
        Run(0.5f);
        Assert.True(follow.useSplitScreen);

        // (75 + 5) / aspect = 45, between the two thresholds.
        players[0].transform.position = new Vector3(-75, 0, 0);
        players[1].transform.position = new Vector3(75, 0, 0);
        Run(0.5f);
        Assert.True(follow.useSplitScreen);

        // (60 + 5) / 1.78 ≈ 36.6 falls below minZoom 40, so split screen turns off.
        players[0].transform.position = new Vector3(-60, 0, 0);
        players[1].transform.position = new Vector3(60, 0, 0);
        Run(0.5f);
        Assert.False(follow.useSplitScreen);
    }

    [Fact]
    public void ClampAreaShrinksAsTheCameraZoomsOut()
    {
        // Zoomed out to at least half of maxSize, the camera keeps within half the play area.
        var follow = MainCamera(50, 100, 100);
        Run(1);
        // The 200-wide play area halves to 100, spanning -50 to 50 round the centre, so the player
        // at 100 pulls the camera only to 50.
        Assert.Equal(100, follow.scaledArea.width, 3);
        Assert.Equal(50, follow.inBetween.x, 3);
    }

    [Fact]
    public void CameraFollowersTrackTheMainCamera()
    {
        var follow = MainCamera(5, 60);
        // FollowPlayers is off so that inBetween keeps the hand-set value for the followers to
        // read.
        follow.enabled = false;
        follow.inBetween = new Vector3(10, 4, 0);
        var strip = Make("Strip", 3, 3).AddComponent<followCameraX>();
        strip.fp = follow;
        var hills = Make("Hills", 1, -20).AddComponent<followMainCamera>();
        hills.amountX = 0.5f;
        hills.amountY = 1;
        var face = Make("Face", 0, 0).AddComponent<faceCamera>();
        face._c = Make("Target", 0, 5).transform;
        Run(0.05f);

        Assert.Equal(new Vector3(10, 0, 0), strip.transform.position);
        Assert.Equal(new Vector3(3, -19.2f, 0), hills.transform.localPosition);
        Assert.Equal(Vector3.up, face.transform.forward);
    }

    [Fact]
    public void EnableOnPlayKeepsCameraAndRendererOffWhileEditingThenEnablesThemOnce()
    {
        var camera = Make("Camera").AddComponent<Camera>();
        camera.gameObject.AddComponent<EnableOnPlay>().kind = EnableOnPlay.ScriptKind.Camera;
        var renderer = Make("Renderer").AddComponent<Renderer>();
        renderer.gameObject.AddComponent<EnableOnPlay>().kind = EnableOnPlay.ScriptKind.Renderer;
        // While not playing, both components stay off and EnableOnPlay stays attached; once
        // playing, each enables its target and removes itself.
        Application.isPlaying = false;
        Run(0.05f);
        Assert.False(camera.enabled);
        Assert.False(renderer.enabled);
        Assert.NotNull(camera.GetComponent<EnableOnPlay>());

        Application.isPlaying = true;
        Run(0.05f);
        Assert.True(camera.enabled);
        Assert.True(renderer.enabled);
        Assert.Null(camera.GetComponent<EnableOnPlay>());
        Assert.Null(renderer.GetComponent<EnableOnPlay>());
    }
}
