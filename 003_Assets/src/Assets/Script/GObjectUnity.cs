/*
 * Base behaviour for a spawned game object. Awake caches the transform. Start replaces the mesh
 * prefab reference with a looping instance parented under this object. DestroyEvent always
 * destroys the object, and spawns the destroy effect first only for time-out or hit endings.
 * Subclasses override Start and Update and call the base versions.
 */
using UnityEngine;
using TheGate.Animation;

public class GObjectUnity : MonoBehaviour {

    public Transform            mesh;

    public Transform            destroyEffect;

    [HideInInspector]
    public Transform            mTrans;

    [HideInInspector]
    public AgentUnity           owner;

    [HideInInspector]
    public TheGate.GObject      gobject;

    protected virtual void Awake()
    {
        mTrans = transform;      
    }

    protected virtual void Start() 
    {
        if (mesh)
        {            
            // From here on, mesh refers to the child instance, not the prefab.
            mesh = Instantiate(mesh, mTrans.position, mTrans.rotation) as Transform;
            mesh.parent = transform;  

            //Animation loop setting
            if (mesh.animation)
            {
                mesh.animation.wrapMode = WrapMode.Loop;
            }
        }
    }

    public virtual void DestroyEvent(TheGate.GObject.eDestroyStyle style)
    {
        if (destroyEffect)
        {
            if (style == TheGate.GObject.eDestroyStyle.eDestroyStyle_TimeOut || style == TheGate.GObject.eDestroyStyle.eDestroyStyle_Hit)
            {
                // The effect sits 0.8 up and 0.5 back on z from this object and is not parented,
                // so it outlives the destroyed object.
                Transform ef = Instantiate(destroyEffect, mTrans.position + new Vector3(0.0f, 0.8f, -0.5f), mTrans.rotation) as Transform;
                Destroy(gameObject);
            }
            else
            {
                Destroy(gameObject);
            }
        }
        else
        {
            Destroy(gameObject);
        }
    }

    protected virtual void Update() {}
}
