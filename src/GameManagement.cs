/// <summary>
/// Runs a timed survival round: each frame it checks whether a player has fallen below a set
/// height, and while the round lasts it adds to the survival clock and counts down to the next
/// challenge. Start shuffles the challenge order and calls UpdateChallenge, which turns off every
/// hazard spawner and turns on only the one picked by the current challenge number. When the timer
/// runs out the challenge number advances, and after the last one the level rises and the order is
/// reshuffled. A separate counter cycles a target player number between 1 and the player count.
/// </summary>
[System.Serializable]
public class GameManagement : UnityEngine.MonoBehaviour
{
    public int currentLevel = 1;
    public int currentChallenge = 1;
    public int numberChallenges = 6;
    public float timeBetweenChallengesLvl1 = 30f;
    /// <summary>
    /// Seconds left before the next challenge starts; it is set from the level-1 interval and
    /// counts down in DoProductionGameActions.
    /// </summary>
    public float timerForNextChallenge;
    public float survivalTime;
    public static System.String PLAYER_PREF_HIGHSCORE;
    public static System.String PLAYER_PREF_TUTSHOWN;
    public UnityEngine.GameObject player1Object;
    public UnityEngine.GameObject player2Object;
    public UnityEngine.GUIText guiSurvivalTime;
    public UnityEngine.GUIText guiLevelNumber;
    public UnityEngine.GUIText guiChallengeDesc;
    /// <summary>
    /// Holds a shuffled list of the challenge numbers 1 to numberChallenges. Slot k decides which
    /// spawner a challenge number turns on in UpdateChallenge.
    /// </summary>
    public UnityScript.Lang.Array challengeOrderArray = new UnityScript.Lang.Array();
    public System.Boolean isGameRunning = true;
    public in_game_menu_system inGameMenuSystem;
    public System.Int32 numberOfPlayers = 2;
    public System.Int32 playerCalamityTarget = 1;

    public GameManagement()
    {
        // The field initializers run before this constructor body, so the timer starts at the
        // 30-second default unless the field is changed.
        timerForNextChallenge = timeBetweenChallengesLvl1;
    }

    public virtual void Start()
    {
        // A time scale of 0 would keep deltaTime at 0, which would freeze both the survival clock
        // and the challenge timer.
        UnityEngine.Time.timeScale = 1f;
        isGameRunning = true;
        survivalTime = 0;
        challengeOrderArray = new UnityScript.Lang.Array();
        // The length must be set before SetupChallengeOrderArray, because that method fills only
        // as many slots as length reports.
        challengeOrderArray.length = numberChallenges;
        ResetPlayerCalamityTargetIncrease();
        SetupChallengeOrderArray();
        UpdateChallenge();
    }

    public virtual void Update()
    {
        // The end check runs first, so on the frame a player falls neither the clock nor the
        // challenge timer moves.
        CheckIfEndGame();
        if (isGameRunning)
        {
            DoProductionGameActions();
            survivalTime = survivalTime + UnityEngine.Time.deltaTime;
        }
        // The label is still refreshed after the round ends, so it keeps showing the final time.
        guiSurvivalTime.guiText.text = FormatSeconds(survivalTime);
    }

    public static System.String FormatSeconds(System.Single elapsed)
    {
        // Example: 75.456 s gives 7545 hundredths, then 1 minute, 7545 % 6000 / 100 = 15 seconds
        // and 45 hundredths, which prints as "01:15.45". The cast truncates, so fractions below a
        // hundredth are dropped.
        System.Int32 hundredths = (System.Int32) (elapsed * 100f);
        System.Int32 minutes = hundredths / 6000;
        System.Int32 secs = hundredths % 6000 / 100;
        System.Int32 hunds = hundredths % 100;
        return string.Format("{0:00}:{1:00}.{2:00}", minutes, secs, hunds);
    }

    public virtual void DebugGameModes()
    {
        UnityEngine.GameObject.Find("SnowManager").SendMessage("DeactivateLaunchers");
        ((SnowManager) UnityEngine.GameObject.Find("SnowManager").GetComponent(typeof (SnowManager))).enabled = false;
        ((DecaySpawn) UnityEngine.GameObject.Find("DecaySpawn").GetComponent(typeof (DecaySpawn))).enabled = false;
        ((BombSpawn) UnityEngine.GameObject.Find("BombSpawn").GetComponent(typeof (BombSpawn))).enabled = false;
        ((StalkerSpawn) UnityEngine.GameObject.Find("StalkerSpawn").GetComponent(typeof (StalkerSpawn))).enabled = false;
        ((AngryBallSpawn) UnityEngine.GameObject.Find("AngryBallSpawn").GetComponent(typeof (AngryBallSpawn))).enabled = false;
        ((PinballSpawn) UnityEngine.GameObject.Find("PinballSpawn").GetComponent(typeof (PinballSpawn))).enabled = false;
    }

    public virtual void SetupChallengeOrderArray()
    {
        // Fills the slots with 1, 2, … length and then shuffles them, so each challenge number
        // appears exactly once.
        for (var i = 0; i < challengeOrderArray.length; i++)
            challengeOrderArray[i] = i + 1;
        RandomizeArray(challengeOrderArray);
    }

    public virtual void DoProductionGameActions()
    {
        // The check comes before the decrement. The switch therefore happens on the first frame
        // that sees the timer at or below zero, and the reset value is reduced by that same
        // frame's deltaTime.
        if (!(timerForNextChallenge > 0))
        {
            currentChallenge++;
            // After the last challenge the round goes back to challenge 1 at a higher level, with
            // a freshly shuffled order.
            if (currentChallenge > numberChallenges)
            {
                currentChallenge = 1;
                currentLevel++;
                SetupChallengeOrderArray();
            }
            timerForNextChallenge = timeBetweenChallengesLvl1;
            UpdateChallenge();
        }
        timerForNextChallenge = timerForNextChallenge - UnityEngine.Time.deltaTime;
    }

    public virtual void UpdateChallenge()
    {
        // Every spawner is switched off first, so at most one is active once this method returns.
        UnityEngine.GameObject.Find("SnowManager").SendMessage("DeactivateLaunchers");
        ((SnowManager) UnityEngine.GameObject.Find("SnowManager").GetComponent(typeof (SnowManager))).enabled = false;
        ((DecaySpawn) UnityEngine.GameObject.Find("DecaySpawn").GetComponent(typeof (DecaySpawn))).enabled = false;
        ((BombSpawn) UnityEngine.GameObject.Find("BombSpawn").GetComponent(typeof (BombSpawn))).enabled = false;
        ((StalkerSpawn) UnityEngine.GameObject.Find("StalkerSpawn").GetComponent(typeof (StalkerSpawn))).enabled = false;
        ((AngryBallSpawn) UnityEngine.GameObject.Find("AngryBallSpawn").GetComponent(typeof (AngryBallSpawn))).enabled = false;
        ((PinballSpawn) UnityEngine.GameObject.Find("PinballSpawn").GetComponent(typeof (PinballSpawn))).enabled = false;
        System.String description = System.String.Empty;
        // The slot position picks the spawner and the value stored there picks when it runs. For
        // example, with the order [3,1,…], challenge 1 matches slot 1 and turns on SnowManager. If
        // no slot holds the current number, no spawner is turned on and the description stays
        // empty.
        if (currentChallenge == ((System.Int32) challengeOrderArray[0]))
        {
            ((StalkerSpawn) UnityEngine.GameObject.Find("StalkerSpawn").GetComponent(typeof (StalkerSpawn))).enabled = true;
            description = StalkerSpawn.GetLevelDescription(currentLevel);
        }
        else if (currentChallenge == ((System.Int32) challengeOrderArray[1]))
        {
            ((SnowManager) UnityEngine.GameObject.Find("SnowManager").GetComponent(typeof (SnowManager))).enabled = true;
            description = SnowManager.GetLevelDescription(currentLevel);
        }
        else if (currentChallenge == ((System.Int32) challengeOrderArray[2]))
        {
            ((BombSpawn) UnityEngine.GameObject.Find("BombSpawn").GetComponent(typeof (BombSpawn))).enabled = true;
            description = BombSpawn.GetLevelDescription(currentLevel);
        }
        else if (currentChallenge == ((System.Int32) challengeOrderArray[3]))
        {
            ((DecaySpawn) UnityEngine.GameObject.Find("DecaySpawn").GetComponent(typeof (DecaySpawn))).enabled = true;
            description = DecaySpawn.GetLevelDescription(currentLevel);
        }
        else if (currentChallenge == ((System.Int32) challengeOrderArray[4]))
        {
            ((AngryBallSpawn) UnityEngine.GameObject.Find("AngryBallSpawn").GetComponent(typeof (AngryBallSpawn))).enabled = true;
            description = AngryBallSpawn.GetLevelDescription(currentLevel);
        }
        else if (currentChallenge == ((System.Int32) challengeOrderArray[5]))
        {
            ((PinballSpawn) UnityEngine.GameObject.Find("PinballSpawn").GetComponent(typeof (PinballSpawn))).enabled = true;
            description = PinballSpawn.GetLevelDescription(currentLevel);
        }
        guiLevelNumber.guiText.text = "Level " + currentLevel;
        guiChallengeDesc.guiText.text = description;
    }

    public virtual void CheckIfEndGame()
    {
        if (!isGameRunning)
            return;
        // A player whose y position drops below -10 counts as having fallen.
        int fallHeight = -10;
        if (numberOfPlayers == 1)
        {
            if (!(player1Object.transform.position.y >= fallHeight))
            {
                isGameRunning = false;
                // With one player the menu receives -1. With two players it receives 2 when player
                // 1 falls and 1 when player 2 falls. Player 1 is tested first.
                inGameMenuSystem.SendMessage("ShowEndGame", -1);
            }
        }
        else if (!(player1Object.transform.position.y >= fallHeight))
        {
            isGameRunning = false;
            inGameMenuSystem.SendMessage("ShowEndGame", 2);
        }
        else if (!(player2Object == null) && !(player2Object.transform.position.y >= fallHeight))
        {
            isGameRunning = false;
            inGameMenuSystem.SendMessage("ShowEndGame", 1);
        }
    }

    public virtual void ResetPlayerCalamityTargetIncrease()
    {
        // The integer overload of Range excludes its upper bound, so with 2 players this picks 1
        // or 2.
        playerCalamityTarget = UnityEngine.Random.Range(1, numberOfPlayers + 1);
    }

    public virtual System.Int32 PlayerCalamityTargetIncrease()
    {
        // Moves to the next player and wraps past the player count. With 2 players, 2 becomes 1
        // and 1 becomes 2.
        playerCalamityTarget++;
        if (playerCalamityTarget > numberOfPlayers)
            playerCalamityTarget = 1;
        return playerCalamityTarget;
    }

    /// <summary>
    /// Shuffles in place by swapping each slot with a random slot up to and including itself.
    /// Range(0, i + 1) excludes i + 1 for integers.
    /// </summary>
    public static void RandomizeArray(UnityScript.Lang.Array arr)
    {
        // An empty array skips the loop and stays unchanged.
        for (var i = 0; i < arr.length; i++)
        {
            var j = UnityEngine.Random.Range(0, i + 1);
            var temp = arr[i];
            arr[i] = arr[j];
            arr[j] = temp;
        }
    }

    public virtual void Main()
    {
    }

    static GameManagement()
    {
        // Sets the two preference key strings once, before the class is first used.
        PLAYER_PREF_HIGHSCORE = "highscore";
        PLAYER_PREF_TUTSHOWN = "tutshown";
    }
}
