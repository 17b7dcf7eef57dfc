/*
 * Door whose Activation switches its GameObject between active and inactive on each call.
 */
using UnityEngine;

public class Door : MonoBehaviour
{

    public void Activation()
    {
        gameObject.SetActive(!gameObject.activeSelf);
    }
}
