/*
 * Checks that a Messenger listener runs on each broadcast until it is removed, so two broadcasts
 * around a removal count one call.
 */
using Xunit;

public class MessengerTests : Play
{
	[Fact]
	public void ListenersAreCalledUntilRemoved()
	{
		int calls = 0;
		Callback listener = () => calls++;
		Messenger.AddListener(GameEvent.TOGGLE_MUSIC, listener);
		Messenger.Broadcast(GameEvent.TOGGLE_MUSIC);
		Messenger.RemoveListener(GameEvent.TOGGLE_MUSIC, listener);
		Messenger.Broadcast(GameEvent.TOGGLE_MUSIC);
		Assert.Equal(1, calls);
	}
}
