/*
 * Checks that PlayerData reads and writes its pipe-separated profile string, and that purchases
 * spend coins only on items not yet owned that the coins can cover. Each test first loads the same
 * Profile string into the PlayerData singleton, so both start from 120 coins, two levels and two
 * boards.
 */
using Xunit;

public class ProfileTests : Play
{
	/// <summary>
	/// Fields are separated by "|" and values by ":"; the round-trip assert compares whole strings,
	/// so this field order must be the order ToString writes. "sound_on:0" is read as sound off.
	/// </summary>
	private const string Profile = "levels:level_suburbs:level_downtown|purchased_boards:board_default:whitey|purchased_balls:ball_standard|selected_board:whitey|selected_ball:ball_standard|sound_on:0|music_on:1|language:Spanish|coins:120|tutorial_complete";

	[Fact]
	public void FromStringAndToStringAgree()
	{
		PlayerData.Instance.FromString(Profile);
		Assert.Equal(Profile, PlayerData.Instance.ToString());
		Assert.Equal(120, PlayerData.Instance.Coins);
		Assert.False(PlayerData.Instance.IsSoundOn);
		Assert.Equal("whitey", PlayerData.Instance.EquipedBoard);
		Assert.Equal(2, PlayerData.Instance.LevelsPurchased.Count);
	}

	[Fact]
	public void PurchasesSpendCoinsOnlyForNewItemsTheyCanPay()
	{
		PlayerData.Instance.FromString(Profile);
		// 120 - 100 leaves the 20 coins checked next, and the bought ball becomes the equipped
		// one.
		Assert.True(PlayerData.Instance.PurchaseBall("ball_street", 100));
		Assert.Equal(20, PlayerData.Instance.Coins);
		Assert.Equal("ball_street", PlayerData.Instance.EquipedBall);

		// A price of 21 against 20 coins is refused, and neither the coins nor the board list
		// change.
		Assert.False(PlayerData.Instance.PurchaseBoard("celtic", 21));
		Assert.Equal(20, PlayerData.Instance.Coins);
		Assert.Equal(2, PlayerData.Instance.BoardsPurchased.Count);

		// An item already owned is refused, and its price is not taken.
		Assert.False(PlayerData.Instance.PurchaseLevel("level_downtown", 20, GameMode.Arcade));
		Assert.False(PlayerData.Instance.PurchaseBall("ball_street", 10));
		Assert.False(PlayerData.Instance.PurchaseBoard("whitey", 10));
		Assert.Equal(20, PlayerData.Instance.Coins);
		Assert.Equal(2, PlayerData.Instance.LevelsPurchased.Count);

		// A free level goes through with 20 coins; after LoadFromDisk the count is still three, so
		// the purchase was stored where LoadFromDisk reads.
		Assert.True(PlayerData.Instance.PurchaseLevel("level_rooftop", 0, GameMode.Arcade));
		PlayerData.Instance.LoadFromDisk();
		Assert.Equal(3, PlayerData.Instance.LevelsPurchased.Count);
	}
}
