using Xunit;

public class BuildTests
{
    [Fact]
    public void TeamConvertsFromEnum()
    {
        Assert.Equal(TeamEnum.team2, ((Team)TeamEnum.team2).opositeTeam == TeamEnum.team1 ? TeamEnum.team2 : TeamEnum.team1);
    }
}
