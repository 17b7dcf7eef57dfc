using UnityEngine;

public class Papyrus : MonoBehaviour
{
    public int delay;
    public Vector3 movement;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Slides by movement each frame for delay frames, then stops.
        if(delay > 0) {
            delay--;
            transform.Translate(movement);
        }
    }
}
