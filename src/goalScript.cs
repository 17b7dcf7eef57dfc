/*
 * Level goal: when Player enters, it snaps the player onto itself, plays its sound, starts a slow
 * winning fade into the scene named by next, and saves the run's bonuses. From then on, Update
 * moves both the goal and the player by direction every frame.
 */
using UnityEngine;


public class goalScript : MonoBehaviour
{
    bool end;
    public Vector3 direction;
    private PlayerScript p;
    public string next;

    void Start()
    {
        end = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (end)
        {
            transform.Translate(direction);
            p.transform.Translate(direction);
        }

    }

    public void OnTriggerEnter2D(Collider2D other) {
        if(other==null){
            return;
        }

        if (other.name == "Player")
        {
            end = true;
            // p is looked up by name, so it is whichever object is named Player, and Update
            // carries that object along.
            p = (PlayerScript)GameObject.Find(other.name).GetComponent(typeof(PlayerScript));
            p.transform.position = this.transform.position;
            p.transform.rotation = this.transform.rotation;
            this.GetComponent<AudioSource>().Play();
            ((Fade)GameObject.Find("Fade").GetComponent(typeof(Fade))).setSpeed(0.02f);
            ((Fade)GameObject.Find("Fade").GetComponent(typeof(Fade))).setNext(next);
            ((Fade)GameObject.Find("Fade").GetComponent(typeof(Fade))).setGagne(true);
            ((Fade)GameObject.Find("Fade").GetComponent(typeof(Fade))).fadeIn();
            PlayerScript player = (PlayerScript)other.gameObject.GetComponent(typeof(PlayerScript));
            // One silent bonus is added for finishing, before debugBonus stores the three slots.
            player.addBonus(false);
            player.debugBonus();
        }
    }
}
