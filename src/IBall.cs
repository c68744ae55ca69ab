using UnityEngine;

/// <summary>
/// Base type for balls; it adds no behaviour of its own.
/// </summary>
public class IBall : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
