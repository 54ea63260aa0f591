/*
 * Builds and runs single-player levels. LoadFirstLevel and OnDeathEnter choose a range of level
 * numbers from CurrentDepth, take block layouts from LevelFactory, and place pooled bricks under
 * one holder object. At greater depths several chunks are chained. OnDeathEnter advances the depth
 * only when no active non-fire brick remains; otherwise it triggers game over. It also chooses the
 * sounds and pooled effects for destroyed cubes and coins, and it handles loading the menu and
 * other scenes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public static GameManager current = null;

    /// <summary>
    /// An empty holder created in Awake. All placed bricks and coins are parented to it, and each
    /// LoadLevel moves it to 15 units below the given position.
    /// </summary>
    private Transform _levelsTransform;

    /// <summary>
    /// 0 is the tutorial and 1 or more is normal play. The depth sets the level-number range and
    /// the number of chained chunks.
    /// </summary>
    public int CurrentDepth = 1;
    public Transform Death;

    private bool _speedAdded;
    /// <summary>
    /// The bricks placed since the last new level; GetBricksCount reads it to decide whether the
    /// level is cleared.
    /// </summary>
    private List<GameObject> bricks = new List<GameObject>();
    /// <summary>
    /// World positions of placed bricks, leaving out type 1 and bricks placed with _wasRock set.
    /// </summary>
    public List<Vector3> AutoPilot = new List<Vector3>();
    private bool _showTutorial;
    private bool _tutorialShown;
    /// <summary>
    /// Static so that it survives the scene reload in ShowTutorial, while instance fields are
    /// rebuilt with the new GameManager.
    /// </summary>
    private static bool ForceTutorial;

    void Awake()
    {
        current = this;
        GameObject _newLevelsHolder = new GameObject();
        _levelsTransform = _newLevelsHolder.transform;

        // The tutorial shows until "ShowTutorial" is saved as "no", or when a restart has forced
        // it.
        if (PlayerPrefs.GetString("ShowTutorial", "yes") == "yes" || ForceTutorial)
        {
            ForceTutorial = false;
            _showTutorial = true;
        }
    }

    void Start()
    {
        _speedAdded = false;
        Time.timeScale = 1;
    }

    public void ShowTutorial()
    {
        SessionManager.current.RestartGameClicked = true;
        // Read and cleared by the next GameManager's Awake after LoadMenu reloads the scene.
        ForceTutorial = true;
        LoadMenu();
    }

    public void OnDeathEnter(Vector3 _pos)
    {
        //fixes physics swapping - dirty
        Time.timeScale = 1;
        //check if game providing content
        if (GetBricksCount() <= 0)
        {
            // The tutorial is marked as seen only once a level that followed it has been cleared.
            if (_tutorialShown)
                PlayerPrefs.SetString("ShowTutorial", "no");

            _speedAdded = false;
            // Fire bricks don't count toward clearing, so they may still be active and are hidden
            // here before the next level is placed.
            foreach (Transform _child in _levelsTransform)
            {
                if (_child.tag == "Fire")
                    _child.gameObject.SetActive(false);
            }

            CurrentDepth++;
            LoadLevel(_pos, true, Vector3.zero, 0);
        }
        else
        {
            UIManager.current.OnGameOver();
        }

    }

    public void LoadFirstLevel(Vector3 _pos)
    {
        if (_showTutorial)
        {
            _tutorialShown = true;
            _showTutorial = false;

            CurrentDepth = 0;
        }
        else
        {
            CurrentDepth = 1;
        }

        LoadLevel(_pos, true, Vector3.zero, 0);
    }

    public void LoadLevel(Vector3 _pos, bool _isNew, Vector3 _start, int _counter)
    {
        // The new level sits 15 units below _pos, and the Death object is first put 10 units below
        // that.
        _levelsTransform.position = _pos + new Vector3(0f, -15f, 0f);
        Death.position = _levelsTransform.position + new Vector3(0f, -10f ,0f);

        int _minLevel = 1;
        int _maxLevel = Mathf.Clamp(CurrentDepth * 10, 1, LevelFactory.MaxLevels);

        if (_isNew)
        {
            AutoPilot = new List<Vector3>();
            bricks = new List<GameObject>();
            _minLevel = Mathf.Clamp(_maxLevel - 10 + 1, 1, LevelFactory.MaxLevels);
        }

        // These ranges override the computed ones for depths 1 to 8, and the check below covers
        // depth 9 and deeper. Depth 0 falls through to default.
        switch (CurrentDepth)
        {
            case 1:
                _minLevel = 1;
                _maxLevel = 10;
                break;

            case 2:
                _minLevel = 11;
                _maxLevel = 20;
                break;

            case 3:
                _minLevel = 21;
                _maxLevel = 30;
                break;

            case 4:
                _minLevel = 31;
                _maxLevel = 40;
                break;

            case 5:
                _minLevel = 1;
                _maxLevel = 20; //NOT 40
                break;

            case 6:
                _minLevel = 21;
                _maxLevel = 40;
                break;

            case 7:
                _minLevel = 31;
                _maxLevel = 40;
                break;

            case 8:
                _minLevel = 1;
                _maxLevel = 30; //NOT 40
                break;

            default:
                break;

        }

        if (CurrentDepth >= 9)
        {
            _minLevel = 11;
            _maxLevel = 40;
        }

        // Worked example at depth 6, where 6 / 3 = 2. Chunk 1 has counter 1 < 2, so its max is
        // capped at 30 and it draws from 21 to 30. Chunk 2 has counter 2, which is not below 2, so
        // it draws from 21 to 40.
        _counter++;
        if (_counter < CurrentDepth / 3)
            _maxLevel = Mathf.Clamp(_maxLevel, 0, 30);

        // Integer Random.Range excludes its max, so the +1 makes _maxLevel a possible pick.
        int _levelNumber = UnityEngine.Random.Range(_minLevel, _maxLevel + 1);

        // The tutorial depth always draws from levels 1 to 10.
        if (CurrentDepth == 0)
            _levelNumber = UnityEngine.Random.Range(1, 11);

        //get new level
        List<Vector4> _level = LevelFactory.GetLevel(_levelNumber);

        Vector3 _lastPos = _start;

        for (int i = 0; i < _level.Count; i++)
        {
            // Each Vector4 holds a block offset in xyz and the block type in w, shifted by _start
            // so that chained chunks continue from the previous one.
            _lastPos = new Vector3(_level[i].x, _level[i].y, _level[i].z) + _start;
            AddBlock(Mathf.FloorToInt(_level[i].w), _lastPos, false);
        }

        //put "death" object to the last position so player wont see it
        Death.position = _lastPos + _levelsTransform.position + new Vector3(0f, -15f, 0f);

        // Builds depth / 3 + 1 chunks in total: one at depths 1 and 2, two at depth 3, three at
        // depth 6. Each recursive call keeps the bricks and AutoPilot lists because _isNew is
        // false.
        if(_counter <= CurrentDepth / 3)
            LoadLevel(_pos, false, _lastPos + Vector3.down + Vector3.right, _counter);
    }

    public void AddBlock(int _type, Vector3 _pos, bool _wasRock)
    {
        // Type -1 marks an empty cell in the layout.
        if (_type == -1)
            return;

        GameObject _newBrick = PoolManager.current.GetBrick(_type);

        _newBrick.SetActive(true);
        bricks.Add(_newBrick);
        _newBrick.transform.parent = _levelsTransform;
        _newBrick.transform.localPosition = _pos;

        if (_type != 1 && !_wasRock)
            AutoPilot.Add(_newBrick.transform.position);

        if (_newBrick.tag == "Land" || _newBrick.tag == "Fire" || _newBrick.tag == "Rock")
        {
            // Renderer.material returns this renderer's own material instance, so the tint changes
            // only this brick.
            Material _upperMaterial = _newBrick.transform.Find("Top").GetComponent<MeshRenderer>().material;
            Material _lowerMaterial = _newBrick.transform.Find("Bottom").GetComponent<MeshRenderer>().material;

            bool _increase = true;

            // Checkerboard shading: cells whose x and z parities differ get a tint from 0 to 0.09,
            // and same-parity cells get 0.10 to 0.19. For example (1,0,2) is the darker shade and
            // (2,0,4) the lighter one.
            if (Mathf.Abs(_pos.x) % 2 == 0 && Mathf.Abs(_pos.z) % 2 == 1)
                _increase = false;

            if (Mathf.Abs(_pos.x) % 2 == 1 && Mathf.Abs(_pos.z) % 2 == 0)
                _increase = false;

            float _tint = UnityEngine.Random.Range(0, 10) / 100f;

            if (_increase)
                _tint = UnityEngine.Random.Range(10, 20) / 100f;

            Color _tempUpColor = _upperMaterial.color;
            Color _tempLowColor = _lowerMaterial.color;

            _tempUpColor.r += _tint; _tempUpColor.g += _tint; _tempUpColor.b += _tint;
            _tempLowColor.r += _tint; _tempLowColor.g += _tint; _tempLowColor.b += _tint;

            _upperMaterial.color = _tempUpColor;
            _lowerMaterial.color = _tempLowColor;
        }

        if (!_wasRock)
        {
            if (_newBrick.tag == "Land" || _newBrick.tag == "Mud" || _newBrick.tag == "Rock" || _newBrick.tag == "Spring" ||
                _newBrick.tag == "Speed" )
            {
                // Range(0,5) yields 0 to 4, so a coin appears on roughly 1 in 5 eligible bricks,
                // and never in the tutorial.
                if (UnityEngine.Random.Range(0, 5) == 1 && CurrentDepth > 0)
                {
                    // The coin is not added to bricks, so it never holds up level completion.
                    GameObject _coin = PoolManager.current.GetBrick(6);
                    _coin.SetActive(true);
                    _coin.transform.parent = _levelsTransform;
                    _coin.transform.localPosition = _pos + new Vector3(0f, 1f, 0f);
                }
            }
        }


    }

    public int GetBricksCount()
    {
        int _count = 0;
        if (bricks.Count > 0)
        {
            for (int i = 0; i < bricks.Count; i++)
            {
                // Only active non-fire bricks count, and zero means the level is cleared.
                if (bricks[i].activeInHierarchy && bricks[i].tag != "Fire")
                {
                    _count++;
                }
            }
        }

        return _count;
    }

    public GameObject GetBrick(int _index)
    {
        return bricks[_index];
    }

    public void OnCubeDestroy(int _cube, Vector3 _pos)
    {
        if (_cube == 1)
            SoundManager.current.PlayFireDeathSound();
        else if (_cube == 2)
            SoundManager.current.PlayRockCrashSound();
        else if (_cube == 5)
            SoundManager.current.PlaySpeedSound();
        else
           SoundManager.current.PlayBrickPopSound();

        // Returns null when all ten pooled effects of this type are busy; in that case only the
        // sound plays.
        GameObject _newDestroyEffect = PoolManager.current.GetBrickDestroyEffect(_cube);

        if (_newDestroyEffect)
        {
            _newDestroyEffect.transform.position = _pos;
            _newDestroyEffect.SetActive(true);
        }
    }

    public void OnCoinCollect(Vector3 _pos)
    {
        SoundManager.current.PlayCoinSound();

        GameObject _newDestroyEffect = PoolManager.current.GetBrickDestroyEffect(6);

        if (_newDestroyEffect)
        {
            _newDestroyEffect.transform.position = _pos;
            _newDestroyEffect.SetActive(true);
        }

    }

    public void OnDeath(float _delay)
    {
        // WaitForSeconds runs on scaled time, so timeScale is reset first to make the delay last
        // _delay real seconds.
        Time.timeScale = 1;
        StartCoroutine(_OnDeath(_delay));
    }

    private IEnumerator _OnDeath(float _delay)
    {
        yield return new WaitForSeconds(_delay);
        LoadMenu();
    }

    public void LoadMenu()
    {
        SoundManager.current.PlayButtonTapSound();
        // Clears the per-game challenge counters and checks completion before the scene changes.
        ChallengesManager.current.OnGameStart();
        SceneManager.LoadScene("Menu");       
    }

    public void LoadMultiplayer()
    {
        SoundManager.current.PlayButtonTapSound();
        SceneManager.LoadSceneAsync("MultiPlayer");
    }

    public void LoadPuzzleMode()
    {
        SoundManager.current.PlayButtonTapSound();
        SceneManager.LoadScene("Puzzle Mode");
    }

    public void RestartSinglePlayer()
    {
    }
}
