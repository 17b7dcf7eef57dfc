/*
 * Pickup trigger: when the object named Player enters, it records a bonus with sound on that
 * object's PlayerScript and then destroys itself.
 */
using UnityEngine;

public class Bonus : MonoBehaviour
{
    public void OnTriggerEnter2D(Collider2D other) {
        if(other.name=="Player"){
            PlayerScript p = (PlayerScript)other.gameObject.GetComponent(typeof(PlayerScript));
            p.addBonus(true);
            Destroy(this.gameObject);
        }
    }
    
}
