/// <summary>
/// One row of the league table.
/// </summary>
public class leaguaeTeam
{
    public string name;
    public int pointss, matchNumber, win, lose, draw;
    public bool playing, alreadyPlayedWithHost;

    public leaguaeTeam(string name, int pointss, int matchNumber, bool playing, int win, int lose, int draw, bool alreadyPlayedWithHost)
    {
        this.name = name;
        this.pointss = pointss;
        this.matchNumber = matchNumber;
        this.playing = playing;
        this.win = win;
        this.lose = lose;
        this.draw = draw;
        this.alreadyPlayedWithHost = alreadyPlayedWithHost;
    }
}
