/// <summary>
/// The world map's challenges; CoreLevels.SetLevelValues fills one Level for each team of a
/// continent.
/// </summary>
public class LevelManager
{
    public class Level
    {
        /// <summary>Where the match clock starts, in ticks of 5400 for the whole match.</summary>
        public int startTime;
        public int ownGoals, opponentGoals;
        public int matchGoal;
        /// <summary>2 when the challenge starts in the second half.</summary>
        public int isHalf;
        public string statement, challengeType;
        public bool levelUnlocked;

        public Level(int startTime, int ownGoals, int opponentGoals, bool flag, int matchGoal, int isHalf, string statement, string challengeType, bool levelUnlocked)
        {
            this.startTime = startTime;
            this.ownGoals = ownGoals;
            this.opponentGoals = opponentGoals;
            this.matchGoal = matchGoal;
            this.isHalf = isHalf;
            this.statement = statement;
            this.challengeType = challengeType;
            this.levelUnlocked = levelUnlocked;
        }
    }
}
