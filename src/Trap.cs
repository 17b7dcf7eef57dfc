/*
 * Hazard that reacts to a trigger entry or a physical collision by the object named Player. Either
 * way, it tells the Fade object to reload the current scene as a loss and destroys the player.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Trap : MonoBehaviour
{

    public void OnTriggerEnter2D(Collider2D other) {
        if(other.name!="Player"){
            return;
        }
        GameObject g = GameObject.Find("Fade");
        Scene actuelle = SceneManager.GetActiveScene();
        ((Fade)g.GetComponent(typeof(Fade))).setNext(actuelle.name);
        ((Fade)g.GetComponent(typeof(Fade))).setGagne(false);
        ((Fade)g.GetComponent(typeof(Fade))).fadeIn();
        // The player is destroyed after fadeIn, so the Fade object keeps running until the reload.
        Destroy(other.gameObject);
    }

    /// <summary>
    /// Same steps as the trigger handler, for solid colliders; here the name comes from the
    /// colliding transform.
    /// </summary>
    public void OnCollisionEnter2D(Collision2D other) {
        if(other.transform.name != "Player"){
            return;
        }
        GameObject g = GameObject.Find("Fade");
        Scene actuelle = SceneManager.GetActiveScene();
        ((Fade)g.GetComponent(typeof(Fade))).setNext(actuelle.name);
        ((Fade)g.GetComponent(typeof(Fade))).setGagne(false);
        ((Fade)g.GetComponent(typeof(Fade))).fadeIn();
        Destroy(other.gameObject);
    }
    
}
