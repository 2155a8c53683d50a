/*
 * Shakes the camera: Shake stores an amount and a duration, then each frame Update moves the
 * camera to a random x and y within plus or minus that amount until the duration runs out, and
 * otherwise holds it at (0, 0, -25).
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public float shakeTimeCurrent;
    public float shakeAmountCurrent;
    private float xShake;
    private float yShake;
    private bool shake;
	void start () //self explanatory from here down.
    {
        shake = false;
    }
	
    void Update ()
    {
        xShake = Random.Range(-shakeAmountCurrent, shakeAmountCurrent);
        yShake = Random.Range(-shakeAmountCurrent, shakeAmountCurrent);
        if (shake)
        {
            // The amount falls one unit per second, so a 0.5 shake fades to nothing after half a
            // second.
            if(shakeAmountCurrent >= 0)
            {
                shakeAmountCurrent -= Time.deltaTime;
            }
            transform.position = new Vector3(xShake, yShake, -25);
            shakeTimeCurrent -= Time.deltaTime;
            if(shakeTimeCurrent <= 0)
            {
                shake = false;
            }
        }
        else
        {
            transform.position = new Vector3(0, 0, -25);
        }
	}
    public void Shake(float shakeTime, float shakeAmount)
    {
        shakeAmountCurrent = shakeAmount;
        shakeTimeCurrent = shakeTime;
        shake = true;
        Debug.Log("Made the screen shake");
    }
}
