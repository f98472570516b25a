/*
 * A spawned pickup that hops sideways in an arc, then spins in place until it fades out, is
 * collected automatically, or is picked up through PickUp. Update runs a three-state machine in
 * State: 0 for the hop, 1 for idling with an effect, and 2 once fading has begun. PickUp spawns
 * the destroy effect, adds coins to the game's item tally, plays the sound, notifies the menu and
 * destroys the object.
 */
using UnityEngine;

public class PickObject : MonoBehaviour
{
    public enum PickObj_Type
    {
        Coin,
        CardOrEquip,
        Item,
    }
    Vector3 startPos = Vector3.zero;
    public Transform mesh;
    public Transform idleEffect;
    public Transform destroyEffect;
    public float life = 5.0f;
    public int itemId;
    protected int count = 0;
    protected float pickTime = 3.0f;

    [HideInInspector]
    public Transform mTrans;
    public int State;//0,1,2
    float x;
    Transform effect;

    protected bool left = false;
    protected bool autoPick = false;

    public PickObj_Type m_PickType = PickObj_Type.Coin;

    public string SoundName = string.Empty;


    void Awake()
    {
        mTrans = transform;
        gameObject.layer =  LayerMask.NameToLayer("PickObject");
		// With the default life of 5 this picks a value between 2 and 4. Auto-pick fires once the
		// remaining life drops below it.
		pickTime = Random.Range(life * 0.4f, life * 0.8f);
    }

    void Start()
    {
        gameObject.tag = "PickObject";
        if (mesh)
        {
            mesh = Instantiate(mesh, mTrans.position, mTrans.rotation) as Transform;
            mesh.parent = transform;
            mesh.localScale = Vector3.one;
            mesh.localPosition = Vector3.up;
            mesh.localRotation = Quaternion.Euler(-25, 90, 0);
            if (mesh.animation)
                mesh.animation.wrapMode = WrapMode.Loop;
        }
        State = 0;
        startPos = mTrans.position;
    }

    void Update()
    {
        if (State == 0)
        {
            Vector3 pos = Vector3.zero;
            // x runs from 0 to π at 6 per second, so the hop lasts about 0.52 s. z moves by up to
            // π units, and y follows 3·sin(x), peaking 3 units up halfway and landing back at
            // startPos height.
            x += Time.deltaTime * 6;
            if (x > Mathf.PI)
            {
                x = Mathf.PI;
                State = 1;
            }
            if (left)
            {
                pos.z = -x;
            }
            else
            {
                pos.z = x;
            }
            pos.y = Mathf.Sin(x) * 3.0f;
            mTrans.position = startPos + pos;
        }
        else
        {
            if (idleEffect && effect == null && State != 2)
            {
                effect = Instantiate(idleEffect, mTrans.position, mTrans.rotation) as Transform;
            }

            mesh.RotateAround(mesh.up, Time.deltaTime * 2.5f);

            // life only counts down after the hop ends. So with pickTime 3 and life 5, auto-pick
            // happens 2 s after landing.
            if (life > 0)
            {
                life -= Time.deltaTime;
                // In the last second the object fades and the idle effect is scheduled for
                // removal. State 2 stops both from repeating and stops a new idle effect from
                // being spawned.
                if (life < 1 && State == 1)
                {
                    HelperFunctions.SetTransparentFade(mTrans, 0, 1.1f);
                    if (effect)
                    {
                        effect.gameObject.AddComponent<DestructAfterTime>().time = 0.5f;
                    }
                    State = 2;
                }
                if (life < pickTime && autoPick)
                {
                    PickUp();
                }
            }
            else Destroy(gameObject);
        }
    }

    public void Init(bool _left, int _count, bool _autoPick)
    {
        left = _left;
        count = _count;
        autoPick = _autoPick;
    }

    public void PickUp()
    {
        if (destroyEffect)
        {
            Instantiate(destroyEffect, mTrans.position + new Vector3(0, 0.8f, 0), mTrans.rotation);
			if( m_PickType == PickObj_Type.Coin ){
	            if (MainGameUnity.Instance.getitems.ContainsKey(itemId))
	                MainGameUnity.Instance.getitems[itemId] += count;
	            else
	                MainGameUnity.Instance.getitems[itemId] = count;
			}
        }
        if (effect)
        {
            effect.gameObject.AddComponent<DestructAfterTime>().time = 0.001f;
        }
        if (SoundName != string.Empty)
        {
            SoundManager.Instance.uiSounds.Play(SoundName, this.transform.position);
        }
        MenuObject.Instance.On_PickupObject(mTrans.position, itemId, count);

        Destroy(gameObject);
    }
}
