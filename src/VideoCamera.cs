/*
 * Security camera that sweeps back and forth around its starting z rotation at speed degrees per
 * second. Activation halves that speed for five seconds, and Update then doubles it back.
 */
using UnityEngine;


public class VideoCamera : MonoBehaviour
{
    public float speed = 90f;
    public float bounds = 90f;
    private float initRot;
    private int rotateDir = 1;
    private float timer;
    private float slow_time = 5f;

    private float currentOrientation;

    void Start()
    {
        currentOrientation = 0;
        initRot = transform.eulerAngles.z;
    }

    public void Update()
    {
        float a =  speed * rotateDir * Time.deltaTime;
        // Adding 360 degrees does not change the orientation, so each frame effectively turns by
        // a.
        transform.Rotate(new Vector3(0, 0, 360f + a));
        currentOrientation += a;
        if (timer > 0f)
        {
            timer -= Time.deltaTime;
            if (timer <= 0f)
            {
                speed *= 2;
            }
        }
        // The offset from the start angle is wrapped into 0..360. The direction flips only when
        // the offset lies between bounds and 360-bounds; with bounds 90, an offset of 91 flips it.
        if ((transform.eulerAngles.z - initRot + 360) % 360 > bounds)
        {
            if ((transform.eulerAngles.z - initRot + 360) % 360 < 360f - bounds)
            {
                rotateDir *= -1;
            }
        }
    }
    public void Activation(){
        // Ignored while a slowdown is running, so repeated calls cannot keep halving the speed.
        if(timer<=0f){
            speed/=2;
            timer = slow_time;
        }
    }
    private void VisionToKill(PlayerScript p1)
    {
        Vector3 for_d = gameObject.transform.TransformDirection(Vector3.forward);
        Debug.DrawRay(transform.position, for_d, Color.green);
    }

}
