// The project's ids file, as the Play Games plug-in generates it; the id is a placeholder.
public static class GPGSIds
{
    public const string leaderboard_leaderboard = "leaderboard_placeholder_id";
}
