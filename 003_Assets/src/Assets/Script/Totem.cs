/*
 * Turns the totem horizontally toward the main camera, shifted at random by up to 30 units on x,
 * then plays its out clip followed by idle.
 */
using UnityEngine;
#pragma warning disable 0169

public class Totem : MonoBehaviour {

    void Awake()
    {
        Vector3 offset = new Vector3(Random.Range(-30.0f, 30.0f), 0.0f, 0.0f);
        
        Vector3 forward = Camera.main.transform.position + offset - transform.position;
        forward.y = 0.0f;
        transform.rotation = Quaternion.LookRotation(forward);

        animation.Play("Totem01_Out_01");
        animation.PlayQueued("Totem01_Idle_01");
    }

}
