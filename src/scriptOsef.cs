/*
 * Toggles this object's renderer each time a 3D collider enters its trigger.
 */
using UnityEngine;

public class scriptOsef : MonoBehaviour
{

    private void OnTriggerEnter(Collider other)
    {
        Renderer rend = GetComponent<Renderer>();
        rend.enabled = !rend.enabled;
    }
}
