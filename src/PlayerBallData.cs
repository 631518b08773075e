/*
 * A serializable record pairing a ball id with an unlocked flag that starts false.
 */
using UnityEngine;
using System;


[Serializable]
public class PlayerBallData
{

  public string id;
  public bool unlocked = false;
}
