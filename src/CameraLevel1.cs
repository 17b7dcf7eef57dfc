/*
 * Each Fire1 press moves this camera onto Background2 or Background in turn. It also flips the
 * focus flag on both Player and Player2, and PlayerScript reads that flag to decide whether an
 * object responds to input.
 */
using UnityEngine;

public class CameraLevel1 : MonoBehaviour
{
    /// <summary>
    /// True while the next press targets Background2; it starts true, so the first press goes
    /// there.
    /// </summary>
    private bool etat=true;
    // Update is called once per frame
    private void Update()
    {
        if (Input.GetButtonDown("Fire1")) {
            GameObject g;
            if (etat)
            {
                g = GameObject.Find("Background2");
            }
            else
            {
                g = GameObject.Find("Background");
            }
            // The whole position is copied, including z, so the camera takes the background
            // object's depth.
            transform.position = g.transform.position;
            etat = !etat;
            GameObject p;
            p = GameObject.Find("Player");
            PlayerScript p1 = (PlayerScript)p.GetComponent(typeof(PlayerScript));
            p1.focus = !p1.focus;
            p = GameObject.Find("Player2");
            p1 = (PlayerScript)p.GetComponent(typeof(PlayerScript));
            p1.focus = !p1.focus;
        }
    }
}
