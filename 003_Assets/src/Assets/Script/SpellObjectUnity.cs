/*
 * Drives the visible side of a spell projectile. Start picks a mesh effect: first a per-card
 * override from specMonsterSpellList that matches the owner's card name, otherwise a default
 * chosen by element. It then parents and scales that effect and places the projectile. Update
 * moves it toward the target's center at the spell's speed. DestroyEvent moves it onto the target
 * and spawns an impact effect, using the same override-then-element choice.
 */
using UnityEngine;
using TheGate.Animation;

public class SpellObjectUnity : GObjectUnity {

	Vector3 startPositon = Vector3.zero;
	Vector3 endPostiion = Vector3.zero;
        
    float speed;

	AgentUnity target;

	/// <summary>
	/// Indexed by element: 0 water, 1 fire, 2 wind, 3 earth. impactEffectElement uses the same
	/// order.
	/// </summary>
	public Transform[] meshEffectElement;
	public Transform[] impactEffectElement;
	
	[System.Serializable]
	public class SpeclMonsterSpell
	{
		public string cardName = string.Empty;
		public Transform SpellMeshPrefab;
		public Transform ImpactEffectPrefab;
		public string impactSoundName = string.Empty;
	}
	/// <summary>
	/// Per-card overrides. The first entry whose cardName equals the owner's CardName and whose
	/// prefab is set wins.
	/// </summary>
	public SpeclMonsterSpell[] specMonsterSpellList;
	
	/// <summary>
	/// When true, the owner's position is ignored and the spell instead starts 5 units above the
	/// target's height, at its own x and z.
	/// </summary>
	public bool m_isnoowner = false;
	
    protected override void Start()
    {
        base.Start();

		Transform effectPrefab = null;
		
		for (int i=0; i<specMonsterSpellList.Length; i++)
		{
			if (owner != null && specMonsterSpellList[i].cardName == owner.agent.CardName && specMonsterSpellList[i].SpellMeshPrefab != null)
			{
				effectPrefab = Instantiate(specMonsterSpellList[i].SpellMeshPrefab, mTrans.position, mTrans.rotation) as Transform;
				break;
			}
			
		}
		
		// The element default is used only when there is an owner. An element outside the four
		// checked leaves no mesh effect.
		if (effectPrefab == null && owner != null)
		{
			if (gobject.element == TheGate.MainGame.EMT_TYPE.EMT_WATER)
			{
				effectPrefab = Instantiate(meshEffectElement[0], mTrans.position, mTrans.rotation) as Transform;
			}
			else if (gobject.element == TheGate.MainGame.EMT_TYPE.EMT_FIRE)
			{
				effectPrefab = Instantiate(meshEffectElement[1], mTrans.position, mTrans.rotation) as Transform;
			}
			else if (gobject.element == TheGate.MainGame.EMT_TYPE.EMT_WIND)
			{
				effectPrefab = Instantiate(meshEffectElement[2], mTrans.position, mTrans.rotation) as Transform;
			}
			else if (gobject.element == TheGate.MainGame.EMT_TYPE.EMT_EARTH)
			{
				effectPrefab = Instantiate(meshEffectElement[3], mTrans.position, mTrans.rotation) as Transform;
			}
		}
			
		if (effectPrefab != null)
			effectPrefab.parent = transform;
		
        if (owner != null && effectPrefab != null)
        {
            effectPrefab.localScale = owner.model.localScale;
        }

		// The target is looked up by ID. If it is null, the spawn position is kept and Update does
		// nothing.
		target = MainGameUnity.Instance.GetAgentFromID(((TheGate.SpellObject)gobject).target.id);
      
		
        speed = ((TheGate.SpellObject)gobject).speed;		
        if (!m_isnoowner)
        {		
			 if (target != null && owner != null)
	        {
	            endPostiion = target.center.position;
	            // This is a point on the owner's radius facing the target. For example, with
	            // radius 1 and the target due east, it lies 1 unit east of the owner's center. It
	            // is used only when there is no weapon point.
	            startPositon = owner.center.position + (target.center.position - owner.center.position).normalized * owner.agent.radius;
	            
	            if (owner.weaponPoint)
	            {
	                mTrans.position = owner.weaponPoint.position;
	            }
	            else
	            {
	                mTrans.position = startPositon;
	            }
	        }
        }
        else if (target != null)
        {
            endPostiion = target.center.position;
            startPositon = transform.position;
            startPositon.y = target.mTran.position.y + 5.0f;
            mTrans.position = startPositon;
        }
    }

    public override void DestroyEvent(TheGate.GObject.eDestroyStyle style)
    {
        base.DestroyEvent(style);
		
		// Moving onto the target makes the impact appear there even if the projectile had not yet
		// arrived.
		if (target)
		{
			mTrans.position = target.center.position;
		}
		
		Transform impactEffectPrefab = null;
		for (int i=0; i<specMonsterSpellList.Length; i++)
		{
			if (owner != null && specMonsterSpellList[i].cardName == owner.agent.CardName && specMonsterSpellList[i].ImpactEffectPrefab != null)
			{
				impactEffectPrefab = Instantiate(specMonsterSpellList[i].ImpactEffectPrefab, mTrans.position, mTrans.rotation) as Transform;
				if (specMonsterSpellList[i].impactSoundName != string.Empty)
				{
					GetComponent<SoundSet>().Play(specMonsterSpellList[i].impactSoundName, mTrans.position);
				}
				break;
			}
			
		}
		
		// Unlike in Start, the element fallback here does not require an owner.
		if (impactEffectPrefab == null)
		{
			if (gobject.element == TheGate.MainGame.EMT_TYPE.EMT_WATER)
			{
				impactEffectPrefab = Instantiate(impactEffectElement[0], mTrans.position, mTrans.rotation) as Transform;
			}
			else if (gobject.element == TheGate.MainGame.EMT_TYPE.EMT_FIRE)
			{
				impactEffectPrefab = Instantiate(impactEffectElement[1], mTrans.position, mTrans.rotation) as Transform;
			}
			else if (gobject.element == TheGate.MainGame.EMT_TYPE.EMT_WIND)
			{
				impactEffectPrefab = Instantiate(impactEffectElement[2], mTrans.position, mTrans.rotation) as Transform;
			}
			else if (gobject.element == TheGate.MainGame.EMT_TYPE.EMT_EARTH)
			{
				impactEffectPrefab = Instantiate(impactEffectElement[3], mTrans.position, mTrans.rotation) as Transform;
			}
		}		
		
		if (impactEffectPrefab != null)
		{
            if (owner != null)
            {
                impactEffectPrefab.localScale = owner.model.localScale;
            }

			ScaleParticle sp = impactEffectPrefab.GetComponent<ScaleParticle>();
			if (sp == null)
			{
				// autoDetectScale is set only on a component added here. An existing ScaleParticle
				// keeps its own settings.
				sp = impactEffectPrefab.gameObject.AddComponent<ScaleParticle>();
                sp.autoDetectScale = true;
			}
		}
    }

    protected override void Update()
    {
		base.Update();	
		
		if (target)
		{
			Vector3 dir = target.center.position - mTrans.position;
			float len = dir.magnitude;
			
			dir /= len;
			
			// Movement stops once the projectile is within the target's radius. For example, with
			// radius 0.5 it halts about 0.5 from the center. While moving, it also faces the
			// target.
			if (len > target.agent.radius)
			{
				mTrans.position += dir * speed * Time.deltaTime;
				mTrans.forward = dir;			
			}
		}
    }
}
