/*
 * Each frame regroups the living players into four PlayerCluster slots. A player joins a group
 * when within clusterDistance of any member, and chains of such links count. Groups are rebuilt
 * from an empty state every frame that has a living player. Other scripts read them through
 * getCluster and getDirections, and the editor draws each slot as a colored box.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using Rewired;

public class ClusterManager : MonoBehaviour
{

    /// <summary>
    /// Fixed at four slots, and the gizmo colors are chosen by index to match.
    /// </summary>
    PlayerCluster[] clusters = new PlayerCluster[4];
    public float clusterDistance = 30;
    float clusterTimer = 0;
    // Use this for initialization
    void Awake()
    {
        for (int i = 0; i < clusters.Length; i++)
        {
            clusters[i] = new PlayerCluster();
        }
    }

    public PlayerCluster getCluster(int id)
    {
        if (id < 0 || id >= clusters.Length)
        {
            // Out-of-range ids return null instead of throwing.
            return null;
        }
        return clusters[id];
    }

    /// <summary>
    /// Returns, for each other active slot, the unit vector pointing from that cluster's center
    /// toward cluster id. For example, id 0 centered at (10,0) and slot 1 at (0,0) give result[1] =
    /// (1,0,0). The entry for id itself and for empty slots is zero.
    /// </summary>
    public Vector3[] getDirections(int id)
    {
        var result = new Vector3[clusters.Length];
        for (int i = 0; i < clusters.Length; i++)
        {
            if (i != id && clusters[i] != null && clusters[i].isActive())
            {
                result[i] = Vector3.Normalize(clusters[id].getBounds().center - clusters[i].getBounds().center);
            }
            else
            {
                result[i] = Vector3.zero;
            }
        }
        return result;
    }
    // Update is called once per frame
    void Update()
    {
        UpdateClusters();
    }
    void OnDrawGizmos()
    {
        for (int i = 0; i < clusters.Length; i++)
        {
            var cluster = clusters[i];

            if (cluster != null)
            {
                var bounds = cluster.getBounds();
                var p = new Vector3(bounds.xMin, bounds.yMax);
                var p2 = new Vector3(bounds.xMax, bounds.yMax);
                var p3 = new Vector3(bounds.xMax, bounds.yMin);
                var p4 = new Vector3(bounds.xMin, bounds.yMin);

                switch (i)
                {
                    case 0:
                        Gizmos.color = Color.blue;
                        break;
                    case 1:
                        Gizmos.color = Color.red;
                        break;
                    case 2:
                        Gizmos.color = Color.green;
                        break;
                    case 3:
                        Gizmos.color = Color.cyan;
                        break;
                    default:
                        Gizmos.color = Color.white;
                        break;
                }
                // Empty slots are drawn grey; their bounds are a zero Rect, so they appear at the
                // origin.
                if (!cluster.isActive())
                {
                    Gizmos.color = Color.grey;
                }

                Gizmos.DrawWireSphere(bounds.center, 3);
                Gizmos.DrawLine(p, p2);
                Gizmos.DrawLine(p2, p3);
                Gizmos.DrawLine(p4, p3);
                Gizmos.DrawLine(p4, p);
            }

        }
    }

    void UpdateClusters()
    {
        // With nobody alive, the clusters are not cleared and keep the previous frame's members.
        if (GameManager.Instance.numLivingPlayers < 1)
        {
            return;
        }
        //reset;
        foreach (var cluster in clusters)
        {
            cluster.Clear();

        }
        // A copy of the player list, so the removals below leave GameManager's list untouched.
        var players = new List<GameObject>(GameManager.Instance.players);
        ReconcileFor(players);
    }

    /// <summary>
    /// Builds one cluster per call from the first remaining player. It then recurses on whoever is
    /// left, and each call removes at least that first player.
    /// </summary>
    void ReconcileFor(List<GameObject> players)
    {
        if (players.Count < 1)
        {
            return;
        }
        var currentPlayer = players[0].transform;
        var cluster = nearestInactiveCluster(currentPlayer);
        cluster.Add(currentPlayer);
        players.Remove(players[0]);

        // Matches are collected and removed after the loop because a List cannot be changed while
        // foreach walks it.
        var absorbed = new List<GameObject>();

        foreach (var player in players)
        {
            if (cluster.encloses(player.transform, clusterDistance))
            {
                cluster.Add(player.transform);
                absorbed.Add(player);
            }
        }
        foreach (var player in absorbed)
        {
            players.Remove(player);
        }
        // Further passes pick up players who are only in range of members added by an earlier pass,
        // e.g. a chain A-B-C where C is too far from A, until a pass adds no one.
        do
        {
            absorbed.Clear();
            foreach (var player in players)
            {
                if (cluster.encloses(player.transform, clusterDistance))
                {
                    cluster.Add(player.transform);
                    absorbed.Add(player);
                }
            }
            foreach (var player in absorbed)
            {
                players.Remove(player);
            }
        } while (absorbed.Count > 0);

        if (players.Count > 0)
        {
            ReconcileFor(players); //recursion
        }
    }

    /// <summary>
    /// Clear zeroes every centroid, so all empty slots tie and the strict comparison keeps the
    /// lowest index. Groups therefore fill slots 0, 1, 2, 3 in player-list order. If no slot is
    /// empty, nearestId stays 0 and the group is merged into slot 0.
    /// </summary>
    PlayerCluster nearestInactiveCluster(Transform t)
    {
        int nearestId = 0;
        float nearestDist = Mathf.Infinity;
        for (int i = 0; i < clusters.Length; i++)
        {
            var cluster = clusters[i];
            if (!cluster.isActive())
            {
                var d = cluster.centroidDistance(t.position);
                if (d < nearestDist)
                {
                    nearestDist = d;
                    nearestId = i;
                }
            }
        }
        return clusters[nearestId];
    }
}
