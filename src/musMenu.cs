/*
 * Keeps one music object alive across scene loads: the first instance is stored in a static field,
 * and any later instance is destroyed in Awake.
 */
using UnityEngine;

public class musMenu : MonoBehaviour
{
    private static GameObject music;
    private void Awake() {
        DontDestroyOnLoad(transform.gameObject);
        if(music==null){
            music=gameObject;
        }else{
            Destroy(gameObject);
        }
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
