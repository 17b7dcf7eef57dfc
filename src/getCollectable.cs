/*
 * Shows collected treasures. Start fetches the static collection table from the Player's
 * PlayerScript and hides the nine sprites it finds by name, one per level and slot. After 120
 * frames, Update calls draw once, which shows every sprite whose flag is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class getCollectable : MonoBehaviour
{
    /*
     * Affiche les collectables au début du jeu à chaque scène.
     */
    private bool[,] collection;
    /// <summary>
    /// Frame counter; after draw it moves one past cooldown, so draw runs only once.
    /// </summary>
    private int cont = 0;
    //Liste des gameObject contenue dans le tresor déroulant.
    private GameObject[,] tresor = new GameObject[3, 3];
    private int cooldown = 120;
    void Start()
    {
        //On récupère la collection.
        PlayerScript p = (PlayerScript)GameObject.Find("Player").GetComponent(typeof(PlayerScript));
        collection = p.getCollectable();
        //On affiche les gameObject déjà attrapés.
        for (int i = 1; i < 4; i++)
        {
            string s = "sp_chariot" + i;
            Debug.Log(GameObject.Find("sp_chariot1"));
            // Row i-1 is the level; columns 0, 1 and 2 hold the sp_chariot, sp_gemme_bleu and
            // sp_gemme_rose objects with suffix i.
            tresor[i - 1, 0] = GameObject.Find(s).gameObject;
            s = "sp_gemme_bleu" + i;
            tresor[i - 1, 1] = GameObject.Find(s).gameObject;
            s = "sp_gemme_rose" + i;
            tresor[i - 1, 2] = GameObject.Find(s).gameObject;
        }
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                tresor[i, j].SetActive(false);
            }
        }
    }
    public void draw()
    {
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                // Sprites whose flag is false stay hidden, and nothing here hides a sprite again.
                if (collection[i, j])
                {
                    tresor[i, j].SetActive(true);
                }
            }
        }
    }
    private void Update()
    {
        if (cont < cooldown)
        {
            cont++;
        }
        if (cont == cooldown)
        {
            cont++;
            draw();
        }
    }

}
