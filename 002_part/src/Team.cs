/*
 * Wraps each TeamEnum value in one shared Team instance and converts implicitly both ways between
 * the two. Players, count, kills and allDead are recomputed from the game's player list on every
 * access, not cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class Team
{
    public TeamEnum team;
    public static string[] teamStrings = Enum.GetNames(typeof(TeamEnum));
    /// <summary>
    /// Each index equals the enum's integer value, so the implicit operator below finds a team by
    /// casting.
    /// </summary>
    public static Team[] teams = new Team[teamStrings.Length].Fill(i => new Team {team = (TeamEnum)i});
    public int score;
    /// <summary>
    /// Both is a separate instance outside teams, and its team field keeps the enum's zero value.
    /// </summary>
    public static Team Both = new Team();

    public int id
    {
        get {
            return (int)(TeamEnum)this;
        }
    }

    public static implicit operator Team(TeamEnum t)
    {
        return teams[(int)t];
    }

    public static implicit operator TeamEnum(Team t)
    {
        // A null Team converts to the enum's zero value instead of throwing.
        if(t == null) return 0;
        return t.team;
    }

    public bool allDead
    {
        get {
            // This is true for a team with no players, because All over an empty sequence returns
            // true.
            return players.All(a => a.dead || a.zombie);
        }
    }

    public TeamEnum opositeTeam
    {
        get {
            // Only team1 and team2 swap, and any other value maps to itself.
            return team == TeamEnum.team2 ? TeamEnum.team1 : team == TeamEnum.team1 ? TeamEnum.team2 : team;
        }
    }

    public int kills
    {
        get {
            return players.Sum(a => a.Kills);
        }
    }

    public IEnumerable<Player> players
    {
        get {
            return bs._Game.playersAll.Where(a => a.team == team);
        }
    }

    public bool myTeam
    {
        get { return bs._Player.team == team; }
    }

    public int count
    {
        get {
            return players.Count();
        }
    }

    public override string ToString()
    {
        // In TDM the label is relative to the local player's team, not the team's own name.
        if(GameTypes.TDM)
            return Base.Tr(myTeam ? "Our Team " : "Enemy Team ");
        return Base.Tr(team.ToStringC());
    }
}
