using UnityEngine;

/// <summary>
/// Holds a level ID; the click handler is empty.
/// </summary>
public class UIButtonLevel : MonoBehaviour
{
    public string LevelID;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnClick()
    {
    }
}
