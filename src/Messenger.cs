using System;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Callback delegates taking zero to three typed arguments, told apart by generic arity.
/// </summary>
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
