/*
 * Laser that kills the player on contact by destroying it and fading back into the current scene.
 * Activation switches the laser off for a number of frames, which Update counts down.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class Laser : MonoBehaviour
{
    public int time=300;
    private int tic = 0;
    public void OnTriggerEnter2D(Collider2D other) {
        if(other.name=="Player"){
            GameObject g = GameObject.Find("Fade");
            // The active scene's name becomes the next scene, so the level restarts after the
            // losing fade.
            Scene actuelle = SceneManager.GetActiveScene();
            ((Fade)g.GetComponent(typeof(Fade))).setGagne(false);
            ((Fade)g.GetComponent(typeof(Fade))).setNext(actuelle.name);
            ((Fade)g.GetComponent(typeof(Fade))).fadeIn();
            Destroy(other.gameObject);
        }
    }

    public void Activation() {
        GetComponent<Renderer>().enabled = false;
        GetComponent<Collider2D>().enabled = false;
        // This counts Update frames, not seconds: the default of 300 at 60 frames per second gives
        // five seconds off. A new call restarts the countdown.
        tic = time;
    }
    public void Update() {
        if(tic!=0){
            tic--;
            if(tic==0){
                GetComponent<Renderer>().enabled = true;
                GetComponent<Collider2D>().enabled = true;
            }
        }
    }
}
