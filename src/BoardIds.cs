/*
 * Groups string constants used as board ids; each constant's value is its own name in lowercase
 * snake case.
 */
using UnityEngine;


public class BoardIds {
  public const string WHITEY = "whitey";
  public const string RED_DEVIL = "red_devil";
  public const string SUPERSTAR = "superstar";
  public const string DIVERSITY = "diversity";
  public const string TRIPPY_HIPPIE = "trippy_hippie";
  public const string AFRICA = "africa";
  public const string CELTIC = "celtic";
}
