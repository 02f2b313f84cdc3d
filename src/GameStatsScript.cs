/// <summary>
/// The match's counters for both teams. Goal writes the temp goals; CoreGame copies them to the
/// team goals.
/// </summary>
public static class GameStatsScript
{
    public static int ownTeamGoals, otherTeamGoals, ownTempTeamGoals, otherTempTeamGoals;
    public static int ownTeamPasses, otherTeamPasses, ownTeamAttacks, otherTeamAttacks;
    public static int totalOwnPlayerDeaths, totalOpponentDeaths;

    public static void resetValues()
    {
        ownTeamGoals = otherTeamGoals = ownTempTeamGoals = otherTempTeamGoals = 0;
        ownTeamPasses = otherTeamPasses = ownTeamAttacks = otherTeamAttacks = 0;
        totalOwnPlayerDeaths = totalOpponentDeaths = 0;
    }
}
