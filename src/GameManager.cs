using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scene-wide singleton that keeps the living players and whether the game has started.
/// </summary>
public class GameManager : MonoBehaviour
{
    private static GameManager instance;

    public static GameManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(GameManager)) as GameManager;

                if (instance == null)
                {
                    instance = new GameObject("GameManager").AddComponent<GameManager>();
                }
            }
            return instance;
        }
    }

    public List<GameObject> players = new List<GameObject>();
    public int numLivingPlayers;
    // Set by the title menu's Play item.
    public bool gameStarted;

    void Awake()
    {
        if (instance == null)
            instance = this;
        else if (instance != this)
        {
            Destroy(this);
            return;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // A player who dies is deactivated, so the living ones are the active ones tagged Player.
        players = new List<GameObject>(GameObject.FindGameObjectsWithTag("Player"));
        numLivingPlayers = players.Count;
    }
}
