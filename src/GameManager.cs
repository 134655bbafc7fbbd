using UnityEngine;

/// <summary>
/// Holds the current level, counts the tasks done in it and marks it lost.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager Instance;
    public int CurrentLevel;
    public int tasksDone;
    public bool levelLost;

    void Awake()
    {
        Instance = this;
    }

    public void TaskComplete()
    {
        tasksDone++;
        print("Task complete: " + tasksDone);
    }

    public void GameLoose(int reason)
    {
        levelLost = true;
        print("Level lost: " + reason);
    }
}
