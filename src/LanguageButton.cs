/*
 * SetLanguage switches the global Localization language to the LanguageID set on this component.
 */
using UnityEngine;

public class LanguageButton : MonoBehaviour
{
  public string LanguageID;

  public void SetLanguage() {
    Localization.language = LanguageID;
  }
}
