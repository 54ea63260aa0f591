/// <summary>
/// Holds string constants named after achievements and leaderboards; being const, each value is
/// compiled into every place that reads it, so changing one means rebuilding those callers.
/// </summary>
public static class GPGSIDs 
{
    public const string achievement_destroy_25_blocks = "ACHIEVEMENT_ID_PLACEHOLDER_1";
    public const string leaderboard_single_player = "LEADERBOARD_ID_PLACEHOLDER_1";
    public const string achievement_collect_5_coins_in_one_game = "ACHIEVEMENT_ID_PLACEHOLDER_2";
    public const string leaderboard_multiplayer = "LEADERBOARD_ID_PLACEHOLDER_2";
    public const string achievement_somersault_25_times = "ACHIEVEMENT_ID_PLACEHOLDER_3";
    public const string achievement_destroy_10_blocks_in_one_game = "ACHIEVEMENT_ID_PLACEHOLDER_4";
    public const string achievement_destroy_25_rocks_in_one_game = "ACHIEVEMENT_ID_PLACEHOLDER_5";
}
