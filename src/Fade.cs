/*
 * Drives scene changes with a full-screen black sprite. Start fades it from opaque to clear. When
 * fadeIn is called, it plays a win or lose sound, darkens the screen and loads the scene set
 * through setNext once it is fully opaque. Callers set next, speed and gagne before they call
 * fadeIn.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Fade : MonoBehaviour
{
    private float opacite = 1f;
    public List<AudioSource> sounds;
    /// <summary>
    /// Direction of the fade: 1 lightens, -1 darkens, 0 stays idle.
    /// </summary>
    private int baisse;
    private string next;
    private bool gagne;
    private float speed = 0.07f;

    // Start is called before the first frame update
    void Start()
    {
        fadeOut();

    }

    // Update is called once per frame
    public void Update()
    {
        if ((opacite > 0) && (baisse == 1))
        {
            opacite -= speed;
            GetComponent<SpriteRenderer>().color = new Color(0f, 0f, 0f, opacite);
            if (opacite <= 0)
            {
                baisse = 0;
            }
        }
        if ((opacite < 1) && (baisse == -1))
        {

            GetComponent<SpriteRenderer>().color = new Color(0f, 0f, 0f, opacite);
            // Darkening moves by speed/2 per frame. At the default 0.07, starting from about -0.05
            // after the fade-out, it takes roughly 30 frames to reach 1.
            opacite += speed/2;
            if (opacite >= 1)
            {
                SceneManager.LoadScene(next);
            }
        }
    }
    public void fadeIn()
    {
        baisse = -1;
        if (gagne)
        {
            // sounds needs at least two entries: index 0 plays when gagne is true, index 1
            // otherwise.
            sounds[0].Play();
        }
        else
        {
            sounds[1].Play();
        }
    }
    public void fadeOut()
    {
        baisse = 1;
    }
    public void setNext(string n)
    {
        next = n;
    }
    public void setSpeed(float f)
    {
        speed = f;
    }
    public void setGagne(bool b)
    {
        gagne = b;
    }
}
