/*
 * Drives Achieve through its public calls and checks three things: values move only toward each
 * property's goal unless the clamp is ignored, achievements unlock once their properties are
 * active, and tags limit which properties are checked and reset.
 */
using Achievements;
using Xunit;

public class AchieveTests : Play
{
	private readonly Achieve _achieve = new Achieve();

	[Fact]
	public void ValuesMoveOnlyTowardTheGoalUnlessTheClampIsIgnored()
	{
		_achieve.defineProperty("up", 0, Achieve.ACTIVE_IF_GREATER_THAN, 10);
		_achieve.defineProperty("down", 10, Achieve.ACTIVE_IF_LESS_THAN, 3);
		// Going from 5 to 3 moves away from a goal above 10, so the 3 is dropped. Likewise down
		// goes from 10 to 6, and adding 2 to reach 8 is dropped.
		_achieve.setValue("up", 5);
		_achieve.setValue("up", 3);
		_achieve.addValue("down", -4);
		_achieve.addValue("down", 2);
		Assert.Equal(5, _achieve.getValue("up"));
		Assert.Equal(6, _achieve.getValue("down"));
		_achieve.setValue("up", 2, true);
		Assert.Equal(2, _achieve.getValue("up"));
		_achieve.setValue(new[] { "up", "down" }, 4, true);
		Assert.Equal(4, _achieve.getValue("up"));
		Assert.Equal(4, _achieve.getValue("down"));
	}

	[Fact]
	public void AchievementsUnlockOnceWhenActiveAndCompleteAtTheThreshold()
	{
		_achieve.defineProperty("score", 0, ">", 1000, "ID_SCORE");
		_achieve.defineAchievement("ScoreKiller", new[] { "score" });
		// With a strict greater-than, 1000 is not active, so nothing unlocks, yet the test still
		// expects it counted as completed.
		_achieve.setValue("score", 1000, true);
		Assert.Null(_achieve.checkAchievements());
		Assert.Single(_achieve.checkCompletedAchievements());

		_achieve.setValue("score", 1001, true);
		Assert.Equal("ScoreKiller", _achieve.checkAchievements()[0].name);
		// A second check gives null because ScoreKiller is already unlocked.
		Assert.Null(_achieve.checkAchievements());
		Assert.Single(_achieve.checkCompletedAchievements());
	}

	[Fact]
	public void TagsFilterChecksAndResets()
	{
		_achieve.defineProperty("tagged", 0, ">", 1, null, new[] { "round" });
		_achieve.defineProperty("plain", 0, ">", 1);
		_achieve.defineAchievement("Tagged", new[] { "tagged" });
		_achieve.defineAchievement("Plain", new[] { "plain" });
		_achieve.setValue("tagged", 5);
		_achieve.setValue("plain", 5);

		Assert.Equal("Tagged", Assert.Single(_achieve.checkAchievements(new[] { "round" })).name);
		Assert.Equal("Tagged", Assert.Single(_achieve.checkCompletedAchievements(new[] { "round" })).name);
		_achieve.resetProperties(new[] { "round" });
		Assert.Equal(0, _achieve.getValue("tagged"));
		Assert.Equal(5, _achieve.getValue("plain"));
	}
}
