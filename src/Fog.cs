/*
 * Fog whose visibility is set from fogAtStart in Start; each Activation toggles it and calls
 * toxines on every listed enemy.
 */
using System.Collections.Generic;
using UnityEngine;

public class Fog : MonoBehaviour
{
    public bool fogAtStart;
    public List<scriptEnnemi> victimes = new List<scriptEnnemi>();
    public void Start() { gameObject.SetActive(fogAtStart); }
    public void Activation() {
        gameObject.SetActive(!gameObject.activeSelf);
        for (int i=0;i<victimes.Count;i++)
        {
            victimes[i].toxines();
        }
    }
}
