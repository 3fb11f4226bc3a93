/*
 * Checks that ClusterManager groups living players into at most four clusters and that cluster
 * cameras follow them. ClusterCamera sets the follower's private mask through Host.SetField.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ClusterTests : SceneTest
{
    ClusterManager Arena(params float[] xs)
    {
        foreach (var x in xs)
        {
            Make("Player", x, 0, "Player");
        }
        Make("GameManager").AddComponent<GameManager>();
        return Make("Clusters").AddComponent<ClusterManager>();
    }

    [Fact]
    public void GroupsTheLivingPlayersEachFrame()
    {
        // A chain listed far end first: 75 is only in range of 50, and 50 only of 25.
        var clusters = Arena(0, 75, 50, 25, 500);
        Run(0.05f);

        // Players 0, 25, 50 and 75 chain into cluster 0 in spite of the listed order, the lone
        // player at 500 forms cluster 1, and cluster 4 is null as only four slots exist.
        Assert.Equal(4, clusters.getCluster(0).getSize());
        Assert.Equal(1, clusters.getCluster(1).getSize());
        Assert.False(clusters.getCluster(2).isActive());
        Assert.Null(clusters.getCluster(4));
        Assert.Equal(Rect.MinMaxRect(495, -5, 505, 5), clusters.getCluster(1).getBounds());
        Assert.Equal(new[] { Vector3.right, Vector3.zero, Vector3.zero, Vector3.zero }, clusters.getDirections(1));
        Host.DrawGizmos();
        Assert.Equal(new[] { Color.blue, Color.red, Color.grey, Color.grey },
            Gizmos.drawn.Where(s => s.kind == "WireSphere").Select(s => s.color));

        // The last player made is the one at 500; losing it empties cluster 1.
        Host.Scene.Last(g => g.tag == "Player").SetActive(false);
        Run(0.05f);
        Assert.Equal(4, clusters.getCluster(0).getSize());
        Assert.False(clusters.getCluster(1).isActive());
    }

    [Fact]
    public void AFifthGroupJoinsClusterZeroAndNoLivingPlayerKeepsTheClusters()
    {
        // Five players 100 apart make five groups, and the fifth joins cluster 0, giving sizes 2,
        // 1, 1, 1; with every player inactive the clusters keep that last grouping.
        var clusters = Arena(0, 100, 200, 300, 400);
        Run(0.05f);
        Assert.Equal(new[] { 2, 1, 1, 1 }, Enumerable.Range(0, 4).Select(i => clusters.getCluster(i).getSize()));

        foreach (var player in GameObject.FindGameObjectsWithTag("Player"))
        {
            player.SetActive(false);
        }
        Run(0.05f);
        Assert.Equal(2, clusters.getCluster(0).getSize());
    }

    Camera ClusterCamera(int id)
    {
        var go = Make("Cluster camera " + id);
        var camera = go.AddComponent<Camera>();
        var follow = go.AddComponent<FollowCluster>();
        follow.clusterId = id;
        Host.SetField(follow, "mask", Make("Mask").transform);
        return camera;
    }

    [Fact]
    public void ClusterCameraFollowsItsClusterWhileOthersLive()
    {
        Arena(0, 10, 200);
        var camera = ClusterCamera(0);
        var idle = ClusterCamera(2);
        // Cluster 0 holds the players at 0 and 10, whose bounds run from -5 to 15, so the camera
        // centres on x 5; cluster 2 is empty and its camera stays off.
        Run(1);

        Assert.True(camera.enabled);
        Assert.False(idle.enabled);
        Assert.Equal(new Vector3(5, 0, -100), camera.transform.position);
        // Bounds 20x10 at aspect 16:9: (10 + 15 * 1.78) / 2.
        Assert.Equal(18.33, camera.orthographicSize, 2);
        Assert.Equal(camera.orthographicSize / 4, Host.Scene.First(g => g.name == "Mask").transform.localScale.x, 4);

        // With the player at 200 gone no other cluster lives, and the camera turns off.
        Host.Scene.Last(g => g.tag == "Player").SetActive(false);
        Run(0.05f);
        Assert.False(camera.enabled);
    }

    [Fact]
    public void InsetAppearsOverAZoomedOutMainCameraAndSlowsTimeOncePerAppearance()
    {
        Arena(0, 10, 100);
        var main = Make("Main camera");
        var mainCamera = main.AddComponent<Camera>();
        main.AddComponent<FollowPlayers>().enabled = false;
        mainCamera.orthographicSize = 50;
        var inset = ClusterCamera(1);
        inset.gameObject.AddComponent<FollowPlayerOnScreen>();
        Run(1);
        Assert.True(inset.enabled);
        // One player: 0.33 wide, held inside the right edge.
        Assert.Equal(0.33, inset.rect.width, 2);
        // At width 0.33, an x of 1 - 0.165 = 0.835 keeps the inset inside the right edge of the
        // screen.
        Assert.Equal(1 - 0.33 / 2, inset.rect.x, 3);

        mainCamera.orthographicSize = 40;
        Run(0.5f);
        Assert.False(inset.enabled);

        mainCamera.orthographicSize = 50;
        int slowFrames = 0;
        for (int i = 0; i < 60; i++)
        {
            Host.Frame(1f / 60);
            slowFrames += Time.timeScale == 0.01f ? 1 : 0;
        }
        // At 60 frames a second, time runs at 0.01 for six or seven frames after the inset
        // reappears.
        Assert.InRange(slowFrames, 6, 7);
        Assert.True(inset.enabled);
    }
}
