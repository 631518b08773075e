using UnityEngine;

/// <summary>
/// A back button whose show and hide methods are empty.
/// </summary>
public class BackButton : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    public void ShowButton()
    {

    }

    public void HideButton()
    {

    }
}
