/*
 * Abstract MonoBehaviour base that declares one Activation method for subclasses to implement.
 */
using UnityEngine;

public abstract class Activated : MonoBehaviour
{
    public abstract void Activation();
}
