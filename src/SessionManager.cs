/*
 * Keeps one object alive across scene loads that holds the player's stats, coins, ad counts and
 * character ownership. It loads them from PlayerPrefs on the first Awake and writes them back on
 * quit, on pause, on a new best score and on each character select or unlock. Unlocked characters
 * live in an in-memory list rebuilt at load from per-character "_unlocked" keys, and the first
 * entry of CharacterPrefabs serves as the default for unknown or locked names. Gifts are random
 * characters that are neither unlocked nor purchase-only, and the free box spends coins one per
 * frame through a coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SessionManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance in Awake; any later instance destroys itself, so this keeps
    /// pointing at the original.
    /// </summary>
    public static SessionManager current;

	/// <summary>
	/// Must hold at least one prefab, since index 0 is the default and is always counted as
	/// unlocked.
	/// </summary>
	public GameObject[]         CharacterPrefabs;
    public GameObject[]         LockedCharacterPrefabs;
    /// <summary>
    /// Names in this array are matched by IsPurchaseOnly and are never offered as gifts.
    /// </summary>
    public GameObject[]         PurchaseOnlyCharacters;

    public int                  Sessions;
    /// <summary>
    /// SessionLength is neither loaded nor saved, so it counts seconds since launch only, while
    /// TotalSessionLength carries over between launches.
    /// </summary>
    public float                SessionLength;
    public float                TotalSessionLength;
    public bool                 RestartGameClicked;

    public int                  BestScore;
    public float                AverageScore;
    public int                  GamePlays;
    public int                  MultiplayerGamePlays;
    public int                  TotalCrowns;
    public int                  PuzzleGamePlays;

    public int                  BannerAdViews;
    public int                  InterstitialAdViews;

    public int                  Coins;
    public int                  LifeTimeCoins;
    public float                TotalPurchases;

    bool                        IsInit;
    public string               CurrentCharacter = string.Empty;
    List<string>                unlockedCharacters = new List<string>();

    public int                  CharactersBought;
    public int                  CharactersUnlocked;
    public int                  FreeBoxCost = 200;
    public int                  LastLevelCompleted;


    ////////////////////////////////////////////////////////////////////////////
    void Awake()
    {
        // Only the first instance initialises; a second copy, for example one placed in a reloaded
        // scene, removes its own GameObject.
        if( current == null )
		{
			if( !IsInit )
			{
				Screen.sleepTimeout = SleepTimeout.NeverSleep;
                Application.targetFrameRate = 60;
				IsInit = true;
				current = this;
	            // Keeps the object across scene loads; LoadData runs only after current is set.
	            DontDestroyOnLoad(this);
                LoadData();
			}
        }
        else
        {
            Destroy(gameObject);
            return;
        }
	}

    ////////////////////////////////////////////////////////////////////////////
    // Update is called once per frame
    void Update()
	{
        // Time.deltaTime is scaled by Time.timeScale, so paused or slowed time adds less.
        float dt = Time.deltaTime;
        SessionLength += dt;
        TotalSessionLength += dt;
	}

    ////////////////////////////////////////////////////////////////////////////
    void OnApplicationQuit()
    {
        SaveData();
    }

    ////////////////////////////////////////////////////////////////////////////
    void OnApplicationPause(bool paused)
    {
        // Saving on pause matters on mobile, where a backgrounded app can be killed without
        // OnApplicationQuit running.
        if (paused)
        {
            // App is inactive
            SaveData();
        }
    }

    ////////////////////////////////////////////////////////////////////////////
    void LoadData()
    {
        BestScore = PlayerPrefs.GetInt("BestScore", 0);
        GamePlays = PlayerPrefs.GetInt("GamePlays", 0);
        AverageScore = PlayerPrefs.GetFloat("AverageScore", 0);
        TotalSessionLength = PlayerPrefs.GetFloat("TotalSessionLength", 0);
        // The stored value is the last saved count; adding 1 counts this launch, and SaveData
        // writes it back.
        Sessions = PlayerPrefs.GetInt("Sessions", 0) + 1;

        BannerAdViews = PlayerPrefs.GetInt("BannerAdViews", 0);
        InterstitialAdViews = PlayerPrefs.GetInt("InterstitialAdViews", 0);

        // New players start with 200 coins, matching FreeBoxCost's default.
        Coins = PlayerPrefs.GetInt("Coins", 200);
        LifeTimeCoins = PlayerPrefs.GetInt("LifeTimeCoins", 0);
        TotalPurchases = PlayerPrefs.GetFloat("TotalPurchases", 0);

        CurrentCharacter = PlayerPrefs.GetString("CurrentCharacter", string.Empty);
        TotalCrowns =  PlayerPrefs.GetInt("TotalCrowns", 0);

        LastLevelCompleted = PlayerPrefs.GetInt("LastLevelCompleted", 0);
        MultiplayerGamePlays = PlayerPrefs.GetInt("MultiplayerGamePlays", 0);
        PuzzleGamePlays = PlayerPrefs.GetInt("PuzzleGamePlays", 0);
        CharactersBought = PlayerPrefs.GetInt("CharactersBought", 0);
        CharactersUnlocked = PlayerPrefs.GetInt("CharactersUnlocked", 0);

        // The first prefab is added unconditionally; if its key is also "yes" it appears twice,
        // which membership checks ignore.
        unlockedCharacters.Add(CharacterPrefabs[0].name);
        for (int i = 0; i < CharacterPrefabs.Length; i++)
        {
            if(  PlayerPrefs.GetString(CharacterPrefabs[i].name + "_unlocked", "no") == "yes")
            {
                unlockedCharacters.Add(CharacterPrefabs[i].name);
            }
        }

        // An empty saved name, or one that is not unlocked, falls back to the first prefab.
        if( !IsCharacterUnLocked(CurrentCharacter))
		{
            CurrentCharacter = CharacterPrefabs[0].name;
		}
    }

    ////////////////////////////////////////////////////////////////////////////
    void SaveData()
    {
        PlayerPrefs.SetInt("BestScore", BestScore);
        PlayerPrefs.SetInt("GamePlays", GamePlays);
        PlayerPrefs.SetFloat("AverageScore", AverageScore);
        PlayerPrefs.SetFloat("TotalSessionLength", TotalSessionLength);
        PlayerPrefs.SetInt("Sessions", Sessions);
        PlayerPrefs.SetInt("BannerAdViews", BannerAdViews);
        PlayerPrefs.SetInt("InterstitialAdViews", InterstitialAdViews);

        PlayerPrefs.SetInt("Coins", Coins);
        PlayerPrefs.SetInt("LifeTimeCoins", LifeTimeCoins);
        PlayerPrefs.SetFloat("TotalPurchases", TotalPurchases);
        PlayerPrefs.SetString("CurrentCharacter", CurrentCharacter);
        PlayerPrefs.SetInt("TotalCrowns", TotalCrowns);
        PlayerPrefs.SetInt("LastLevelCompleted", LastLevelCompleted);
        PlayerPrefs.SetInt("MultiplayerGamePlays", MultiplayerGamePlays);
        PlayerPrefs.SetInt("PuzzleGamePlays", PuzzleGamePlays);
        PlayerPrefs.SetInt("CharactersUnlocked", CharactersUnlocked);
        PlayerPrefs.SetInt("CharactersBought", CharactersBought);
    }

    ////////////////////////////////////////////////////////////////////////////
    public void OnGameOver(int _score)
    {
        GamePlays += 1;
        // Running mean: with an average of 10 over 3 plays and a score of 18, GamePlays becomes 4
        // and the average becomes (10*3+18)/4 = 12.
        AverageScore = (AverageScore * (GamePlays - 1) + _score) / GamePlays;

        // Only a new best score saves at once; other stats wait for pause, quit or a character
        // change.
        if (BestScore < _score)
        {
            BestScore = _score;
            SaveData();
        }
    }

    ////////////////////////////////////////////////////////////////////////////
    public void AddCoins(int _coins)
    {
        // LifeTimeCoins only grows by what passes through here, so deductions made directly on
        // Coins do not lower it.
        Coins += _coins;
        LifeTimeCoins += _coins;
    }

    ////////////////////////////////////////////////////////////////////////////
    void OnAdView(bool isBanner)
    {
        if (isBanner)
            BannerAdViews += 1;
        else
            InterstitialAdViews += 1;
    }

    ////////////////////////////////////////////////////////////////////////////
    public bool IsCharacterUnLocked(string _name )
    {
        // Plain ordinal string comparison; a name not in the list, including null, gives false.
        for(int i = 0; i < unlockedCharacters.Count; i++ )
        {
            if (unlockedCharacters[i] == _name)
                return true;
        }
        return false;
    }

    ////////////////////////////////////////////////////////////////////////////
    public void OnCharacterSelect(string _name)
    {
        CurrentCharacter = _name;
        SaveData();
    }

    ////////////////////////////////////////////////////////////////////////////
    public void OnCharacterUnlock(string _name)
    {
        // Writes the same key that LoadData reads, so the unlock survives restarts even before
        // SaveData runs.
        PlayerPrefs.SetString(_name + "_unlocked", "yes");
        unlockedCharacters.Add(_name);
        SaveData();
    }

    public void OnCharacterPurchased(string _name)
    {
        // Each purchase adds a fixed 0.99 to TotalPurchases.
        TotalPurchases += 0.99f;
        CharactersBought++;
        OnCharacterUnlock(_name);
    }

	public void OnGiftWon(string _name)
	{
        CharactersUnlocked++;
        // The coroutine takes coins over the following frames, while the unlock below takes effect
        // at once.
        StartCoroutine(_OnGiftWon(_name));
        OnCharacterUnlock(_name);
    }

	IEnumerator _OnGiftWon(string _name)
	{
		// One coin per frame: a cost of 200 takes 200 frames, about 3.3 seconds at 60 fps, and
		// ShowCoins refreshes the display each step.
		for(int i = 0; i < FreeBoxCost; i++ )
		{
			Coins -= 1;
            UIManager.current.ShowCoins();
			yield return null;
		}

		OnCharacterUnlock(_name);
		yield return null;
	}

    ////////////////////////////////////////////////////////////////////////////
    // returns the current selected player for the manager
    public string GetCurrentCharacter()
    {
        // Checks against all prefabs, not the unlocked list; an unknown name is replaced by the
        // first prefab without saving.
        for (int i = 0; i < CharacterPrefabs.Length; i++)
        {
			if (CurrentCharacter == CharacterPrefabs[i].name)
                return CurrentCharacter;
        }
		CurrentCharacter = CharacterPrefabs[0].name;
		return CurrentCharacter;
    }

	public GameObject GetCharacterPrefab(string name)
	{
		for (int i = 0; i < CharacterPrefabs.Length; i++)
		{
			if (CharacterPrefabs[i].name == name)
				return CharacterPrefabs[i];
		}
		// An unknown name returns the first prefab rather than null.
		return CharacterPrefabs[0];
	}

    ////////////////////////////////////////////////////////////////////////////
    int StringToInt(string _input)
    {
        // TryParse sets the out value to 0 on failure, so null or text that cannot be parsed
        // returns 0.
        int _retVal = 0;
        int.TryParse(_input, out _retVal);
        return _retVal;
    }

    float StringToFloat(string _input)
    {
        float _retVal = 0;
        float.TryParse(_input, out _retVal);
        return _retVal;
    }

	public bool AllGiftsUnlocked()
	{
		// GetRandomGiftCharacter returns null when nothing is eligible, and Unity's bool
		// conversion treats null as false. Each call draws a new random pick, but only whether it
		// is null is used.
		if (!GetRandomGiftCharacter() || GetRandomGiftCharacter() == null)
			return true;
		return false;
	}

	public bool CanUnlockFreeGift()
	{
		if (!GetRandomGiftCharacter() || GetRandomGiftCharacter() == null)
			return false;
		// Needs both an eligible gift and enough coins.
		if (Coins >= FreeBoxCost)
			return true;
		return false;
	}

    public bool IsPurchaseOnly(string _name)
    {
        for (int i = 0; i < PurchaseOnlyCharacters.Length; i++)
        {
            if (PurchaseOnlyCharacters[i].name == _name)
                return true;
        }
        return false;
    }

    public GameObject GetRandomGiftCharacter()
    {
        // Builds a fresh list on each call from characters that are locked and not purchase-only.
        List<GameObject> gifts = new List<GameObject>();

        for (int i = 0; i < CharacterPrefabs.Length; i++)
        {
            if (!IsCharacterUnLocked(CharacterPrefabs[i].name) && !IsPurchaseOnly(CharacterPrefabs[i].name) )
                gifts.Add(CharacterPrefabs[i]);
        }
        if(gifts.Count > 0 )
            return gifts[Random.Range(0, gifts.Count)];
        return null;
    }
}
