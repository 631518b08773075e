/*
 * A string-keyed event bus: the handlers for each name are merged into one multicast delegate in a
 * shared static table, and a broadcast runs that delegate only when its type matches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public delegate void Callback();

public delegate void Callback<T>(T arg1);

public delegate void Callback<T, U>(T arg1, U arg2);

public delegate void Callback<T, U, V>(T arg1, U arg2, V arg3);

public enum MessengerMode {
	DONT_REQUIRE_LISTENER,
	REQUIRE_LISTENER
}

public enum PowerUpType{
	DoublePoints, WiderHoop, AdditionalMultiplier, AdditionalBall,AdditionalTime
}

/// <summary>
/// Hands an event to every listener added under its name. An event nobody listens to does nothing.
/// </summary>
public static class Messenger {
	/// <summary>
	/// Internal, so that Messenger&lt;T, U&gt; can read this same table.
	/// </summary>
	internal static Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();

	public static void AddListener(string eventType, Callback handler) {
		Delegate d;
		eventTable.TryGetValue(eventType, out d);
		// d is null for a new name, and Delegate.Combine(null, handler) returns the handler
		// itself; a handler added twice runs twice.
		eventTable[eventType] = Delegate.Combine(d, handler);
	}

	public static void RemoveListener(string eventType, Callback handler) {
		Delegate d;
		if (eventTable.TryGetValue(eventType, out d)) {
			// When the last handler is removed, Remove returns null and the name stays mapped to
			// null.
			eventTable[eventType] = Delegate.Remove(d, handler);
		}
	}

	public static void Broadcast(string eventType) {
		Delegate d;
		// The check fails for a null entry or a delegate of another type, so the broadcast does
		// nothing.
		if (eventTable.TryGetValue(eventType, out d) && d is Callback) {
			((Callback)d)();
		}
	}
}

public static class Messenger<T, U> {
	public static void Broadcast(string eventType, T arg1, U arg2) {
		Delegate d;
		// Only a Callback<T, U> with exactly these type arguments is run.
		if (Messenger.eventTable.TryGetValue(eventType, out d) && d is Callback<T, U>) {
			((Callback<T, U>)d)(arg1, arg2);
		}
	}
}
