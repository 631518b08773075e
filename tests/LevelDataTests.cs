/*
 * Loads the level_02 resource and checks its shape: 30 rounds from easy to hard, each with one
 * hits condition that has a positive target and progress starting at 0.
 */
using Xunit;

public class LevelDataTests : Play
{
	[Fact]
	public void AShippedLevelLoadsThirtyRoundsFromEasyToHard()
	{
		LevelData data = LevelData.Load("levels/level_02");
		Assert.Equal("level_02", data.ID);
		Assert.Equal(30, data.Rounds.Count);
		Assert.Equal("easy", data.Rounds[0].difficulty);
		Assert.Equal("hard", data.Rounds[29].difficulty);
		Assert.True(data.Rounds[29].canBasketMoveVerticaly);
		foreach (LevelRound round in data.Rounds)
		{
			RoundCondition condition = Assert.Single(round.conditions);
			Assert.Equal("hits", condition.conditionType);
			Assert.True(condition.requiredValue > 0);
			Assert.Equal(0, condition.CurrentValue);
		}
	}
}
