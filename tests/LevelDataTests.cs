using Xunit;

public class LevelDataTests : Play
{
	[Theory]
	[InlineData("levels/level_01")]
	[InlineData("levels/level_02")]
	[InlineData("levels/level_03")]
	public void EachShippedLevelLoadsItsRoundsFromEasyToHard(string path)
	{
		LevelData data = LevelData.Load(path);
		Assert.Equal(path.Substring(7), data.ID);
		Assert.Equal(new[] { "easy", "medium", "hard" }, data.Rounds.ConvertAll(r => r.difficulty));
		Assert.True(data.Rounds[2].canBasketMoveHorizontaly);
		foreach (LevelRound round in data.Rounds)
		{
			RoundCondition condition = Assert.Single(round.conditions);
			Assert.Equal("hits", condition.conditionType);
			Assert.True(condition.requiredValue > 0);
			Assert.Equal(0, condition.CurrentValue);
		}
	}
}
