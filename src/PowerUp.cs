using UnityEngine;

/// <summary>
/// A power-up type and whether it is in effect.
/// </summary>
public class PowerUp {
	public PowerUpType Type;
	public bool Active;

	public PowerUp(PowerUpType type) {
		Type = type;
	}
}
