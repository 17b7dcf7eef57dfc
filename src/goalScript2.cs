/*
 * Goal trigger that plays its sound when Player enters, starts a winning fade to Level2, then adds
 * a silent bonus and saves the bonuses through debugBonus.
 */
using UnityEngine;

public class  goalScript2: MonoBehaviour
{
    public void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name == "Player")
        {
            // With speed set to 0.02, the darkening moves by 0.01 per frame, so about 100 frames
            // pass before the next scene loads.
            this.GetComponent<AudioSource>().Play();
            ((Fade)GameObject.Find("Fade").GetComponent(typeof(Fade))).setSpeed(0.02f);
            ((Fade)GameObject.Find("Fade").GetComponent(typeof(Fade))).setNext("Level2");
            ((Fade)GameObject.Find("Fade").GetComponent(typeof(Fade))).setGagne(true);
            ((Fade)GameObject.Find("Fade").GetComponent(typeof(Fade))).fadeIn();
            PlayerScript p = (PlayerScript)other.gameObject.GetComponent(typeof(PlayerScript));
            p.addBonus(false);
            p.debugBonus();
        }
    }
}
