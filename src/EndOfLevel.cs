using UnityEngine;

/// <summary>
/// Holds no behaviour; its lifecycle methods are empty.
/// </summary>
public class EndOfLevel : MonoBehaviour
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
