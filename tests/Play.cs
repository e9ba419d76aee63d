using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the game as a user does, through the host's commands.</summary>
static class Play
{
    /// <summary>Starts the scene afresh, with nothing stored.</summary>
    public static void Start(string scene)
    {
        PlayerPrefs.DeleteAll();
        Host.Start(scene);
    }

    public static void Do(params string[] commands)
    {
        foreach (string command in commands)
            Host.Run(command);
    }

    /// <summary>Runs frames until the condition holds, for at most that many seconds of frames.</summary>
    public static void Until(System.Func<bool> condition, float seconds)
    {
        for (float t = 0; t < seconds && !condition(); t += 0.02f)
            Do("wait 0.02");
    }

    public static string Scene => Scenes.Names[Application.loadedLevel];

    public static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

    public static Vector3 Position(string name) => GameObject.Find(name).transform.position;

    /// <summary>Stops every challenge, as GameManagement.DebugGameModes does, and clears what they spawned.</summary>
    public static GameManagement Calm()
    {
        GameManagement game = Find<GameManagement>("GameManagement");
        game.DebugGameModes();
        foreach (GameObject hazard in Engine.Objects.Where(o => o.name.EndsWith("(Clone)") && o.tag == "Untagged").ToList())
            Object.Destroy(hazard);
        Do("wait 0.02");
        return game;
    }

    /// <summary>Runs the challenge of that slot (0 stalkers, 1 snow, 2 bombs, 3 decay, 4 angry balls, 5 shrooms).</summary>
    public static void Challenge(GameManagement game, int slot)
    {
        game.currentChallenge = (int)game.challengeOrderArray[slot];
        game.UpdateChallenge();
    }
}
