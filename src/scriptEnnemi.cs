/*
 * Patrolling enemy that reads waypoints from its children in Start and pushes its Rigidbody2D
 * toward the current waypoint with unit-axis force every frame. On arrival it snaps to the point
 * and advances the index, then either wraps around (when loop is set) or reverses. It then
 * recomputes direction and facing. toxines, which Fog calls, toggles a flag that freezes the
 * patrol and shows or hides the last child.
 */
using System.Collections.Generic;
using UnityEngine;

public class scriptEnnemi : MonoBehaviour
{

    public float speed;
    public bool loop;
    private bool allergy;
    private float dirH;
    private float dirV;
    private Rigidbody2D character;
    private int iPoint;
    private List<Vector2> listPoint;
    /// <summary>
    /// Step through the waypoint list: 1 moves forward, -1 moves backward.
    /// </summary>
    private int sens;

    // Start is called before the first frame update
    void Start()
    {
        character = GetComponent<Rigidbody2D>();
        // The first target is the second waypoint in the list.
        iPoint = 1;
        sens = 1;
        // Every child except the last becomes a waypoint; the last child is the object that
        // toxines toggles.
        listPoint = new List<Vector2>();
        //Recuperer Coordonnees des Points
        for (int i = 0; i < this.transform.childCount - 1; i++)
        {
            float x, y;
            x = this.transform.GetChild(i).transform.position.x;
            y = this.transform.GetChild(i).transform.position.y;
            listPoint.Add(new Vector2(x, y));
        }
        calculeDirection();
    }

    // Update is called once per frame
    void Update()
    {

        // Fewer than two points leave nowhere to go from the spawn; allergy freezes the enemy.
        if (allergy || listPoint.Count < 2) { return; }
        Vector2 direction = new Vector2(dirH, dirV);
        direction *= speed;
        character.AddForce(direction);

        Vector2 pointActuel = new Vector2(this.transform.position.x, this.transform.position.y);
        //Si Arrive au point, on augmente l'indice du point actuel.
        if (Mathf.Round((Vector2.Distance(pointActuel, listPoint[iPoint]) * 10)) == 0)
        {
            // Arrival means the distance times ten rounds to zero, roughly under 0.05 units.
            // Velocity is then zeroed and the position snapped so errors do not build up.
            character.velocity = new Vector3(0, 0, 0);
            Vector3 v = this.transform.position;
            v.Set(listPoint[iPoint].x, listPoint[iPoint].y, 0);
            this.transform.position = v;
            iPoint += sens;
            if (loop && iPoint == listPoint.Count)
            {
                // With loop set, index 4 of 4 points wraps to 0.
                iPoint %= listPoint.Count;
            }
            else if (iPoint == listPoint.Count || iPoint < 0)
            {
                sens = sens * (-1);
                // Bouncing back skips the point just reached: with 4 points, index 4 becomes 2 and
                // index -1 becomes 1.
                iPoint += sens * 2;
            }

            calculeDirection();
        }
    }
    private void calculeDirection()
    {
        if (listPoint.Count < 2) { return; }
        float x, y;
        x = listPoint[iPoint].x - this.transform.position.x;
        y = listPoint[iPoint].y - this.transform.position.y;
        dirH = 0;
        dirV = 0;
        // Each axis becomes -1, 0 or 1; an offset that rounds to zero after ×10 counts as zero, so
        // x = 0.04 gives 0.4, which rounds to 0.
        if (Mathf.Round(10 * x) != 0)
        {
            dirH = x / Mathf.Abs(x);
        }
        if (Mathf.Round(10 * y) != 0)
        {
            dirV = y / Mathf.Abs(y);
        }
        if (dirH == 1)
        {
            this.transform.rotation = Quaternion.AngleAxis(0, Vector3.forward);
        }
        else if (dirH == -1)
        {
            this.transform.rotation = Quaternion.AngleAxis(180, Vector3.forward);
        }
        // The vertical checks run last, so a diagonal target makes the enemy face up or down.
        if (dirV == 1)
        {
            this.transform.rotation = Quaternion.AngleAxis(90, Vector3.forward);
        }
        else if (dirV == -1)
        {
            this.transform.rotation = Quaternion.AngleAxis(270, Vector3.forward);
        }

    }

    public void toxines()
    {
        // A second call restores movement and the last child's previous visibility.
        allergy = !allergy;
        transform.GetChild(transform.childCount - 1).gameObject.SetActive(
            !transform.GetChild(transform.childCount - 1).gameObject.activeSelf
        );
    }


}
