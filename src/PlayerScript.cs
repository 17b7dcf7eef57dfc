/*
 * Player controller: while focus is set, each physics step pushes the Rigidbody2D with axis input
 * and snaps rotation to one of eight directions when the axes sit at whole values. It keeps up to
 * three bonus flags for the current run. debugBonus copies them into a static level-by-slot table
 * that persists across scene loads, and getCollectable reads that table.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerScript : MonoBehaviour
{
    public List<AudioSource> sounds;

    public float speed = 0.5f;
    private Rigidbody2D character;
    /// <summary>
    /// Bonuses picked up in this scene; a fresh array is created with each new player object.
    /// </summary>
    private bool[] collTemp = new bool[3];
    /// <summary>
    /// Static, so its values survive scene loads while the program runs; the row is the level and
    /// the column is the bonus slot.
    /// </summary>
    private static bool[,] collection = new bool[3, 3];
    public int nbPoint=0;
    public bool focus;

    void Start()
    {
        character = GetComponent<Rigidbody2D>();
        sounds[1].Play();
    }

    public void addBonus(bool sound) {
        if (sound)
        {
            sounds[0].Play();
        }
        int i = 0;
        // Fills the first free slot: with {true,false,false}, i stops at 1. A fourth bonus finds
        // no free slot and is dropped.
        while(i<3 && collTemp[i]){i++;}
        if (i < 3)
        {
            collTemp[i] = true;
        }
    }

    public void debugBonus() 
    {
        int level = -1;
        Scene scene = SceneManager.GetActiveScene();
        // Scene names map to rows in a different order from their numbers: level3 goes to row 1
        // and Level2 to row 2.
        switch (scene.name)
        {
            case "Level1": level = 0; break;
            case "level3": level = 1; break;
            case "Level2": level = 2; break;
        }
        Debug.Log(scene.name+" "+level);
        // The whole row is overwritten, so replaying a level keeps only the latest run's bonuses.
        for (int i=0;i<3;i++){
            collection[level,i]=collTemp[i];
        }
        for (int j = 0; j < 3; j++)
        {
            for (int i = 0; i < 3; i++)
            {
                Debug.Log($"Level {j} Collectable {i} : {collection[j,i]}");
            }
        }
    }


    // Update is called once per frame
    void FixedUpdate()
    {
        if (focus) { 
            float dirH = Input.GetAxis("Horizontal");
            float dirV = Input.GetAxis("Vertical");
            Vector2 velocity = new Vector2(dirH, dirV);
            // The force scales with axis magnitude; for example, full right input at speed 0.5
            // gives a force of (0.5, 0).
            velocity *= speed;
            character.AddForce(velocity);
            #region Rotation
            // Only exact axis values of 0 or ±1 match, so the previous rotation stays while the
            // axes are smoothing toward their targets.
            if (dirH == 0 && dirV == 1)
            {
                transform.rotation = Quaternion.AngleAxis(90,Vector3.forward);
            }
            else
            if (dirH == 1 && dirV == 0)
            {
                transform.rotation = Quaternion.AngleAxis(0, Vector3.forward);
            }
            else
            if (dirH == 1 && dirV == 1)
            {
                transform.rotation = Quaternion.AngleAxis(45,Vector3.forward);
            }
            if (dirH == 0 && dirV == -1)
            {
                transform.rotation = Quaternion.AngleAxis(270,Vector3.forward);
            }
            else
            if (dirH == -1 && dirV == 0)
            {
                transform.rotation = Quaternion.AngleAxis(180,Vector3.forward);
            }
            else
            if (dirH == -1 && dirV == -1)
            {
                transform.rotation = Quaternion.AngleAxis(225,Vector3.forward);
            }
            // These two diagonals sit outside the else chains, so they are tested on every step on
            // their own.
            if (dirH == 1 && dirV == -1)
            {
                transform.rotation = Quaternion.AngleAxis(315, Vector3.forward);
            }
            if (dirH == -1 && dirV == 1)
            {
                transform.rotation = Quaternion.AngleAxis(135, Vector3.forward);
            }
            #endregion
        }
    }

    public bool[,] getCollectable()
    {
        // Returns the static array itself, so callers see any later writes made by debugBonus.
        return collection;
    }
    
}
