/*
 * Turns the attached ParticleEmitter on when Fire5 is called, and turns it off again once
 * delayTime seconds have counted down in Update.
 */
using UnityEngine;

public class ParticleSwitch : MonoBehaviour
{
    public float delayTime = 3.0f;
    float delay = 0f;
    void Fire5()
    {
        GetComponent<ParticleEmitter>().emit = true;
        delay = delayTime;
    }
    void Update()
    {
        if (delay > 0f)
        {
            delay -= Time.deltaTime;
            if (delay <= 0f)
            {
                GetComponent<ParticleEmitter>().emit = false;
            }
        }
    }
}
