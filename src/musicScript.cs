/*
 * Same keep-first, destroy-duplicates pattern, using its own static field separate from musMenu's.
 */
using UnityEngine;

public class musicScript : MonoBehaviour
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
}
