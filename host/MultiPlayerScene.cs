using UnityEngine;

public static partial class Scenes
{
    public static void MultiPlayer()
    {
        Camera camera;
        Transform c = GameScene(out camera);
        camera.transform.position = new Vector3(6f, 12f, -6f);
        Transform death = Death();
        death.position = new Vector3(6f, -10f, 6f);

        Multiplayer multiplayer = Build.Object("Multiplayer", null, Vector3.zero).AddComponent<Multiplayer>();
        multiplayer.GameCamera = camera.transform;
        multiplayer.FireworksEffect = Prefabs.OneShot;
        multiplayer.PlayerPrefab = Prefabs.MultiPlayerBunny;
        multiplayer.HomeButton = Build.Button("HomeButton", c, false, multiplayer.OnHomeButtonPressed);
        multiplayer.RateButton = Build.Button("RateButton", c, false, multiplayer.OnRateClick);
        multiplayer.LikeButton = Build.Button("LikeButton", c, false, multiplayer.OnLikeClick);
        multiplayer.LeaderboardsButton = Build.Button("LeaderboardsButton", c, false, multiplayer.ShowLeaderboards);
        multiplayer.Dialogue = Build.UI("Dialogue", c, false);
        multiplayer.DialogueText = Build.Text("DialogueText", multiplayer.Dialogue.transform, string.Empty);
        multiplayer.DialogueLoadingImage = Build.UI("DialogueLoadingImage", multiplayer.Dialogue.transform, false);
        multiplayer.DialogueLoading = (RectTransform)Build.UI("DialogueLoading", multiplayer.DialogueLoadingImage.transform).transform;
        multiplayer.CoinsCounter = Build.Text("CoinsCounter", c, string.Empty);
        multiplayer.Results = Build.UI("Results", c, false);
        multiplayer.ResultPlace = Build.Text("ResultPlace", multiplayer.Results.transform, string.Empty, false);
        multiplayer.Prize = Build.UI("Prize", multiplayer.Results.transform, false);
        multiplayer.TapToRestartObject = Build.UI("TapToRestartObject", c, false);
        multiplayer.TapToRestartText = Build.Text("TapToRestartText", multiplayer.TapToRestartObject.transform, string.Empty);
        multiplayer.Crowns = new GameObject[4];
        for (int i = 0; i < multiplayer.Crowns.Length; i++) multiplayer.Crowns[i] = Build.Object("Crowns" + (i + 1), null, new Vector3(6f, 4f, 0f), false);
        multiplayer.Crown = Build.Object("Crown", null, new Vector3(0f, 4f, 0f), false);
        Build.Fill(multiplayer, c, "SurviveText");
    }
}
