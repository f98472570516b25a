/*
 * Start lifts the rock mesh 200 units along its up axis and sets a speed that brings it back in
 * delayTime seconds, for example 200 / 5 = 40 units per second. Update moves it and plays the sfx
 * once, when under a second remains.
 */
using UnityEngine;

public class Rock : GObjectUnity{

    public float delayTime = 5.0f;
    private Vector3 speed = Vector3.down;

    private AudioSource audioSource;

    // Use this for initialization
    protected override void Start() {
        base.Start();

        Vector3 srt = mesh.up * 200;
        mesh.position += srt;

        float accTime = srt.magnitude / delayTime;

        srt.Normalize();
        speed = -srt * accTime;
    }

    // Update is called once per frame
    protected override void Update() {

        base.Update();

        mesh.position += speed * Time.deltaTime;

        delayTime -= Time.deltaTime;

        if ((delayTime < 1.0f) && (audioSource == null)) {
            audioSource = this.GetComponent<SoundSet>().Play("sfx", transform.position);
        }
    }
}
