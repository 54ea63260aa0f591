using System;
using UnityEngine;
using UnityEngine.UI;
using Elreno.Adrotator;

/// <summary>
/// One builder a scene, making and wiring its objects as the scene file would: objects are named
/// after the fields they fill and start active or inactive as their screen first shows them.
/// </summary>
public static partial class Scenes
{
    public static void Loading()
    {
        Build.Object("LoadingScreen", null, Vector3.zero).AddComponent<LoadingScreen>();
        Camera();
    }

    static Camera Camera()
    {
        GameObject camera = Build.Object("Main Camera", null, new Vector3(0f, 8f, -10f), true, "MainCamera");
        camera.transform.rotation = Quaternion.Euler(38f, 0f, 0f);
        return camera.AddComponent<Camera>();
    }

    /// <summary>
    /// What every game scene holds: its canvas (returned), SoundManager, PoolManager and camera.
    /// </summary>
    static Transform GameScene(out Camera camera)
    {
        Transform canvas = Build.UI("Canvas", null).transform;
        SoundManager();
        PoolManager();
        camera = Camera();
        return canvas;
    }

    static SoundManager SoundManager()
    {
        GameObject go = Build.Object("SoundManager", null, Vector3.zero);
        go.AddComponent<AudioSource>().clip = Clip("ScoreSound");
        go.AddComponent<AudioSource>().clip = Clip("UIWooshSound");
        SoundManager sound = go.AddComponent<SoundManager>();
        Build.Fill(sound, go.transform);
        return sound;
    }

    static AudioClip Clip(string name)
    {
        AudioClip clip = new AudioClip();
        clip.name = name;
        return clip;
    }

    static void PoolManager()
    {
        PoolManager pool = Build.Object("PoolManager", null, Vector3.zero).AddComponent<PoolManager>();
        pool.BrickPrefabs = Prefabs.Bricks;
        pool.DestroyEffectPrefabs = Prefabs.Effects;
    }

    static Transform Death()
    {
        GameObject death = Build.Block("Death", null, new Vector3(0f, -100f, 0f), "Death", true);
        death.transform.localScale = new Vector3(200f, 1f, 200f);
        return death.transform;
    }

    static MenuBunny MenuBunny(Transform anchor)
    {
        GameObject bunny = Build.Object("MenuBunny", anchor, new Vector3(0f, 2f, 0f));
        bunny.AddComponent<Rigidbody>();
        bunny.AddComponent<BoxCollider>().size = new Vector3(0.6f, 0.6f, 0.6f);
        MenuBunny menuBunny = bunny.AddComponent<MenuBunny>();
        menuBunny._parachuete = Build.Object("Parachute", bunny.transform, new Vector3(0f, 1f, 0f), false).transform;
        menuBunny.Clouds = new Transform[0];
        return menuBunny;
    }

    public static void Menu()
    {
        // The persistent managers; copies made by a later load of this scene remove themselves.
        SessionManager session = Build.Object("SessionManager", null, Vector3.zero).AddComponent<SessionManager>();
        session.CharacterPrefabs = Prefabs.Characters;
        session.LockedCharacterPrefabs = Prefabs.LockedCharacters;
        session.PurchaseOnlyCharacters = new GameObject[] { Prefabs.Characters[Prefabs.Characters.Length - 1] };
        Build.Object("ChallengesManager", null, Vector3.zero).AddComponent<ChallengesManager>();
        GameObject music = Build.Object("MusicManager", null, Vector3.zero);
        music.AddComponent<AudioSource>().clip = Clip("Music");
        music.AddComponent<MusicManager>();
        Build.Object("ShopManager", null, Vector3.zero).AddComponent<ShopManager>();
        Build.Object("Leaderboards", null, Vector3.zero).AddComponent<Leaderboards>();

        GameObject rotator = Build.Object("AdRotator", null, Vector3.zero);
        rotator.AddComponent<MyAdRotator>();
        AdRotatorConfig config = rotator.AddComponent<AdRotatorConfig>();
        config.ConfigURL = Environment.GetEnvironmentVariable("GAME_AD_CONFIG_URL") ?? string.Empty;
        rotator.AddComponent<Admob>();
        rotator.AddComponent<AmazonAds>();
        rotator.AddComponent<FacebookAds>();
        rotator.AddComponent<UnityAds>();
        config.ChartboostObj = Build.Object("ChartboostObj", rotator.transform, Vector3.zero, false);
        config.ChartboostObj.AddComponent<ChartboostAds>();

        GameObject canvas = Build.UI("Canvas", null);
        SoundManager sound = SoundManager();
        PoolManager();
        GameManager game = Build.Object("GameManager", null, Vector3.zero).AddComponent<GameManager>();
        game.Death = Death();
        Camera camera = Camera();

        Transform[] clouds = new Transform[3];
        for (int i = 0; i < clouds.Length; i++)
        {
            clouds[i] = Build.Object("Cloud", null, new Vector3(-3f + 3f * i, 2f + i, 4f)).transform;
            clouds[i].localScale = new Vector3(1f + 0.5f * i, 1f, 1f);
            clouds[i].gameObject.AddComponent<Cloud>();
        }

        // The three modes: endless, multiplayer and puzzle, each with its own bunny.
        GameObject single = Build.Object("SinglePlayer", null, Vector3.zero);
        Build.Block("SinglePlayerLand", single.transform, Vector3.zero, "SinglePlayerLand");
        MenuBunny singleBunny = MenuBunny(single.transform);
        singleBunny._camera = camera.transform;
        singleBunny.Clouds = clouds;
        GameObject arrow = Build.Object("Arrow", null, Vector3.zero, false);
        arrow.AddComponent<SpriteRenderer>().sharedMaterial = new Material();
        singleBunny.Arrow = arrow.transform;
        singleBunny.ArrowGameObject = arrow;
        singleBunny.TutorialText = Build.Text("TutorialText", canvas.transform, string.Empty);

        GameObject multi = Build.Object("MultiPlayer", null, new Vector3(4f, 0f, -4f));
        Vector3[] ring = { new Vector3(0, 0, 0), new Vector3(0, 0, -1), new Vector3(0, 0, -2), new Vector3(1, 0, -2), new Vector3(2, 0, -2), new Vector3(2, 0, -1), new Vector3(2, 0, 0), new Vector3(1, 0, 0) };
        foreach (Vector3 p in ring) Build.Block("MultiPlayerLand", multi.transform, p, "MultiPlayerLand");
        MenuBunny multiBunny = MenuBunny(multi.transform);

        GameObject puzzle = Build.Object("PuzzleMode", null, new Vector3(-4f, 0f, 4f));
        Build.Block("Right", puzzle.transform, new Vector3(0, 0, 0), "Navigation Brick");
        Build.Block("Up", puzzle.transform, new Vector3(1, 0, 0), "Navigation Spring");
        Build.Block("Left", puzzle.transform, new Vector3(1, 0, 2), "Navigation Brick");
        Build.Block("Down", puzzle.transform, new Vector3(0, 0, 2), "Navigation Spring");
        MenuBunny puzzleBunny = MenuBunny(puzzle.transform);

        // The menu's screen.
        UIManager ui = Build.Object("UIManager", null, Vector3.zero).AddComponent<UIManager>();
        Transform c = canvas.transform;
        ui.MenuCamera = camera;
        ui.SinglePlayer = single;
        ui.MultiPlayer = multi;
        ui.PuzzleMode = puzzle;
        ui.SinglePlayerCharacter = singleBunny.gameObject;
        ui.MultiPlayerCharacter = multiBunny.gameObject;
        ui.PuzzlePlayerCharacter = puzzleBunny.gameObject;
        ui.FireworksEffect = Prefabs.OneShot;
        ui.GameModeText = Build.Text("GameModeText", c, "TAP For Endless");
        ui.CoinsText = Build.Text("CoinsText", c, "0");
        ui.ScoreText = Build.Text("ScoreText", c, "0", false);
        ui.TapToPlayText = Build.Text("TapToPlayText", c, "Tap To Play");
        ui.RightArrow = (RectTransform)Build.Button("RightArrow", c, true, ui.OnRightArrowClick).transform;
        ui.LeftArrow = (RectTransform)Build.Button("LeftArrow", c, true, ui.OnLeftArrowClick).transform;
        ui.SettingsButton = Build.Button("SettingsButton", c, true, ui.OnSettingsClick).GetComponent<Image>();
        ui.SoundOnOffButton = Build.Button("SoundOnOffButton", c, false, sound.OnSoundClick).GetComponent<Image>();
        ui.MusicOnOffButton = Build.Button("MusicOnOffButton", c, false, sound.OnMusicClick).GetComponent<Image>();
        sound.SoundIcon = ui.SoundOnOffButton;
        sound.MusicIcon = ui.MusicOnOffButton;
        ui.LikeButton = Build.Button("LikeButton", c, true, ui.OnLikeClick);
        ui.RateButton = Build.Button("RateButton", c, true, ui.OnRateClick);
        ui.LeaderboardsButton = Build.Button("LeaderboardsButton", c, true, ui.ShowLeaderboards);
        ui.AchievementsButton = Build.Button("AchievementsButton", c, true, ui.ShowChallenges);
        ui.CloseChallengesButton = Build.Button("CloseChallengesButton", c, false, ui.CloseChallenges);
        ui.HelpButton = Build.Button("HelpButton", c, true, () => GameManager.current.ShowTutorial());
        ui.RestorePurchasesButton = Build.Button("RestorePurchasesButton", c, true, ui.RestorePurchases);
        ui.HomeButton = Build.Button("HomeButton", c, false, () => GameManager.current.LoadMenu());
        ui.SelectCharacterButton = Build.Button("SelectCharacterButton", c, true, ui.OpenCharacterSelection);
        ui.ReturnButton = Build.Button("ReturnButton", c, false, ui.CloseCharacterSelection);
        ui.BuyButton = Build.Button("BuyButton", c, false, () => CharacterSelection.current.OnBuyClick());
        ui.SelectCharacterPlayButton = Build.Button("SelectCharacterPlayButton", c, false, () => CharacterSelection.current.OnPlayClick());
        ui.OpenGiftBoxButton = Build.Button("OpenGiftBoxButton", c, false, ui.OpenGiftBox);
        ui.OpenGiftBoxNotification = Build.Button("OpenGiftBoxNotification", c, false, ui.OpenGiftBox);
        ui.RestorePurchaseStatus = Build.Text("RestorePurchaseStatus", c, string.Empty);
        ui.CharacterName = Build.Text("CharacterName", c, string.Empty, false);

        GameObject scorePanel = Build.UI("ScorePanel", c, false);
        ui.ScorePanel = scorePanel;
        ui.ScorePanelText = Build.Text("ScorePanelText", scorePanel.transform, "0");
        ui.BestScorePanel = Build.UI("BestScorePanel", c, false);
        ui.BestScorePanelText = Build.Text("BestScorePanelText", ui.BestScorePanel.transform, "0");
        ui.NewBestScorePanel = Build.UI("NewBestScorePanel", c, false);
        ui.NewBestScorePanelText = Build.Text("NewBestScorePanelText", ui.NewBestScorePanel.transform, "0");

        ui.CompletedChallengesPanel = Build.UI("CompletedChallengesPanel", c, false);
        ui.CompletedChallengesText = Build.Text("CompletedChallengesText", ui.CompletedChallengesPanel.transform, string.Empty);
        ui.CurrentChallengePanel = Build.UI("CurrentChallengePanel", c, false);
        Transform current = ui.CurrentChallengePanel.transform;
        ui.NextChallengeTitleText = Build.Text("NextChallengeTitleText", current, string.Empty);
        ui.NextChallengeDescriptionText = Build.Text("NextChallengeDescriptionText", current, string.Empty);
        ui.NextChallengeProgressText = Build.Text("NextChallengeProgressText", current, string.Empty);
        ui.ChallengeMedal = Build.UI("ChallengeMedal", current, false);
        ui.ChallengeMedal.AddComponent<Image>();
        Build.Fill(ui, c, "Splash", "GiftBoxTitle", "Popsies", "PurchaseOnly", "GameOverTitle", "FreeCharacterPanel", "TapToRestart",
            "ChallengesTitle", "ChallengesMedalIcon", "ChallengesDescription");

        // The character carousel, off until SelectCharacterButton opens it.
        ui.CharacterList = Build.Object("CharacterList", null, Vector3.zero, false);
        CharacterSelection selection = ui.CharacterList.AddComponent<CharacterSelection>();
        selection._camera = camera;
        selection._slider = Build.Object("Slider", ui.CharacterList.transform, Vector3.zero).transform;
        selection._characterName = ui.CharacterName;
        selection.PlayButton = ui.SelectCharacterPlayButton;
        selection.BuyButton = ui.BuyButton;
        selection.PurchaseOnly = ui.PurchaseOnly;
        selection.ReturnButton = ui.ReturnButton;
        selection.OpenGiftBoxButton = ui.OpenGiftBoxButton;
        selection.FireworksPrefab = Prefabs.OneShot;
        selection.ConfettiPrefab = Prefabs.OneShot;
        selection.PurchaseStatus = Build.UI("PurchaseStatus", c, false);
        selection.PurchaseStatusText = Build.Text("PurchaseStatusText", selection.PurchaseStatus.transform, string.Empty);

        // The gift box, off until OpenGiftBoxButton opens it.
        ui.GiftBoxObject = Build.Object("GiftBoxObject", null, new Vector3(0f, -1f, 0f), false);
        GiftBox box = ui.GiftBoxObject.AddComponent<GiftBox>();
        box._camera = camera.transform;
        box.BoxOpenEffectPrefab = Prefabs.OneShot;
        box.FirewordsEffectPrefab = Prefabs.OneShot;
        box.PopEffectPrefab = Prefabs.OneShot;
        box.OpenBoxButton = Build.Button("OpenBoxButton", c, false, box.OpenBox).GetComponent<Button>();
        box.CloseGiftBoxButton = Build.Button("CloseGiftBoxButton", c, false, ui.CloseGiftBox);
        box.PlayButton = Build.Button("PlayButton", c, false, box.OnPlayButton);
        box.CharacterName = Build.Text("CharacterName", c, string.Empty, false);
        box.UnlockBoxCost = Build.Text("UnlockBoxCost", box.OpenBoxButton.transform, "200");
        box.UIImages = new Image[] { box.OpenBoxButton.GetComponent<Image>(), Build.UI("CoinIcon", box.OpenBoxButton.transform).AddComponent<Image>() };
        box.AllGiftsUnlocked = Build.UI("AllGiftsUnlocked", c, false);
        box.Handle = Build.Object("Handle", ui.GiftBoxObject.transform, new Vector3(0f, 1f, 0f)).transform;
        box.Lead = Build.Object("Lead", ui.GiftBoxObject.transform, new Vector3(0f, 0.5f, 0f)).transform;
        box.BoxBody = Build.Object("BoxBody", ui.GiftBoxObject.transform, Vector3.zero);
    }
}
