/*
 * Drives the menu, in-game and game-over UI of the scene from one component. A GameStatus state
 * machine decides what Update and LateUpdate do each frame, and the button handlers switch groups
 * of objects on and off while moving that status between Menu, play, game over, gift box and
 * challenges. On the menu, the three mode preview objects sit on one diagonal line spaced (4, 0,
 * -4) apart. Arrow clicks or horizontal swipes lay them out again and move _cameraPosition, which
 * LateUpdate eases the camera toward. StartGame leaves the menu for the chosen mode, and the
 * _OnGameOver coroutine plays the challenge reward and the score count-up before a restart tap is
 * accepted.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using Elreno.Adrotator;
using UnityEngine.EventSystems;

/// <summary>
/// Handle all UI Events
/// </summary>
public class UIManager : MonoBehaviour
{
    /// <summary>
    /// Update and LateUpdate branch on these values: Splash and GiftBox stop all per-frame input,
    /// Menu enables the arrow animation, swipes and tap-to-play, and SinglePlayerDead accepts a tap
    /// that restarts the game.
    /// </summary>
    public enum GameStatuses
    {
        Splash,
        Menu,
        SinglePlayer,
        MultiPlayer,
        PuzzleMode,

        SinglePlayerDead,
        RestartGame,
        GiftBox,
        Challenges,
        ChallengeComplete,
        Dialogue
    };

    /// <summary>
    /// Chooses which preview is centred on the menu and which branch StartGame takes.
    /// </summary>
    public enum GameModes
    {
        SinglePlayer,
        MultiPlayer,
        PuzzleMode
    };

    /// <summary>
    /// Static, so it keeps its value when the scene is loaded again; only the first Awake in a
    /// running app shows the splash.
    /// </summary>
    public static bool SplashDisplayed = false;
    public GameObject Splash;

    public GameModes GameMode = GameModes.SinglePlayer;

    public Text ScoreText;
    /// <summary>
    /// Running total fed by AddScore, counted up on the game-over screen and compared with the best
    /// score in CloseChallenges; it starts at 0 on each scene load and nothing shown here resets
    /// it.
    /// </summary>
    public int Score = 0;

    public Text CoinsText;
    public Text GameModeText;

    public Sprite CloseButtonSprite;
    public Sprite SettingsButtonSprite;

    public GameObject GameTitle;

    public Text TapToPlayText;
    public Image SettingsButton;

    public GameObject LikeButton;
    public GameObject RateButton;
    public GameObject LeaderboardsButton;
    public GameObject AchievementsButton;
    public Image SoundOnOffButton;
    public Image MusicOnOffButton;
    public GameObject HelpButton;
    public GameObject RestorePurchasesButton;
    public Text RestorePurchaseStatus;

    public GameObject SinglePlayer;
    public GameObject MultiPlayer;
    public GameObject PuzzleMode;

    public GameObject SinglePlayerCharacter;
    /// <summary>
    /// Clone of the current character prefab, parented under SinglePlayerCharacter;
    /// UpdateSelectedCharacter destroys it and creates a new one.
    /// </summary>
    private GameObject _singlePlayerCharacterRef = null;

    public GameObject MultiPlayerCharacter;
    private GameObject _multiPlayerCharacterRef = null;

    public GameObject PuzzlePlayerCharacter;
    private GameObject _puzzlePlayerCharacterRef = null;

    public Camera MenuCamera;

    public RectTransform RightArrow;
    public RectTransform LeftArrow;
    /// <summary>
    /// Sign of the arrow bobbing motion; Update flips it when _xPos leaves the 40 to 55 range.
    /// </summary>
    private int _arrowMoveDirection = 1;
    private float _xPos = 40f;

    /// <summary>
    /// Preview position the camera should centre on; the camera target is this plus _cameraOffset
    /// in x and z, with the camera keeping its own y.
    /// </summary>
    private Vector3 _cameraPosition = Vector3.zero;
    /// <summary>
    /// Camera position minus the SinglePlayer preview position, measured once in Awake. Example:
    /// camera at (0, 10, -10) and preview at (0, 0, 0) give (0, 10, -10).
    /// </summary>
    private Vector3 _cameraOffset = Vector3.zero;
    public Vector3 StartCameraPosition = Vector3.zero;

    public GameObject FireworksEffect;

    public GameObject GiftBoxTitle;
    public GameObject OpenGiftBoxButton;
    public GameObject OpenGiftBoxNotification;
    public GameObject GiftBoxObject;

    public GameObject Popsies;
    public GameObject CharacterList;
    public GameObject SelectCharacterButton;
    public GameObject BuyButton;
    public GameObject ReturnButton;
    public GameObject SelectCharacterPlayButton;
    public Text CharacterName;
    public GameObject PurchaseOnly;

    /// <summary>
    /// Best score read before SessionManager.current.OnGameOver(Score) runs, so the count-up can
    /// tell when this run passes it.
    /// </summary>
    private int _lastBestScore = 0;
    public GameObject GameOverTitle;
    public GameObject HomeButton;
    public GameObject ScorePanel;
    public GameObject BestScorePanel;
    public GameObject NewBestScorePanel;
    public GameObject FreeCharacterPanel;
    public Text ScorePanelText;
    public Text BestScorePanelText;
    public Text NewBestScorePanelText;
    public GameObject TapToRestart;

    /// <summary>
    /// True while the sound and music toggles are shown in place of the social buttons;
    /// CloseCharacterSelection uses it to restore the matching group.
    /// </summary>
    private bool _showSettings = false;

    /// <summary>
    /// Set by OnApplicationPause and read by OpenFacebookPage to decide whether to open the
    /// fallback URL.
    /// </summary>
    private bool _didLeftApp = false;

    /// <summary>
    /// Touch state kept across frames: the x where the touch began, whether one swipe may still
    /// switch mode, whether the finger has moved past the drag threshold, and whether the coming
    /// touch end must not count as a tap.
    /// </summary>
    private float _startDragPosition = 0f;
    private bool _allowDrag = false;
    private bool _isDragging = false;
    private bool _cancelTap = false;

    public GameObject ChallengesTitle;
    public GameObject CloseChallengesButton;
    public GameObject CompletedChallengesPanel;
    public GameObject CurrentChallengePanel;
    public GameObject ChallengeMedal;

    public Text CompletedChallengesText;
    public Text NextChallengeTitleText;
    public Text NextChallengeDescriptionText;
    public Text NextChallengeProgressText;

    public GameObject ChallengesMedalIcon;
    public GameObject ChallengesDescription;

    [HideInInspector]
    public GameStatuses GameStatus = GameStatuses.Menu;
    [HideInInspector]
    public GameStatuses LastGameStatus = GameStatuses.Menu;

    /// <summary>
    /// Sets the static reference and measures the camera offset from the SinglePlayer preview. On
    /// the first Awake in the app it hides the three previews, shows the splash and starts
    /// StopSplash; on later scene loads the splash is only hidden.
    /// </summary>
    void Awake()
    {
        current = this;

        StartCameraPosition = MenuCamera.transform.position;

        _cameraOffset = StartCameraPosition - SinglePlayer.transform.position;
        _cameraPosition = SinglePlayer.transform.position;

        GameStatus = GameStatuses.Menu;

        if (SplashDisplayed == false)
        {
            SplashDisplayed = true;

            SinglePlayer.SetActive(false);
            MultiPlayer.SetActive(false);
            PuzzleMode.SetActive(false);
            GameStatus = GameStatuses.Splash;
            Splash.SetActive(true);

            StartCoroutine(StopSplash());
        }
        else
        {
            Splash.SetActive(false);
        }
    }

    /// <summary>
    /// Waits 3 seconds of scaled time, then returns to Menu before calling SetDefaultMode, because
    /// SetDefaultMode does nothing in any other status.
    /// </summary>
    IEnumerator StopSplash()
    {
        yield return new WaitForSeconds(3f);
        Splash.SetActive(false);

        GameStatus = GameStatuses.Menu;

        SetDefaultMode();

        SinglePlayer.SetActive(true);
        MultiPlayer.SetActive(true);
        PuzzleMode.SetActive(true);
    }

    /// <summary>
    /// RestartGameClicked is set by the game-over tap just before the menu scene reloads, so this
    /// branch starts the new game at once; the flag is cleared first so it fires once.
    /// </summary>
    void Start()
    {
        UpdateSelectedCharacter();

        if (SessionManager.current.RestartGameClicked)
        {
            SessionManager.current.RestartGameClicked = false;
            StartGame();
        }

        // While the splash is showing the status is still Splash, so SetDefaultMode returns early
        // here and StopSplash applies it later.
        if (MyAdRotator.current != null)
        {
            MyAdRotator.current.RequestInterstitials();
            SetDefaultMode();
        }

        ShowCoins();
    }

    /// <summary>
    /// Applies the default mode from MyAdRotator, only in Menu: 1 selects multiplayer, 2 selects
    /// puzzle, and any other value leaves single player. The camera is placed directly instead of
    /// eased, so the menu opens already on that preview. Example with SinglePlayer at (0, 0, 0) and
    /// mode 1: MultiPlayer goes to (4, 0, -4) and PuzzleMode to (8, 0, -8).
    /// </summary>
    public void SetDefaultMode()
    {
        if (GameStatus != GameStatuses.Menu)
        {
            return;
        }

        if (MyAdRotator.current != null)
        {
            MyAdRotator.current.RequestInterstitials();

            if (MyAdRotator.current.DefaultMode == 1) // Multiplayer Mode
            {
                GameMode = GameModes.MultiPlayer;

                MultiPlayer.transform.position = SinglePlayer.transform.position + new Vector3(4f, 0f, -4f);
                PuzzleMode.transform.position = MultiPlayer.transform.position + new Vector3(4f, 0f, -4f);

                _cameraPosition = MultiPlayer.transform.position;
                MenuCamera.transform.position = new Vector3(_cameraPosition.x + _cameraOffset.x, MenuCamera.transform.position.y, _cameraPosition.z + _cameraOffset.z);

                UpdateGameModeText();
            }

            if (MyAdRotator.current.DefaultMode == 2) // PuzzleMode
            {
                GameMode = GameModes.PuzzleMode;

                // Mode 2 lays the line out the opposite way: PuzzleMode at SinglePlayer + (-4, 0,
                // 4), then MultiPlayer one more step on.
                PuzzleMode.transform.position = SinglePlayer.transform.position + new Vector3(-4f, 0f, 4f);
                MultiPlayer.transform.position = PuzzleMode.transform.position + new Vector3(-4f, 0f, 4f);

                _cameraPosition = PuzzleMode.transform.position;
                MenuCamera.transform.position = new Vector3(_cameraPosition.x + _cameraOffset.x, MenuCamera.transform.position.y, _cameraPosition.z + _cameraOffset.z);

                UpdateGameModeText();
            }
        }
    }

    /// <summary>
    /// Static reference set in each Awake, so the most recent instance is the one other classes
    /// reach.
    /// </summary>
    public static UIManager current = null;
    /// <summary>
    /// Gates run in order: Splash and GiftBox stop everything, Escape is handled next, the
    /// game-over state handles restart taps and returns, and only Menu goes on to the arrow
    /// animation and swipe handling.
    /// </summary>
    void Update()
    {
        if (GameStatus == GameStatuses.Splash)
        {
            return;
        }

        if (GameStatus == GameStatuses.GiftBox)
        {
            return;
        }

        // Escape is ignored while the character list is open; otherwise a visible home button
        // reloads the menu, an open challenges view closes, and on the plain menu the app quits.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (CharacterList.activeInHierarchy == false)
            {
                if (HomeButton.activeInHierarchy) // Goto to menu
                {
                    GameManager.current.LoadMenu();
                }
                else if (GameStatus == GameStatuses.Challenges)
                {
                    CloseChallenges();
                }
                else if (GameStatus == GameStatuses.Menu)
                {
                    Application.Quit();
                }
            }
        }

        // A touch that begins over a UI element is cancelled, so pressing a game-over button does
        // not also restart. A clean tap sets RestartGameClicked and reloads the menu, and Start
        // then begins a new game.
        if (GameStatus == GameStatuses.SinglePlayerDead)
        {
            if (Input.touchCount == 1)
            {
                Touch _touch = Input.GetTouch(0);

                if (_touch.phase == TouchPhase.Began)
                {
                    _cancelTap = false;
                    if (EventSystem.current.IsPointerOverGameObject(_touch.fingerId))
                    {
                        _cancelTap = true;
                    }
                }

                if (_touch.phase == TouchPhase.Ended)
                {
                    if (_cancelTap == false)
                    {
                        SessionManager.current.RestartGameClicked = true;
                        GameManager.current.LoadMenu();
                    }
                }
            }

            return;
        }

        if (GameStatus != GameStatuses.Menu)
        {
            return;
        }

        // The arrows mirror each other: the right arrow sits at -_xPos and the left at +_xPos from
        // their anchors.
        RightArrow.anchoredPosition = new Vector2(-_xPos, RightArrow.anchoredPosition.y);
        LeftArrow.anchoredPosition = new Vector2(_xPos, LeftArrow.anchoredPosition.y);

        // At 30 pixels per second the 15 pixel range between 40 and 55 takes about half a second
        // each way.
        _xPos += Time.deltaTime * 30 * _arrowMoveDirection;
        if (_xPos > 55f)
        {
            _arrowMoveDirection = -1;
        }
        else if (_xPos < 40f)
        {
            _arrowMoveDirection = 1;
        }

        // The open character list blocks swipes and tap-to-play, but the arrows above keep
        // animating.
        if (CharacterList.activeInHierarchy == true)
        {
            return;
        }

        if (Input.touchCount == 1)
        {
            Touch _touch = Input.GetTouch(0);

            if (_touch.phase == TouchPhase.Began)
            {
                _isDragging = false;
                _allowDrag = true;

                _cancelTap = false;
                _startDragPosition = _touch.position.x;

                if (EventSystem.current.IsPointerOverGameObject(_touch.fingerId))
                {
                    _cancelTap = true;
                }
            }

            if (_touch.phase == TouchPhase.Moved)
            {
                if (_allowDrag)
                {
                    // A positive delta means the finger moved left. More than 5 pixels of movement
                    // turns the touch into a drag. Passing Screen.width / 50 switches mode; on a
                    // 1080 pixel wide screen that is 21.6 pixels, and a leftward swipe past it
                    // calls OnRightArrowClick.
                    float _deltaDragPosition = _startDragPosition - _touch.position.x;

                    if (Mathf.Abs(_deltaDragPosition) > 5f)
                    {
                        _cancelTap = true;
                        _isDragging = true;
                    }

                    if (_deltaDragPosition > Screen.width / 50f)
                    {
                        OnRightArrowClick();
                        // Clearing _allowDrag limits each touch to one mode change, and clearing
                        // _isDragging lets LateUpdate ease the camera to the new target.
                        _isDragging = _allowDrag = false;
                    }
                    else if (_deltaDragPosition < -Screen.width / 50f)
                    {
                        OnLeftArrowClick();
                        _isDragging = _allowDrag = false;
                    }

                    // While dragging, the camera follows the finger along the (1, 0, -1) diagonal;
                    // LateUpdate does not ease it while _isDragging is true.
                    MenuCamera.transform.position += new Vector3(_deltaDragPosition, 0f, -_deltaDragPosition) * Time.deltaTime * 0.5f;
                }

            }

            // The game starts only if the touch began off UI and never became a drag; both drag
            // flags reset either way.
            if (_touch.phase == TouchPhase.Ended)
            {
                if (_cancelTap == false && _isDragging == false)
                {
                    StartGame();
                }

                _isDragging = false;
                _allowDrag = false;
            }
        }
    }

    /// <summary>
    /// Eases the camera toward its target each frame unless the character list is open or a drag is
    /// in progress. The factor Time.deltaTime * 4 covers about 6.7% of the remaining distance per
    /// frame at 60 fps.
    /// </summary>
    void LateUpdate()
    {
        if (GameStatus != GameStatuses.Menu)
        {
            return;
        }

        if (CharacterList.activeInHierarchy == false && _isDragging == false)
        {
            MenuCamera.transform.position = Vector3.Lerp(MenuCamera.transform.position, new Vector3(_cameraPosition.x + _cameraOffset.x, MenuCamera.transform.position.y, _cameraPosition.z + _cameraOffset.z), Time.deltaTime * 4f);
        }
    }

    /// <summary>
    /// Hides the menu UI and the MultiPlayer and PuzzleMode previews. Every branch sets a non-Menu
    /// status, so menu input in Update stops. Multiplayer and puzzle hand off to GameManager
    /// loaders, while single player plays in this scene.
    /// </summary>
    public void StartGame()
    {
        HomeButton.SetActive(true);
        ShowSettingsButton(false);
        LeaderboardsButton.SetActive(false);
        AchievementsButton.SetActive(false);
        LikeButton.SetActive(false);
        RateButton.SetActive(false);
        SelectCharacterButton.SetActive(false);
        SoundOnOffButton.gameObject.SetActive(false);
        HelpButton.SetActive(false);
        MusicOnOffButton.gameObject.SetActive(false);
        RestorePurchasesButton.SetActive(false);

        GameTitle.SetActive(false);
        TapToPlayText.gameObject.SetActive(false);

        OpenGiftBoxButton.SetActive(false);
        Popsies.SetActive(false);
        CharacterName.gameObject.SetActive(false);
        SelectCharacterPlayButton.SetActive(false);
        ReturnButton.SetActive(false);

        MultiPlayer.SetActive(false);
        PuzzleMode.SetActive(false);

        RightArrow.gameObject.SetActive(false);
        LeftArrow.gameObject.SetActive(false);

        if (GameMode == GameModes.SinglePlayer)
        {
            // Detaching the character from the preview holder means its world position no longer
            // follows the SinglePlayer object.
            SinglePlayerCharacter.transform.parent = null;

            GameStatus = GameStatuses.SinglePlayer;
            _cameraPosition = SinglePlayer.transform.position;

            ShowScore(0);
            ScoreText.gameObject.SetActive(true);
        }

        if (GameMode == GameModes.MultiPlayer)
        {
            SinglePlayer.SetActive(false);

            GameStatus = GameStatuses.MultiPlayer;
            GameManager.current.LoadMultiplayer();
        }

        if (GameMode == GameModes.PuzzleMode)
        {
            GameStatus = GameStatuses.PuzzleMode;
            GameManager.current.LoadPuzzleMode();
        }
    }

    /// <summary>
    /// Cycles SinglePlayer, MultiPlayer, PuzzleMode and back. Each step lays the next previews out
    /// one (4, 0, -4) step ahead of the current one, so the line always continues in the direction
    /// the camera moves. Example: Single at (0, 0, 0) gives Multi (4, 0, -4) and Puzzle (8, 0, -8);
    /// the next click keeps Puzzle there and moves Single to (12, 0, -12).
    /// </summary>
    public void OnRightArrowClick()
    {
        if (GameStatus != GameStatuses.Menu)
        {
            return;
        }

        SoundManager.current.PlayUIWooshSound();

        if (GameMode == GameModes.SinglePlayer)
        {
            GameMode = GameModes.MultiPlayer;

            MultiPlayer.transform.position = SinglePlayer.transform.position + new Vector3(4f, 0f, -4f);
            PuzzleMode.transform.position = MultiPlayer.transform.position + new Vector3(4f, 0f, -4f);

            _cameraPosition = MultiPlayer.transform.position;
        }
        else if (GameMode == GameModes.MultiPlayer)
        {
            GameMode = GameModes.PuzzleMode;

            PuzzleMode.transform.position = MultiPlayer.transform.position + new Vector3(4f, 0f, -4f);
            SinglePlayer.transform.position = PuzzleMode.transform.position + new Vector3(4f, 0f, -4f);

            _cameraPosition = PuzzleMode.transform.position;
        }
        else
        {
            GameMode = GameModes.SinglePlayer;

            SinglePlayer.transform.position = PuzzleMode.transform.position + new Vector3(4f, 0f, -4f);
            MultiPlayer.transform.position = SinglePlayer.transform.position + new Vector3(4f, 0f, -4f);

            _cameraPosition = SinglePlayer.transform.position;
        }

        UpdateGameModeText();
    }

    /// <summary>
    /// Reverse cycle: SinglePlayer, PuzzleMode, MultiPlayer and back. Subtracting (4, 0, -4) steps
    /// by (-4, 0, 4). Example: from Single at (0, 0, 0), Puzzle goes to (-4, 0, 4) and Multi to
    /// (-8, 0, 8).
    /// </summary>
    public void OnLeftArrowClick()
    {
        SoundManager.current.PlayUIWooshSound();

        if (GameStatus != GameStatuses.Menu)
        {
            return;
        }

        if (GameMode == GameModes.SinglePlayer)
        {
            GameMode = GameModes.PuzzleMode;

            PuzzleMode.transform.position = SinglePlayer.transform.position - new Vector3(4f, 0f, -4f);
            MultiPlayer.transform.position = PuzzleMode.transform.position - new Vector3(4f, 0f, -4f);

            _cameraPosition = PuzzleMode.transform.position;
        }
        else if (GameMode == GameModes.PuzzleMode)
        {
            GameMode = GameModes.MultiPlayer;

            MultiPlayer.transform.position = PuzzleMode.transform.position - new Vector3(4f, 0f, -4f);
            SinglePlayer.transform.position = MultiPlayer.transform.position - new Vector3(4f, 0f, -4f);

            _cameraPosition = MultiPlayer.transform.position;
        }
        else
        {
            GameMode = GameModes.SinglePlayer;

            SinglePlayer.transform.position = MultiPlayer.transform.position - new Vector3(4f, 0f, -4f);
            PuzzleMode.transform.position = SinglePlayer.transform.position - new Vector3(4f, 0f, -4f);

            _cameraPosition = SinglePlayer.transform.position;
        }

        UpdateGameModeText();
    }

    /// <summary>
    /// Sets the menu prompt for the selected mode.
    /// </summary>
    void UpdateGameModeText()
    {
        if (GameMode == GameModes.SinglePlayer)
        {
            GameModeText.text = "TAP For Endless";
        }

        if (GameMode == GameModes.MultiPlayer)
        {
            GameModeText.text = "Tap For Multiplayer";
        }

        if (GameMode == GameModes.PuzzleMode)
        {
            GameModeText.text = "TAP FOR Puzzle";
        }
    }

    /// <summary>
    /// Hides the menu and previews and shows the character list and the gift box button. The status
    /// stays Menu, so Update only animates the arrows and LateUpdate stops easing while the list is
    /// active.
    /// </summary>
    public void OpenCharacterSelection()
    {
        RestorePurchaseStatus.text = string.Empty;
        SoundManager.current.PlayButtonTapSound();

        OpenGiftBoxButton.SetActive(true);
        ShowSettingsButton(false);
        LeaderboardsButton.SetActive(false);
        AchievementsButton.SetActive(false);
        LikeButton.SetActive(false);
        RateButton.SetActive(false);
        SelectCharacterButton.SetActive(false);
        SoundOnOffButton.gameObject.SetActive(false);
        HelpButton.SetActive(false);
        MusicOnOffButton.gameObject.SetActive(false);
        RestorePurchasesButton.SetActive(false);

        GameTitle.SetActive(false);
        TapToPlayText.gameObject.SetActive(false);

        Popsies.SetActive(true);
        CharacterName.gameObject.SetActive(true);
        SelectCharacterPlayButton.SetActive(true);
        ReturnButton.SetActive(true);

        SinglePlayer.SetActive(false);
        MultiPlayer.SetActive(false);
        PuzzleMode.SetActive(false);

        RightArrow.gameObject.SetActive(false);
        LeftArrow.gameObject.SetActive(false);

        CharacterList.SetActive(true);
        // Places the list at the point the camera is framing, which is the camera position minus
        // the offset, with y fixed at 0.
        CharacterList.transform.position = new Vector3(MenuCamera.transform.position.x - _cameraOffset.x, 0f, MenuCamera.transform.position.z - _cameraOffset.z);
    }

    /// <summary>
    /// Restores the menu layout without changing GameStatus; the button group shown depends on
    /// _showSettings.
    /// </summary>
    public void CloseCharacterSelection()
    {
        OpenGiftBoxButton.SetActive(false);
        SoundManager.current.PlayButtonTapSound();

        PurchaseOnly.SetActive(false);
        ShowSettingsButton(true);
        SelectCharacterButton.SetActive(true);

        GameTitle.SetActive(true);
        TapToPlayText.gameObject.SetActive(true);
        Popsies.SetActive(false);

        CharacterList.SetActive(false);
        CharacterName.gameObject.SetActive(false);
        SelectCharacterPlayButton.SetActive(false);
        ReturnButton.SetActive(false);

        BuyButton.SetActive(false);

        if (_showSettings)
        {
            SoundOnOffButton.gameObject.SetActive(true);
            MusicOnOffButton.gameObject.SetActive(true);
        }
        else
        {
            LeaderboardsButton.SetActive(true);
            AchievementsButton.SetActive(true);
            LikeButton.SetActive(true);
            RateButton.SetActive(true);
        }

        SinglePlayer.SetActive(true);
        MultiPlayer.SetActive(true);
        PuzzleMode.SetActive(true);

        RightArrow.gameObject.SetActive(true);
        LeftArrow.gameObject.SetActive(true);
    }

    /// <summary>
    /// Toggles between the social buttons and the sound and music toggles, using
    /// RateButton.activeSelf as the current state. When the social buttons are visible they are
    /// hidden, the toggles appear and the button takes the close sprite; _showSettings records
    /// which group is showing.
    /// </summary>
    public void OnSettingsClick()
    {
        RestorePurchaseStatus.text = string.Empty;
        SoundManager.current.PlayButtonTapSound();

        bool show = false;

        if (RateButton.activeSelf)
        {
            SettingsButton.sprite = CloseButtonSprite;
            show = false;
            _showSettings = true;
        }
        else
        {
            SettingsButton.sprite = SettingsButtonSprite;
            show = true;
            _showSettings = false;
        }

        RateButton.SetActive(show);
        LikeButton.SetActive(show);
        AchievementsButton.SetActive(show);
        LeaderboardsButton.SetActive(show);

        SoundOnOffButton.gameObject.SetActive(!show);
        MusicOnOffButton.gameObject.SetActive(!show);
    }

    public void OnLikeClick()
    {
        SoundManager.current.PlayButtonTapSound();
        StartCoroutine(OpenFacebookPage());
    }

    /// <summary>
    /// Opens the app link from GameSettings, then waits 1 second. If the app was not paused in that
    /// time, it opens the page URL as a fallback.
    /// </summary>
    IEnumerator OpenFacebookPage()
    {
        SoundManager.current.PlayButtonTapSound();
        yield return new WaitForSeconds(0.5f);
        _didLeftApp = false;
        Application.OpenURL(GameSettings.Facebook_App_Link);

        yield return new WaitForSeconds(1f);
        if (!_didLeftApp)
        {
            Application.OpenURL(GameSettings.Facebook_Page_URL);
        }
    }

    public void OnRateClick()
    {
        SoundManager.current.PlayButtonTapSound();
        SoundManager.current.PlayButtonTapSound();
        Application.OpenURL(GameSettings.GetRateURL());
    }

    /// <summary>
    /// Unity calls this with true when the app goes to the background; that marks that the app link
    /// took over.
    /// </summary>
    void OnApplicationPause(bool inIsPause)
    {
        if (inIsPause)
        {
            _didLeftApp = true;
        }
    }

    /// <summary>
    /// Creates three clones of the current character prefab, one under each mode preview holder,
    /// after destroying the previous clones. Each clone is reset to zero local position and unit
    /// scale and rotated to (-90, 90, 0).
    /// </summary>
    public void UpdateSelectedCharacter()
    {
        if (_singlePlayerCharacterRef != null)
        {
            Destroy(_singlePlayerCharacterRef);
        }

        _singlePlayerCharacterRef = GameObject.Instantiate(SessionManager.current.GetCharacterPrefab(SessionManager.current.CurrentCharacter));
        _singlePlayerCharacterRef.transform.parent = SinglePlayerCharacter.transform;
        _singlePlayerCharacterRef.transform.localPosition = new Vector3(0f, 0f, 0f);
        _singlePlayerCharacterRef.transform.localScale = new Vector3(1f, 1f, 1f);
        _singlePlayerCharacterRef.transform.localRotation = Quaternion.Euler(new Vector3(-90f, 90f, 0f));

        if (_multiPlayerCharacterRef != null)
        {
            Destroy(_multiPlayerCharacterRef);
        }

        _multiPlayerCharacterRef = GameObject.Instantiate(SessionManager.current.GetCharacterPrefab(SessionManager.current.CurrentCharacter));
        _multiPlayerCharacterRef.transform.parent = MultiPlayerCharacter.transform;
        _multiPlayerCharacterRef.transform.localPosition = new Vector3(0f, 0f, 0f);
        _multiPlayerCharacterRef.transform.localScale = new Vector3(1f, 1f, 1f);
        _multiPlayerCharacterRef.transform.localRotation = Quaternion.Euler(new Vector3(-90f, 90f, 0f));

        if (_puzzlePlayerCharacterRef != null)
        {
            Destroy(_puzzlePlayerCharacterRef);
        }

        _puzzlePlayerCharacterRef = GameObject.Instantiate(SessionManager.current.GetCharacterPrefab(SessionManager.current.CurrentCharacter));
        _puzzlePlayerCharacterRef.transform.parent = PuzzlePlayerCharacter.transform;
        _puzzlePlayerCharacterRef.transform.localPosition = new Vector3(0f, 0f, 0f);
        _puzzlePlayerCharacterRef.transform.localScale = new Vector3(1f, 1f, 1f);
        _puzzlePlayerCharacterRef.transform.localRotation = Quaternion.Euler(new Vector3(-90f, 90f, 0f));
    }

    public void ShowScore(int _score)
    {
        ScoreText.text = _score.ToString();
    }

    public void ShowCoins()
    {
        CoinsText.text = SessionManager.current.Coins.ToString();
    }

    /// <summary>
    /// Adds to the running total and refreshes the label.
    /// </summary>
    public void AddScore(int _score)
    {
        Score += _score;
        ShowScore(Score);
    }

    /// <summary>
    /// Adds one coin through SessionManager and refreshes the coin label.
    /// </summary>
    public void OnCoinCollect()
    {
        SessionManager.current.AddCoins(1);
        ShowCoins();
    }

    /// <summary>
    /// Resets time scale to 1, which the game-over coroutine needs because its WaitForSeconds calls
    /// use scaled time; only single player runs that sequence here.
    /// </summary>
    public void OnGameOver()
    {
        Time.timeScale = 1f;

        if (GameMode == GameModes.SinglePlayer)
        {
            StartCoroutine(_OnGameOver());
        }
    }

    /// <summary>
    /// Runs the single-player game-over sequence: score submission, an optional interstitial, the
    /// challenge reward when a challenge is done, then the game-over panels and a score count-up
    /// one point per frame.
    /// </summary>
    IEnumerator _OnGameOver()
    {
        ScoreText.gameObject.SetActive(false);

        Leaderboards.current.SubmitLeaderBoardScore(Score, true);

        if (MyAdRotator.current != null)
        {
            yield return new WaitForSeconds(0.5f);
            MyAdRotator.current.ShowInterstitials(false, true);
        }

        // Setting ChallengeComplete makes Update return before any restart handling, so taps do
        // nothing while the reward plays.
        if (ChallengesManager.current.IsChallengeCompleted())
        {
            GameStatus = GameStatuses.ChallengeComplete;
            yield return new WaitForSeconds(1f);

            // The panel starts 1500 units left of its resting x and slides right at 4000 units per
            // second. At 60 fps that is about 67 units a frame, so it arrives in roughly 23
            // frames.
            RectTransform _rect = CurrentChallengePanel.GetComponent<RectTransform>();
            Vector2 _pos = _rect.anchoredPosition;
            _rect.anchoredPosition = new Vector2(_pos.x - 1500f, _pos.y);
            CurrentChallengePanel.SetActive(true);

            UpdateUITexts();

            SoundManager.current.PlayUIWooshSound();
            while (_rect.anchoredPosition.x < _pos.x)
            {
                _rect.anchoredPosition = new Vector2(Mathf.Clamp(_rect.anchoredPosition.x + Time.deltaTime * 4000f, -2000f, 0f), _rect.anchoredPosition.y);
                yield return null;
            }

            SoundManager.current.PlayChallengeCompleteSound();
            yield return new WaitForSeconds(0.5f);

            // Over 10 frames the medal fades from alpha 0 to 0.9 and shrinks from scale 2 to 1.1.
            RectTransform _rectMedal = ChallengeMedal.GetComponent<RectTransform>();
            Image _medal = ChallengeMedal.GetComponent<Image>();
            _rectMedal.localScale = new Vector3(2f, 2f, 2f);
            _medal.color = new Color(1f, 1f, 1f, 0.1f);
            ChallengeMedal.SetActive(true);

            Instantiate(FireworksEffect, this.MenuCamera.transform.position - _cameraOffset + new Vector3(0f, 4f, 0f), Quaternion.identity);
            SoundManager.current.PlayFireworksSound();

            for (int i = 0; i < 10; i++)
            {
                _medal.color = new Color(1f, 1f, 1f, 0.1f * i);
                _rectMedal.localScale = new Vector3(2f - (i / 10f), 2f - (i / 10f), 2f - (i / 10f));
                yield return null;
            }

            yield return new WaitForSeconds(1f);

            SoundManager.current.PlayUIWooshSound();
            // Slides the panel off to the right until it is 1500 units past its resting x.
            while (_rect.anchoredPosition.x < _pos.x + 1500f)
            {
                _rect.anchoredPosition += new Vector2(Time.deltaTime * 4000f, 0f);
                yield return null;
            }

            // The reward adds 10 coins, one per frame, with the score sound running during the
            // loop.
            ChallengesManager.current.OnChallengeComplete();
            SoundManager.current.PlayScoreSound(true);
            for (int i = 0; i < 10; i++)
            {
                OnCoinCollect();
                yield return null;
            }

            SoundManager.current.PlayScoreSound(false);
            ChallengeMedal.SetActive(false);

            // Puts the panel back on the left, slides it in again, holds for 2 seconds, slides it
            // out, then hides it and sets its x to 0.
            _rect.anchoredPosition = new Vector2(_pos.x - 1500f, _pos.y);

            SoundManager.current.PlayUIWooshSound();
            while (_rect.anchoredPosition.x < _pos.x)
            {
                _rect.anchoredPosition = new Vector2(Mathf.Clamp(_rect.anchoredPosition.x + Time.deltaTime * 4000f, -2000f, 0f), _rect.anchoredPosition.y);
                yield return null;
            }

            yield return new WaitForSeconds(2f);

            SoundManager.current.PlayUIWooshSound();
            while (_rect.anchoredPosition.x < _pos.x + 1500f)
            {
                _rect.anchoredPosition += new Vector2(Time.deltaTime * 4000f, 0f);
                yield return null;
            }

            CurrentChallengePanel.SetActive(false);
            _rect.anchoredPosition = new Vector2(0f, _rect.anchoredPosition.y);
        }

        // From here Update accepts restart taps, even while the count-up below is still running.
        GameStatus = GameStatuses.SinglePlayerDead;
        yield return new WaitForSeconds(1f);

        GameOverTitle.SetActive(true);

        ShowSettingsButton(true);
        LeaderboardsButton.SetActive(true);
        AchievementsButton.SetActive(true);
        LikeButton.SetActive(true);
        RateButton.SetActive(true);
        HomeButton.SetActive(true);
        ScorePanel.SetActive(true);
        BestScorePanel.SetActive(true);
        _lastBestScore = SessionManager.current.BestScore;

        ScorePanelText.text = "0";
        BestScorePanelText.text = _lastBestScore.ToString();
        NewBestScorePanelText.text = _lastBestScore.ToString();
        TapToRestart.SetActive(true);

        SessionManager.current.OnGameOver(Score);

        if (SessionManager.current.CanUnlockFreeGift())
        {
            OpenGiftBoxNotification.SetActive(true);
        }

        bool _bestScoreBeaten = false;

        SoundManager.current.PlayScoreSound(true);

        // Counts the shown score up one per frame. Example: last best 5 and Score 8 take 8 frames;
        // frames 6, 7 and 8 also write the best texts and swap to the new best panel, and the
        // fireworks follow. With Score 0 the loop does not run and the panel stays at "0".
        for (int i = 1; i <= Score; i++)
        {
            ScorePanelText.text = i.ToString();

            if (i > _lastBestScore)
            {
                _bestScoreBeaten = true;

                BestScorePanelText.text = i.ToString();
                NewBestScorePanelText.text = i.ToString();

                BestScorePanel.SetActive(false);
                NewBestScorePanel.SetActive(true);
            }

            yield return null;
        }

        SoundManager.current.PlayScoreSound(false);
        if (_bestScoreBeaten)
        {
            SoundManager.current.PlayNewBestScoreSound();
            yield return new WaitForSeconds(0.5f);

            Instantiate(FireworksEffect, this.MenuCamera.transform.position - _cameraOffset + new Vector3(0f, 4f, 0f), Quaternion.identity);
            SoundManager.current.PlayFireworksSound();
        }
    }

    /// <summary>
    /// Remembers the current status for CloseGiftBox and sets GiftBox, which makes Update return at
    /// once and LateUpdate stop easing. It then hides the menu, character and game-over UI and
    /// shows the gift box.
    /// </summary>
    public void OpenGiftBox()
    {
        LastGameStatus = GameStatus;
        GameStatus = GameStatuses.GiftBox;

        GiftBoxTitle.SetActive(true);
        TapToRestart.SetActive(false);

        LeftArrow.gameObject.SetActive(false);
        RightArrow.gameObject.SetActive(false);

        GameTitle.SetActive(false);
        OpenGiftBoxButton.SetActive(false);
        PurchaseOnly.SetActive(false);
        SelectCharacterPlayButton.SetActive(false);
        CharacterName.gameObject.SetActive(false);
        BuyButton.SetActive(false);
        CharacterList.SetActive(false);
        Popsies.SetActive(false);

        ShowSettingsButton(false);
        LeaderboardsButton.SetActive(false);
        AchievementsButton.SetActive(false);
        LikeButton.SetActive(false);
        RateButton.SetActive(false);

        HomeButton.SetActive(false);
        ScoreText.gameObject.SetActive(false);
        NewBestScorePanel.SetActive(false);
        ScorePanel.SetActive(false);
        BestScorePanel.SetActive(false);
        GameOverTitle.SetActive(false);
        OpenGiftBoxNotification.SetActive(false);

        SinglePlayer.SetActive(false);
        MultiPlayer.SetActive(false);
        PuzzleMode.SetActive(false);
        ReturnButton.SetActive(false);

        GiftBoxObject.SetActive(true);
        GiftBox.current.UpdateUnlockButton();

        SoundManager.current.PlayButtonTapSound();
    }

    /// <summary>
    /// Restores the saved status. A gift box opened from the menu returns to character selection;
    /// one opened after a game rebuilds the game-over panels and shows the notification again if a
    /// free gift can still be unlocked.
    /// </summary>
    public void CloseGiftBox()
    {
        GameStatus = LastGameStatus;

        SoundManager.current.PlayButtonTapSound();
        GiftBoxObject.SetActive(false);
        GiftBoxTitle.SetActive(false);

        if (LastGameStatus == GameStatuses.Menu)
        {
            OpenCharacterSelection();
        }

        if (LastGameStatus == GameStatuses.SinglePlayerDead)
        {
            ShowSettingsButton(true);
            LeaderboardsButton.SetActive(true);
            AchievementsButton.SetActive(true);
            LikeButton.SetActive(true);
            RateButton.SetActive(true);
            ScorePanel.SetActive(true);
            BestScorePanel.SetActive(true);
            TapToRestart.SetActive(true);
            GameOverTitle.SetActive(true);
            HomeButton.SetActive(true);
            CharacterName.gameObject.SetActive(false);

            if (SessionManager.current.CanUnlockFreeGift())
            {
                OpenGiftBoxNotification.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Saves the current status for CloseChallenges, refreshes the challenge texts, hides the menu
    /// and game-over UI and shows the challenge panels.
    /// </summary>
    public void ShowChallenges()
    {
        RestorePurchaseStatus.text = string.Empty;
        OpenGiftBoxButton.SetActive(false);
        SoundManager.current.PlayButtonTapSound();
        LeftArrow.gameObject.SetActive(false);
        RightArrow.gameObject.SetActive(false);
        LastGameStatus = GameStatus;
        GameStatus = GameStatuses.Challenges;
        UpdateUITexts();

        SelectCharacterButton.SetActive(false);

        GameTitle.SetActive(false);
        TapToPlayText.gameObject.SetActive(false);
        ShowSettingsButton(false);
        LeaderboardsButton.SetActive(false);
        AchievementsButton.SetActive(false);
        LikeButton.SetActive(false);
        RateButton.SetActive(false);
        HomeButton.SetActive(false);
        ScoreText.gameObject.SetActive(false);
        ScorePanel.SetActive(false);
        BestScorePanel.SetActive(false);
        NewBestScorePanel.SetActive(false);
        TapToRestart.SetActive(false);
        GameOverTitle.SetActive(false);
        OpenGiftBoxNotification.SetActive(false);

        SinglePlayer.SetActive(false);
        MultiPlayer.SetActive(false);
        PuzzleMode.SetActive(false);

        ChallengesTitle.SetActive(true);
        CloseChallengesButton.SetActive(true);
        CompletedChallengesPanel.SetActive(true);
        CurrentChallengePanel.SetActive(true);
        ChallengesDescription.SetActive(true);
        ChallengesMedalIcon.SetActive(true);
    }

    /// <summary>
    /// Restores the saved status and the view it came from. For the game-over view the panel
    /// depends on the stored best: with BestScore 12 and Score 12 the new best panel shows, and
    /// otherwise the normal best panel.
    /// </summary>
    public void CloseChallenges()
    {
        SoundManager.current.PlayButtonTapSound();
        GameStatus = LastGameStatus;

        ChallengesTitle.SetActive(false);
        CloseChallengesButton.SetActive(false);
        CompletedChallengesPanel.SetActive(false);
        CurrentChallengePanel.SetActive(false);

        if (LastGameStatus == GameStatuses.Menu)
        {
            GameTitle.SetActive(true);
            TapToPlayText.gameObject.SetActive(true);
            SinglePlayer.SetActive(true);
            MultiPlayer.SetActive(true);
            PuzzleMode.SetActive(true);
            SelectCharacterButton.SetActive(true);
            LeftArrow.gameObject.SetActive(true);
            RightArrow.gameObject.SetActive(true);
        }
        else
        {
            ScorePanel.SetActive(true);

            if (SessionManager.current.BestScore == Score)
            {
                NewBestScorePanel.SetActive(true);
            }
            else
            {
                BestScorePanel.SetActive(true);
            }

            TapToRestart.SetActive(true);
            HomeButton.SetActive(true);
            GameOverTitle.SetActive(true);
        }

        ShowSettingsButton(true);
        LeaderboardsButton.SetActive(true);
        AchievementsButton.SetActive(true);
        LikeButton.SetActive(true);
        RateButton.SetActive(true);

        ChallengesDescription.SetActive(false);
        ChallengesMedalIcon.SetActive(false);
    }

    /// <summary>
    /// Shows a waiting message and asks ShopManager to restore purchases; OnPurchaseRestored
    /// reports the result.
    /// </summary>
    public void RestorePurchases()
    {
        RestorePurchaseStatus.text = "Please wait...";
        ShopManager.current.RestorePurchases();
    }

    /// <summary>
    /// Success shows "Done!", and failure clears the status text.
    /// </summary>
    public void OnPurchaseRestored(bool success)
    {
        if (success)
        {
            RestorePurchaseStatus.text = "Done!";
        }
        else
        {
            RestorePurchaseStatus.text = string.Empty;
        }
    }

    void ShowSettingsButton(bool show)
    {
        this.SettingsButton.gameObject.SetActive(show);
    }

    /// <summary>
    /// Fills the challenge texts from ChallengesManager. Example: 3 completed of 20 reads "3 - 20",
    /// and current challenge 4 reads "Challenge 4".
    /// </summary>
    public void UpdateUITexts()
    {
        CompletedChallengesText.text = ChallengesManager.current.ChallengesCompleted + " - " + ChallengesManager.current.MaxChallenges;
        NextChallengeTitleText.text = "Challenge " + ChallengesManager.current.CurrentChallenge;
        NextChallengeDescriptionText.text = ChallengesManager.current.GetCurrentChallenge();
        NextChallengeProgressText.text = ChallengesManager.current.GetCurrentProgress();
    }

    public void ShowLeaderboards()
    {
        Leaderboards.current.ShowLeaderboards();
    }
}
