/*
 * Tracks a sequence of challenges and decides when each one is met. Gameplay calls the On… event
 * methods, and each of them bumps a per-game counter and a running total. At game start and at the
 * menu, OnGameStart clears the per-game counters and then checks the current challenge. Completing
 * a challenge zeroes every counter, reports an achievement for the first five, advances
 * CurrentChallenge, saves to PlayerPrefs and refreshes the UI. The one live instance is kept
 * across scene loads, and it loads saved progress once, in Awake.
 */
using UnityEngine;

public class ChallengesManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake; any later instance destroys its own GameObject, so all
    /// callers share one set of counters.
    /// </summary>
    public static ChallengesManager current;

    /// <summary>
    /// Starts at 1. The value modulo 8 picks the task type, and (value - 1) / 8 + 1 gives the level
    /// that multiplies the target.
    /// </summary>
    public int CurrentChallenge = 1;
    public int ChallengesCompleted;
    /// <summary>
    /// AllChallengesCompleted compares ChallengesCompleted against this value with exact equality.
    /// </summary>
    public int MaxChallenges = 120;

    /// <summary>
    /// Each stat has a total, which is saved to PlayerPrefs, and a per-game counter, which
    /// OnGameStart zeroes and which is never saved.
    /// </summary>
    public int BlocksDestroyedInTotal;
    public int BlocksDestroyedInGame;
    public int SomersaultsInTotal;
    public int SomersaultsInGame;
    public int CoinsCollectedInTotal;
    public int CoinsCollectedInGame;
    public int RocksDestroyedInTotal;
    public int RocksDestroyedInGame;

    //Leaderboard achievements
    private string[] Achievements = new string[] { "ACHIEVEMENT_ID_1",
        "ACHIEVEMENT_ID_2", "ACHIEVEMENT_ID_3", "ACHIEVEMENT_ID_4",
        "ACHIEVEMENT_ID_5" };

    void Awake()
    {
        if (current == null)
        {
            current = this;
            // Keeps the counters alive when GameManager.LoadMenu reloads the Menu scene.
            DontDestroyOnLoad(this);
            LoadData();
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        OnGameStart();
    }

    public void OnGameStart()
    {
        // The per-game counters are zeroed before the completion check below, so that check sees
        // zero for every in-one-game target.
        BlocksDestroyedInGame = 0;
        SomersaultsInGame = 0;
        CoinsCollectedInGame = 0;
        RocksDestroyedInGame = 0;
        if (IsChallengeCompleted())
            OnChallengeComplete();

        UIManager.current.UpdateUITexts();
    }

    void OnApplicationQuit()
    {
        SaveData();
    }

    void OnApplicationPause(bool paused)
    {
        // Saves whenever the app is paused as well as on quit, so progress is written even if the
        // app is closed while suspended.
        if (paused)
            SaveData();
    }

    void LoadData()
    {
        // On a first run these defaults give challenge 1 with all totals at zero.
        CurrentChallenge = PlayerPrefs.GetInt("CurrentChallenge", 1);
        ChallengesCompleted = PlayerPrefs.GetInt("ChallengesCompleted", 0);

        BlocksDestroyedInTotal = PlayerPrefs.GetInt("BlocksDestroyedInTotal", 0);
        SomersaultsInTotal = PlayerPrefs.GetInt("SomersaultsInTotal", 0);
        CoinsCollectedInTotal = PlayerPrefs.GetInt("CoinsCollectedInTotal", 0);
        RocksDestroyedInTotal = PlayerPrefs.GetInt("RocksDestroyedInTotal", 0);
    }

    void SaveData()
    {
        PlayerPrefs.SetInt("CurrentChallenge", CurrentChallenge);
        PlayerPrefs.SetInt("ChallengesCompleted", ChallengesCompleted);

        PlayerPrefs.SetInt("BlocksDestroyedInTotal", BlocksDestroyedInTotal);
        PlayerPrefs.SetInt("SomersaultsInTotal", SomersaultsInTotal);
        PlayerPrefs.SetInt("CoinsCollectedInTotal", CoinsCollectedInTotal);
        PlayerPrefs.SetInt("RocksDestroyedInTotal", RocksDestroyedInTotal);
        PlayerPrefs.Save();
    }

    public string GetCurrentProgress()
    {
        // Worked example: challenge 10 gives factor 2 and level 2, so the target is 10 coins in
        // one game. Challenge 8 gives factor 0 and level 1, so the target is 25 rocks in total.
        int _factor = CurrentChallenge % 8;
        int _level = (CurrentChallenge - 1) / 8 + 1;

        switch (_factor)
        {
            case 1:
                // Clamping keeps the shown count at or below the target, so 30 blocks against a
                // goal of 25 reads "25 - 25".
                return Mathf.Clamp(BlocksDestroyedInTotal, 0, 25 * _level) + " - " + (25 * _level);
            case 2:
                return Mathf.Clamp(CoinsCollectedInGame, 0, 5 * _level)    + " - " + (5 * _level);
            case 3:
                return Mathf.Clamp(SomersaultsInTotal, 0, 25 * _level)     + " - " + (25 * _level);
            case 4:
                return Mathf.Clamp(RocksDestroyedInGame, 0, 5 * _level)    + " - " + (5 * _level);
            case 5:
                return Mathf.Clamp(BlocksDestroyedInGame, 0, 10 * _level)  + " - " + (10 * _level);
            case 6:
                return Mathf.Clamp(CoinsCollectedInTotal, 0, 25 * _level)  + " - " + (25 * _level);
            case 7:
                return Mathf.Clamp(SomersaultsInGame, 0, 10 * _level)      + " - " + (10 * _level);
            case 0:
                return Mathf.Clamp(RocksDestroyedInTotal, 0, 25 * _level)  + " - " + (25 * _level);
            // Reached only for a negative CurrentChallenge that isn't a multiple of 8, because C#
            // % keeps the sign of the dividend.
            default:
                return string.Empty;
        }
    }

    public string GetCurrentChallenge()
    {
        // The factor-to-task mapping and the multipliers must match GetCurrentProgress and
        // IsChallengeCompleted; otherwise the text, the progress and the completion check would
        // disagree.
        int _factor = CurrentChallenge % 8;
        int _level = (CurrentChallenge - 1) / 8 + 1;

        switch (_factor)
        {
            case 1:
                return "Destroy " + (25 * _level) + " blocks in total.";
            case 2:
                return "Collect " + (5 * _level) + " coins in one game.";
            case 3:
                return "Somersault " + (25 * _level) + " times in total.";
            case 4:
                return "Destroy " + (5 * _level) + " rocks in one game.";
            case 5:
                return "Destroy " + (10 * _level) + " blocks in one game.";
            case 6:
                return "Collect " + (25 * _level) + " coins in total.";
            case 7:
                return "Somersault " + (10 * _level) + " times in one game.";
            case 0:
                return "Destroy " + (25 * _level) + " rocks in total.";
            default:
                return string.Empty;
        }
    }

    public bool IsChallengeCompleted()
    {
        // Once every challenge is done this returns false, so OnGameStart never tries to complete
        // another one.
        if (AllChallengesCompleted())
            return false;

        int _factor = CurrentChallenge % 8;
        int _level = (CurrentChallenge - 1) / 8 + 1;

        switch (_factor)
        {
            case 1:
                if (BlocksDestroyedInTotal >= (25 * _level))
                    return true;
                break;
            case 2:
                if (CoinsCollectedInGame >= (5 * _level))
                    return true;
                break;
            case 3:
                if (SomersaultsInTotal >= (25 * _level))
                    return true;
                break;
            case 4:
                if (RocksDestroyedInGame >= (5 * _level))
                    return true;
                break;
            case 5:
                if (BlocksDestroyedInGame >= (10 * _level))
                    return true;
                break;
            case 6:
                if (CoinsCollectedInTotal >= (25 * _level))
                    return true;
                break;
            case 7:
                if (SomersaultsInGame >= (10 * _level))
                    return true;
                break;
            case 0:
                if (RocksDestroyedInTotal >= (25 * _level))
                    return true;
                break;
            default:
                return false;
        }
        return false;
    }

    public void OnChallengeComplete()
    {
        //in case called in game over after challenge update
        if (AllChallengesCompleted())
            return;

        // Totals are cleared as well, so the next challenge counts only from this point on.
        BlocksDestroyedInTotal = 0;
        BlocksDestroyedInGame = 0;
        SomersaultsInTotal = 0;
        SomersaultsInGame = 0;
        CoinsCollectedInTotal = 0;
        CoinsCollectedInGame = 0;
        RocksDestroyedInTotal = 0;
        RocksDestroyedInGame = 0;

        // Challenges 1 to 5 map to the five Achievements entries through index CurrentChallenge -
        // 1.
        if (CurrentChallenge >= 1 && CurrentChallenge <= 5)
            Leaderboards.current.OnAchievementCompleted(Achievements[CurrentChallenge - 1]);

        ChallengesCompleted++;

        // On the last one, 119 completed becomes 120, which equals MaxChallenges, so
        // CurrentChallenge stays where it is.
        if (!AllChallengesCompleted())
            CurrentChallenge++;

        // Saved right away, so the advance survives even if the app is killed before it pauses or
        // quits.
        SaveData();
        UIManager.current.UpdateUITexts();
    }

    public bool AllChallengesCompleted()
    {
        if (MaxChallenges == ChallengesCompleted)
            return true;
        else
            return false;
    }

    /*********
      Events
    *********/
    public void OnBlockDestroyed()
    {
        // Every event increments both the per-game counter and the total.
        BlocksDestroyedInGame++;
        BlocksDestroyedInTotal++;
    }

    public void OnSomersault()
    {
        SomersaultsInGame++;
        SomersaultsInTotal++;
    }

    public void OnCoinCollected()
    {
        CoinsCollectedInGame++;
        CoinsCollectedInTotal++;
    }

    public void OnRockDestroyed()
    {
        RocksDestroyedInGame++;
        RocksDestroyedInTotal++;
    }
}
