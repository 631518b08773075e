using UnityEngine;

/// <summary>
/// A HUD ball marker that holds only an index.
/// </summary>
public class HUDBall : MonoBehaviour
{
    public int Index;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
