/*
 * Runs a puzzle-mode scene: it marks each level in the list as unlocked or locked from the
 * session's last completed level, builds the chosen level from pooled bricks under one runtime
 * parent, and shows the result. The player script calls back into it through the static current
 * instance, using AddBlock, OnCubeDestroy, OnDeathEnter, OnGameOver and GetBricksCount. Restarting
 * or returning reloads the whole scene. The static AutoStartLevel carries a level number across
 * that reload so Start can open it at once. A level is won when the player reaches the death zone
 * with no non-fire bricks still active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Elreno.Adrotator;

public class PuzzleMode : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so player scripts can reach this scene's instance; each scene load replaces it.
    /// </summary>
    public static PuzzleMode current;
    public Transform GameCamera;
    public GameObject LevelsPlaceholder;
    public GameObject Description;
    public Text Title;
    public GameObject HomeButton;
    public GameObject ReturnButton;
    public Text Progress;
    public Text BlocksLeft;

    /// <summary>
    /// Parent of all level bricks, created in Awake as an empty object; LoadLevel moves it to y =
    /// -15.
    /// </summary>
    Transform _levelsTransform;

    public GameObject[] Levels;

    public Transform Death;
    public GameObject Player;
    bool TapToRestart;
    bool _cancelTap;
    public GameObject FireworksPrefab;
    public GameObject LevelCompleted;
    /// <summary>
    /// Camera start position; _OnGameOver subtracts it so the fireworks spawn at the camera's
    /// displacement since the scene began.
    /// </summary>
    Vector3 _cameraOffset;
    public Text CoinsCounter;
    public GameObject Prize;
    public GameObject ScrollViewContent;
    public GameObject LevelPrefab;
    /// <summary>
    /// Lets only the first LoadLevel call in a scene build a level; a reloaded scene starts with it
    /// false again.
    /// </summary>
    bool levelLoaded;
    int CurrentLevel = -1;
    /// <summary>
    /// Static so it survives SceneManager.LoadScene. Retry writes CurrentLevel here, and Start in
    /// the reloaded scene uses it and then clears it; zero or less means show the level list.
    /// </summary>
    private static int AutoStartLevel = -1;
    /// <summary>
    /// Every brick placed since LoadLevel, including bricks later deactivated; GetBricksCount
    /// filters them by active state.
    /// </summary>
    private List<GameObject> bricks = new List<GameObject>();
    void Awake()
    {
        current = this;
        GameObject go = new GameObject();
        _levelsTransform = go.transform;
        // Awake runs before the player moves the camera, so this captures the starting position.
        _cameraOffset = GameCamera.position;


    }

    void Start()
    {
        Time.timeScale = 1;
        CoinsCounter.text = SessionManager.current.Coins.ToString();

        RefreshLevels();

        // Only positive values start a level, so the -1 set by OnHomePressed or OnReturnPressed
        // leaves the level list showing.
        if (AutoStartLevel > 0)
        {
            LoadLevel(AutoStartLevel);
            // Cleared after use so a later plain reload does not reopen the same level.
            AutoStartLevel = -1;
        }

    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape acts like whichever on-screen button is visible: Return inside a level, Home
            // on the level list.
            if (ReturnButton.activeInHierarchy)
            {
                OnReturnPressed();
            }
            else if (HomeButton.activeInHierarchy)
            {
                OnHomePressed();
            }

        }


        //Input Tap
        if (TapToRestart)
        {
            // Only one-finger input counts, and a touch that began over a UI element is cancelled
            // so its release does not also restart.
            if (Input.touchCount == 1)
            {
                Touch touch0 = Input.GetTouch(0);
                if (touch0.phase == TouchPhase.Began)
                {
                    _cancelTap = false;
                    if (EventSystem.current.IsPointerOverGameObject(touch0.fingerId))
                    {
                        _cancelTap = true;
                    }
                }
                if (touch0.phase == TouchPhase.Ended && !_cancelTap)
                {
                    Retry();
                }
            }
            return;
        }
    }


    public void LoadLevel(int _levelNumber)
    {
        // A second tap on a level button while a level is loading is ignored.
        if (levelLoaded) return;
        levelLoaded = true;

        bricks = new List<GameObject>();
        SoundManager.current.PlayButtonTapSound();
        // Out-of-range numbers are clamped into 1..PuzzleLevels.MaxLevels, so 0 becomes 1.
        _levelNumber = Mathf.Clamp(_levelNumber, 1, PuzzleLevels.MaxLevels);
        CurrentLevel = _levelNumber;
        Description.SetActive(false);
        LevelsPlaceholder.SetActive(false);
        Title.text = "Level " + _levelNumber;
        Progress.gameObject.SetActive(false);
        ReturnButton.SetActive(true);
        HomeButton.SetActive(false);


        // The selected character model is created as a child of Player and reset to Player's local
        // origin and unit scale.
        GameObject characterPrefab = SessionManager.current.GetCharacterPrefab(SessionManager.current.GetCurrentCharacter());
        GameObject character = Instantiate(characterPrefab);
        character.transform.parent = Player.transform;
        character.transform.localPosition = new Vector3(0, 0, 0);
        character.transform.localScale = new Vector3(1f, 1f, 1f);
        character.transform.localRotation = Quaternion.Euler(new Vector3(-90, 90, 0));
        Player.SetActive(true);

        _levelsTransform.position = new Vector3(0, -15, 0);
        // The death trigger sits 20 units below the bricks, at y = -35, and touching it ends the
        // level.
        Death.position = _levelsTransform.position + new Vector3(0, -20, 0);

        // Each Vector4 holds a brick's local x, y and z, with its pool type in w, which is floored
        // to an int.
        List<Vector4> level = PuzzleLevels.GetLevel(_levelNumber);
        for (int i = 0; i < level.Count; i++)
        {
            AddBlock(Mathf.FloorToInt(level[i].w), new Vector3(level[i].x, level[i].y, level[i].z), false);
        }

    }

    public void AddBlock(int _type, Vector3 _pos, bool _wasRock)
    {
        // The pooled brick is activated, recorded in bricks and placed at _pos relative to the
        // level parent.
        GameObject brick = PoolManager.current.GetBrick(_type);
        brick.SetActive(true);
        bricks.Add(brick);
        brick.transform.parent = _levelsTransform;
        brick.transform.localPosition = _pos;

        if (brick.tag == "Land" || brick.tag == "Fire" || brick.tag == "Rock")
        {
            // Reading .material gives the renderer its own material instance, so the tint changes
            // only this brick.
            Material topMat = brick.transform.Find("Top").GetComponent<MeshRenderer>().material;
            Material bottomMat = brick.transform.Find("Bottom").GetComponent<MeshRenderer>().material;

            bool brighter = true;
            // Cells where |x| and |z| have different parity get a lift of 0 to 0.09, and the
            // others get 0.10 to 0.19. For example, (2, 0, 3) is darker and (1, 0, 3) is brighter.
            // Non-integer coordinates match neither test, so they count as brighter.
            if (Mathf.Abs(_pos.x) % 2 == 0 && Mathf.Abs(_pos.z) % 2 == 1)
            {
                brighter = false;
            }
            if (Mathf.Abs(_pos.x) % 2 == 1 && Mathf.Abs(_pos.z) % 2 == 0)
            {
                brighter = false;
            }

            float colorValue = UnityEngine.Random.Range(0, 10) / 100f;
            if (brighter)
            {
                colorValue = UnityEngine.Random.Range(10, 20) / 100f;
            }
            Color newTopColor = topMat.color;
            Color newBottomColor = bottomMat.color;
            newTopColor.r += colorValue;
            newTopColor.g += colorValue;
            newTopColor.b += colorValue;

            newBottomColor.r += colorValue;
            newBottomColor.g += colorValue;
            newBottomColor.b += colorValue;
            topMat.color = newTopColor;
            bottomMat.color = newBottomColor;
        }
    }

    /// <summary>
    /// Entry i in Levels is level i+1 and is unlocked when LastLevelCompleted &gt;= i. With
    /// LastLevelCompleted = 3, levels 1–3 show a tick and level 4 is the next playable level,
    /// showing its coin prize.
    /// </summary>
    public void RefreshLevels()
    {
        for (int i = 0; i < Levels.Length; i++)
        {
            GameObject go = Levels[i];
            Transform unlocked = go.transform.Find("Unlocked");
            Transform locked = go.transform.Find("Locked");

            int level = i + 1;
            go.transform.Find("Level Number").GetComponent<Text>().text = "Level " + level;


            if (SessionManager.current.LastLevelCompleted >= i)
            {
                locked.gameObject.SetActive(false);
                unlocked.gameObject.SetActive(true);
                // level is declared inside the loop, so each listener captures its own number.
                unlocked.gameObject.GetComponent<Button>().onClick.AddListener(() => { LoadLevel(level); });
                if (SessionManager.current.LastLevelCompleted > i)
                {
                    unlocked.Find("Tick").gameObject.SetActive(true);
                    unlocked.Find("Coin Icon").gameObject.SetActive(false);
                    unlocked.Find("Coins").gameObject.SetActive(false);
                }
                else
                {
                    unlocked.Find("Tick").gameObject.SetActive(false);
                    unlocked.Find("Coin Icon").gameObject.SetActive(true);
                    unlocked.Find("Coins").gameObject.SetActive(true);
                }
            }
            else
            {
                locked.gameObject.SetActive(true);
                unlocked.gameObject.SetActive(false);
            }
        }


        RectTransform rectTransform = ScrollViewContent.GetComponent<RectTransform>();
        Vector2 pos = rectTransform.anchoredPosition;
        // Scrolls the list 80 units for each completed level past the first; for example, 3
        // completed gives y = 160.
        pos.y = (SessionManager.current.LastLevelCompleted - 1) * 80;
        rectTransform.anchoredPosition = pos;

        Progress.text = SessionManager.current.LastLevelCompleted + " - " + PuzzleLevels.MaxLevels;
    }

    public void OnCubeDestroy(int _cube, Vector3 _pos)
    {
        // Sound by brick type code: 1 is fire, 2 is rock, 5 is speed, and any other code, such as
        // 0, 3 or 4, plays the pop sound.
        if (_cube == 1)
        {
            SoundManager.current.PlayFireDeathSound();
        }
        else if (_cube == 2)
        {
            SoundManager.current.PlayRockCrashSound();
        }
        else if (_cube == 5)
        {
            SoundManager.current.PlaySpeedSound();
        }
        else
        {
            SoundManager.current.PlayBrickPopSound();
        }

        // A falsy result means the pool gave no effect for this type, so nothing is shown.
        GameObject effect = PoolManager.current.GetBrickDestroyEffect(_cube);
        if (effect)
        {
            effect.transform.position = _pos;
            effect.SetActive(true);
        }
    }

    public void Retry()
    {
        // Carries the level over the reload. After a win, CurrentLevel has already been
        // incremented, so tapping opens the next level.
        AutoStartLevel = CurrentLevel;
        SceneManager.LoadScene("Puzzle Mode");
    }


    public void OnHomePressed()
    {
        AutoStartLevel = -1;
        SoundManager.current.PlayButtonTapSound();
        SceneManager.LoadScene("Menu");
    }

    public void OnReturnPressed()
    {
        AutoStartLevel = -1;
        SoundManager.current.PlayButtonTapSound();
        SceneManager.LoadScene("Puzzle Mode");
    }

    public void OnGameOver(bool success)
    {
        // Counts every finished attempt, won or lost, before the delayed sequence starts.
        SessionManager.current.PuzzleGamePlays++;
        StartCoroutine(_OnGameOver(success));
    }

    IEnumerator _OnGameOver(bool success)
    {
        // When an ad rotator exists, waits half a second and asks it for an interstitial before
        // the result appears.
        if (MyAdRotator.current != null)
        {
            yield return new WaitForSeconds(0.5f);
            MyAdRotator.current.ShowInterstitials(false, true);
        }

        if (success)
        {
            LevelCompleted.SetActive(true);
            SoundManager.current.PlayKidsCheeringSound();
            // Coins and progress are awarded only the first time a level is beaten; replays hide
            // the prize instead.
            if (SessionManager.current.LastLevelCompleted < CurrentLevel)
            {
                SoundManager.current.PlayScoreSound(true);
                // Adds ten coins, one per frame, so the counter visibly ticks up.
                for (int i = 0; i < 10; i++)
                {
                    SessionManager.current.AddCoins(1);
                    CoinsCounter.text = SessionManager.current.Coins.ToString();
                    yield return null;
                }
                SoundManager.current.PlayScoreSound(false);
                SessionManager.current.LastLevelCompleted = CurrentLevel;
            }
            else
            {
                Prize.SetActive(false);
            }
            Instantiate(FireworksPrefab, GameCamera.position - _cameraOffset, Quaternion.identity);
            SoundManager.current.PlayFireworksSound();
            // From now on, Update turns the next clean tap into Retry.
            TapToRestart = true;
            // Makes Retry load the following level; LoadLevel clamps numbers past the last level.
            CurrentLevel++;

        }
        else
        {
            yield return new WaitForSeconds(0.5f);
            TapToRestart = true;
            // On failure, shows how many non-fire bricks were left.
            BlocksLeft.text = GetBricksCount().ToString();
            BlocksLeft.gameObject.SetActive(true);
            SoundManager.current.PlayLevelFailedSound();
        }

        yield return null;
    }

    /// <summary>
    /// Called when the player enters the death trigger: the level is won only if every non-fire
    /// brick has been cleared.
    /// </summary>
    public void OnDeathEnter(Vector3 _pos)
    {
        if (GetBricksCount() > 0)
        {
            OnGameOver(false);
        }
        else
        {
            OnGameOver(true);
        }
    }

    /// <summary>
    /// Counts active bricks other than Fire ones, because fire bricks do not have to be cleared.
    /// </summary>
    public int GetBricksCount()
    {
        int bricksCount = 0;
        if (bricks.Count > 0)
        {
            for (int i = 0; i < bricks.Count; i++)
            {
                if (bricks[i].activeInHierarchy && bricks[i].tag != "Fire")
                {
                    bricksCount++;
                }
            }
        }
        return bricksCount;
    }
}
