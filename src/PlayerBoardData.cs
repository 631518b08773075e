/*
 * A serializable record pairing a board id with an unlocked flag that starts false.
 */
using UnityEngine;
using System;


[Serializable]
public class PlayerBoardData
{

  public string id;
  public bool unlocked = false;
}
