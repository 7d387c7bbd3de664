using UnityEngine;

/// <summary>
/// Scene component that does nothing.
/// </summary>
public class DefaultGame : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
