/*
 * AgentUnity is the scene-side view of a simulation Agent. Awake builds a model holder, and Start
 * creates and configures a health bar, sizes it from the capsule collider, and starts loading the
 * model, sounds and rarity VFX. Each frame, Update copies the agent's simulated position and
 * facing onto the transform, adding a knock-up arc when one is active. State, HP, death and revive
 * callbacks drive effects, camera focus and teardown. ActionToTarget, WalkToTarget and SetPlayerAI
 * forward commands to the agent and record them in the replay. Both agent and center must be
 * assigned before Start runs, because Start reads both.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Collections;
using TheGate;

public class AgentUnity : MonoBehaviour 
{
	#region property
	/// <summary>
	/// The simulation agent this component mirrors; nearly every method dereferences it.
	/// </summary>
	[HideInInspector]
	public Agent agent; 
	[HideInInspector]
	public Transform mTran = null;
	//regular center
	[HideInInspector]
	public Transform center;
	[HideInInspector]
	public AgentAnimation agAnim;
	/// <summary>
	/// Set from the CapsuleCollider height in Start; used to place the health bar and center.
	/// </summary>
	protected float modelHeight;
	protected IngameHealthBar healthBar;
	[HideInInspector]
	public int rayLayer = 0;

	[HideInInspector]
	public Transform weaponEffectPort;
	[HideInInspector]
	public GamePrefabs.AnimationGroup	AnimGroup;

	[HideInInspector]
	public string BundleName = string.Empty;

	[HideInInspector]
	public string WeaponSoundBundleName = string.Empty;
	[HideInInspector]
	public SoundSet weaponSound;
	
	[HideInInspector]
	public string VOBundleName = string.Empty;
	[HideInInspector]
	public SoundSet VOSound;

	[HideInInspector]
	public float ModelScale = 1.0f;
	[HideInInspector]
	public Transform model = null;
	[HideInInspector]
	public SkinnedMeshRenderer modelRender;
	[HideInInspector]
	public Transform weaponPoint = null;
	protected Transform rarityVFX;
	public 	Dictionary<GameBuffer.BF_TYPE, float>	buffers = new Dictionary<GameBuffer.BF_TYPE, float>();
	public Transform	modelHolder= null;

	/// <summary>
	/// Knock-up state: m_lastposy is the height offset above the simulated position and m_speedy is
	/// the vertical speed. These values only take effect while m_isfly is true, and only KnockFly
	/// sets it.
	/// </summary>
	private bool m_isfly = false;
	private float m_lastposy = 0;
	private float m_speedy = 10.0f;
	#endregion
	#region public variables
	public IngameHealthBar HealthBar
	{
		get{return healthBar;}
	}

	public Agent.CARD_TYPE GetCardType()
	{
		return agent.cardType;
	}

	/// <summary>
	/// Picks the physics layer by name, so the layers must exist in the project.
	/// </summary>
	public void SetPlayerAlllie(bool _is)
	{
		if(_is)
		{
			gameObject.layer = LayerMask.NameToLayer("Alliance");
		}
		else
		{
			gameObject.layer = LayerMask.NameToLayer("Enemy");
		}
	}
	
	public void SetPlayerAgent(bool _is)
	{
        if (_is)
        {
            gameObject.layer = LayerMask.NameToLayer("Player");
        }
        else
        {
            gameObject.layer = LayerMask.NameToLayer("Enemy");
        }
	}
	
	public bool IsPlayerAgent()
	{
		return agent.isPlayerAgent;
	}

	public bool IsAlllieAgent()
	{
		return agent.isAlllieAgent;
	}

	public float GetModelHeight()
	{
		return modelHeight;
	}
	
	/// <summary>
	/// Needs healthBar, so it only works once Start has created it. For example, height 2 and
	/// ModelScale 1 put the bar at local y 2.5 and center at world y root+1.
	/// </summary>
	public void SetModelHeight(float _height)
	{
		modelHeight = _height;
		healthBar.trans.localPosition = Vector3.up * (modelHeight + 0.5f*ModelScale);
		center.position = mTran.position + Vector3.up*modelHeight*0.5f;
	}

	#endregion

	#region load model & sounds

	/// <summary>
	/// Returns at once when no bundle is named; otherwise ResourceManager.LoadSFX receives this
	/// component and does the loading. The coroutine ends after one step either way.
	/// </summary>
	protected IEnumerator LoadVOSoundSet()
	{
		if(VOBundleName == string.Empty)
		yield break;
		
		ResourceManager.LoadSFX(this, ResourceManager.ResType.eSFXVoice);
		yield break;
	}

	protected IEnumerator LoadWeaponSoundSet()
	{
		if(WeaponSoundBundleName == string.Empty)
		yield break;
		
		ResourceManager.LoadSFX(this, ResourceManager.ResType.eSFX);
		yield break;	
	}
	
	/// <summary>
	/// Rarities 3 and 4 index their arrays by evolve-1, so evolve must be at least 1 and within
	/// range. Rarity 5 uses a single prefab, and any other rarity spawns nothing. The effect is
	/// parented to mTran so it follows the agent, and it is kept so OnDeath and OnRevive can toggle
	/// it.
	/// </summary>
	protected IEnumerator LoadRarityVFX()
	{
		CardData cardData = DataManager.Instance.CardData[agent.cardID];
		if(cardData.Rarity == 3)
		{
			Transform vfx = Instantiate(VFXManager.Instance.R3VFX[cardData.evolve-1], mTran.position, Quaternion.identity) as Transform;
			vfx.parent = mTran;
			rarityVFX = vfx;
		}
		else if(cardData.Rarity == 4)
		{
			Transform vfx = Instantiate(VFXManager.Instance.R4VFX[cardData.evolve-1], mTran.position, Quaternion.identity) as Transform;
			vfx.parent = mTran;
			rarityVFX = vfx;
		}
		else if(cardData.Rarity == 5)
		{
			Transform vfx = Instantiate(VFXManager.Instance.R5VFX, mTran.position, Quaternion.identity) as Transform;
			vfx.parent = mTran;
			rarityVFX = vfx;
		}
		yield break;
	}

	#endregion
	#region initial & update
	/// <summary>
	/// The holder sits at the root's origin with identity world rotation and unit scale.
	/// </summary>
	protected virtual void Awake()
	{
		mTran = this.transform;
		GameObject obj = new GameObject();
		obj.name = "modelHolder";
		modelHolder = obj.transform;
		modelHolder.parent = mTran;
		modelHolder.localPosition = Vector3.zero;
		modelHolder.rotation = Quaternion.identity;
		modelHolder.localScale = Vector3.one;
	}
	
	// Use this for initialization
	protected virtual void Start () 
	{	
		agAnim = this.GetComponent<AgentAnimation>();
		// 0 selects the normal health bar prefab; 1 selects the elite/boss one.
		int vfxType=0;
		if(GetCardType() == Agent.CARD_TYPE.CARD_ELITE
		   || GetCardType() == Agent.CARD_TYPE.CARD_ELITE_BOSS
		   || agent.isBoss())
		vfxType = 1;
		
		Transform healthBarObj = Instantiate(GamePrefabs.Instance.healthBarPrefab[vfxType], mTran.position, Quaternion.identity) as Transform;
		healthBarObj.parent = mTran;
		healthBar = healthBarObj.GetComponent<IngameHealthBar>();
		
		healthBar.SetValue( (float)agent.health / (float)agent.maxHealth );
		// Priests show element slot 5 instead of their own element.
		if(agent.actionType == TheGate.Action.ACT_TYPE.ACT_PRIEST)
		{
			healthBar.SetElement(5);
		}
		else
		healthBar.SetElement((int)agent.element);
		// Player-type agents always show their bar, as ENEMY unless this is the local player's
		// agent. Other non-elite agents get a hidden PLAYER bar, and elites keep the prefab's
		// default visibility.
		if(agent.agentType == Agent.AG_TYPE.AG_TYPE_PLAYER)
		{
			if(!IsPlayerAgent())
			{
				healthBar.SetType(IngameHealthBar.ENEMY);
				healthBar.Show(true);
			}	
			else
			{
				healthBar.SetType(IngameHealthBar.ALLIE);
				healthBar.Show(true);
			}
		}
		else if(vfxType == 0)
		{
			healthBar.SetType(IngameHealthBar.PLAYER);
			healthBar.Show(false);
		}
		else
		{
			healthBar.SetType(IngameHealthBar.ELITE);
		}
		
		// Requires a CapsuleCollider on the same object.
		SetModelHeight(this.GetComponent<CapsuleCollider>().height);
		
		//Load Model
		ResourceManager.LoadModel(this);
		StartCoroutine(LoadWeaponSoundSet());
		StartCoroutine(LoadVOSoundSet());
		
		StartCoroutine(LoadRarityVFX());
	}

	/// <summary>
	/// Removes the agent from selection, physics and agentList straight away, then fades the model
	/// and destroys the object and center after 1.5 seconds.
	/// </summary>
	public void OnDisappear()
	{
		if(MainGameUnity.Instance.curSelectAgent == this)
		MainGameUnity.Instance.SetSelectAgent(null);

		if(collider)
		Destroy(collider);
		MainGameUnity.Instance.agentList.Remove(agent.id);
		Destroy(healthBar.gameObject);
		HelperFunctions.SetTransparentFade(model, 0, 1.5f);
		Destroy(this.gameObject, 1.5f);
		Destroy(center.gameObject, 1.5f);
	}

	/// <summary>
	/// Restores only what OnDeath's else branch hid: player-type agents outside the tutorial.
	/// </summary>
	public void OnRevive()
	{	
		//reset agents to defaults
		if(agent.agentType == Agent.AG_TYPE.AG_TYPE_PLAYER && MainGameUnity.Instance.game.GameStyle != MainGame.EGameStyle.eGameStyle_Tutorial)
		{		
			if(collider)
			collider.enabled = true;
			healthBar.gameObject.SetActiveRecursively(true);
			agAnim.Revive();
			if(rarityVFX != null)
			rarityVFX.gameObject.SetActive(true);
		}
	}

	public void OnDeath()
	{
		agAnim.OnDeath();
		if(MainGameUnity.Instance.curSelectAgent == this)
		MainGameUnity.Instance.SetSelectAgent(null);
		// Non-player, tutorial and summoned agents are removed for good; other player-type agents
		// stay in the scene, hidden and without collision, so they can be revived.
		if(agent.agentType != Agent.AG_TYPE.AG_TYPE_PLAYER || MainGameUnity.Instance.game.GameStyle == MainGame.EGameStyle.eGameStyle_Tutorial || agent.isSummonAgent)
		{
			if(agent.isSpecialAgent)
			{
				MainGameUnity.Instance.DropSpecialReward(mTran.position, true);
			}
			
			if(collider)
			Destroy(collider);
			MainGameUnity.Instance.agentList.Remove(agent.id);
			Destroy(healthBar.gameObject);
			if(model != null)
			HelperFunctions.SetTransparentFade(model, 1.1f, agAnim.mAnim[agAnim.AniName_Death].length);
			// The destroy delay is the death clip length plus one second, or 0 when there is no
			// Animation.
			float time = 0;
			if(agAnim.mAnim != null)
			time = agAnim.mAnim[agAnim.AniName_Death].length + 1;

			Destroy(this.gameObject, time);
			Destroy(center.gameObject, time);
		}
		else
		{
			if(collider)
			collider.enabled = false;
			healthBar.gameObject.SetActiveRecursively(false);
			if(rarityVFX != null)
			rarityVFX.gameObject.SetActive(false);
		}
	}

	public sbyte GetElementRelationship(MainGame.EMT_TYPE _attackType)
	{
		return MainGame.GetElementRelationship(_attackType, agent.element);
	}

	/// <summary>
	/// A positive delta plays the recovery VFX and revives a dead agent; a negative one plays the
	/// damage animation; zero does neither. Weapon hits play the attacker's impact sound, and
	/// warrior hits also spawn a hit effect. The bar always refreshes from health/maxHealth.
	/// </summary>
	public void HPChange(int HPdelta, AgentUnity fromAg, MainGame.EMT_TYPE _elementType, Agent.AG_HURT_TYPE _changeType)
	{
		if(HPdelta > 0)
		{
			//recover vfx
			Instantiate(VFXManager.Instance.CommonVFX[0], mTran.position, Quaternion.identity);
			
			if(agent.state == Agent.AG_STATES.STATE_DEAD)
			{
				OnRevive();
			}
		}
		else if(HPdelta < 0)
		{
			agAnim.OnDamage();
		}
		
		if(fromAg != null && _changeType == Agent.AG_HURT_TYPE.AG_HURT_WEAPON && fromAg.weaponSound != null)
		{
			fromAg.weaponSound.Play("Impact", this.gameObject);
			if(fromAg.agent.actionType == TheGate.Action.ACT_TYPE.ACT_WARRIOR)
			{
				Instantiate(VFXManager.Instance.CommonVFX[1], center.position, Quaternion.identity);
			}
		}
		
		if(healthBar)
		healthBar.SetValue( (float)agent.health / (float)agent.maxHealth );
	}

	public Quaternion GetModelRotation()
	{
		if(model)
		return model.rotation;
		return mTran.rotation;
	}
	
	// Update is called once per frame
	protected virtual void Update () 
	{
		// Dead agents skip everything, including position sync.
		if(agent.state == Agent.AG_STATES.STATE_DEAD)
		return;
		
		if(healthBar)
		{
		// Faces the bar the same way as the camera.
		healthBar.trans.rotation = MainGameUnity.Instance.gameCamera.transform.rotation;
		
		// Highlights the bar when any active, non-BASEMAGE01 skill is off cooldown.
		if(IsPlayerAgent())
		{
			bool hasSkill = false;
			for(int i=0; i<agent.skills.Count; i++)
			{
				GameSkill s = agent.skills[i];
				if(s.UseType != GameSkill.SKL_USE_TYPE.SKU_PASSIVE && 
					s.skillType != GameSkill.SKL_TYPE.SKL_BASEMAGE01 && 
					s.curCoolTime <= 0)
				{
					hasSkill = true;
					break;
				}
			}
			healthBar.ShowHighlight(hasSkill);
		}
		}

		Vector3 pos = MainGameUnity.Instance.clientPosition( agent.Position); 
		// Keeps the ground position so the knock-up height doesn't count as distance when deciding
		// whether to snap.
		Vector3 posTemp = pos;
		if(m_isfly)
		{
			float y = pos.y;

			// Euler integration with gravity of 500 units/s². From KnockFly's 80 the arc peaks
			// near 80²/1000 = 6.4 after about 0.16 s and lands after about 0.32 s.
			m_lastposy = m_lastposy + m_speedy * Time.deltaTime;
			m_speedy = m_speedy - 500f * Time.deltaTime;
			if(m_lastposy < 0)
			{
				m_isfly = false;
			}
			y = y + m_lastposy;
			pos.y = y;
		}
		Vector3 off = mTran.position - posTemp;
		// Snaps when within one frame of movement plus 0.01. Otherwise it lerps 5·dt of the gap,
		// about 8% per frame at 60 fps.
		if(off.magnitude <= agent.Speed * Time.deltaTime + 0.01f)
		{
			mTran.position = pos;
		}
		else
		{
			mTran.position = Vector3.Lerp(mTran.position, pos, Time.deltaTime * 5f);
		}

		// A zero direction keeps the last facing; NaN components are skipped so LookRotation is
		// never fed them.
		if(agent.direction.x != 0 || agent.direction.y != 0)
		{
			if(model != null && !float.IsNaN(agent.direction.x) && !float.IsNaN(agent.direction.y))
			model.rotation = Quaternion.Slerp(model.rotation, 
					Quaternion.LookRotation(MainGameUnity.Instance.clientNormal( agent.direction)),
					Time.deltaTime * 18f);
		}
		
		if(modelRender)
		{
			// Keeps the bounds' height but follows the root's x and z.
			Vector3 cent = modelRender.bounds.center;
			cent.Set(mTran.position.x, cent.y, mTran.position.z);
			center.position = cent;
		}
	}
	#endregion
	#region callbacks
	/// <summary>
	/// Ignored until the game has started; the change is recorded in the replay.
	/// </summary>
	public void SetPlayerAI(bool _is)
	{
		if(!MainGameUnity.Instance.isGameStart())
		return;

		agent.SetAI(_is);
		agent.game.replay.recordTurnAI(agent.id, _is);
	}
	
	/// <summary>
	/// Ignores inactive or dead agents, and repeats of the current target while already acting. AI
	/// agents get SetNextOrderForce before the order, which is then recorded by id.
	/// </summary>
	public void ActionToTarget(Agent target)
	{
		if(agent.IsActive() == false) return;
		if(agent.GetTarget() == target && agent.state == Agent.AG_STATES.STATE_ACTION) return;
		if(agent.state == Agent.AG_STATES.STATE_DEAD) return;

		if(agent.isAI)
		agent.aiModule.SetNextOrderForce();
		agent.ActionToTarget(target);
		agent.game.replay.recordActionTarget(agent.id, target.id);
	}
	
	public void WalkToTarget(b2Vec2 _Position)
	{
		if(agent.IsActive() == false) return;
		// Positions closer than 0.01 (squared 0.0001) count as the same target while moving.
		if((agent.moveTarget - _Position).LengthSquared() < 0.0001f && agent.state == Agent.AG_STATES.STATE_MOVE) return;
		if(agent.state == Agent.AG_STATES.STATE_DEAD) return;

		if(agent.isAI)
		agent.aiModule.SetNextOrderForce();
		agent.WalkToTarget(_Position);
		agent.game.replay.recordWalkPosition(agent.id, _Position);
	}

	public void KnockFly()
	{
		m_isfly = true;
		m_speedy = 80f;
		m_lastposy = 0f;
	}

	/// <summary>
	/// Waits until the born timer drops to 1 or below. Then, outside the tutorial, it focuses the
	/// camera for provoke time + 1, and spawns the teleport VFX and sound at the born position.
	/// </summary>
	private IEnumerator delayTeleoprtVFX()
    {
        while (agent.myBorn.timer > 1.0f)
		yield return null;

		if(agent.myBorn.GetProvokeTime() > 0 && 
            !MainGameUnity.Instance.inTutorial)
		MainGameUnity.Instance.gameCamera.SetSpecTarget(this, agent.myBorn.GetProvokeTime() + 1, 7);
		Instantiate(VFXManager.Instance.CommonVFX[3], MainGameUnity.Instance.clientPosition(agent.myBorn.GetBornPosition() ), Quaternion.identity);
		
		//generate teleport ring VFX
		GameSkillUnity.PlaySkillSFX(999901, MainGameUnity.Instance.clientPosition(agent.myBorn.GetBornPosition() ));
	}

	/// <summary>
	/// Polls each frame until the agent is within the map half-width + 4 horizontally and the
	/// half-height vertically. The cast to WalkBorn relies on this only being started for BN_WALK.
	/// </summary>
	private IEnumerator delaySpecCamera()
    {
		//wait for runing at the entering
		while(true)
		{
			yield return null;
			
			b2Vec2 pos = agent.GetCenterPosition(); 
			if(Mathf.Abs(pos.x) <= agent.game.mapHalfWidth + 4 
				&& Mathf.Abs(agent.GetCenterPosition().y) <= agent.game.mapHalfHeight)
			{
				break;
			}
		}
		
		if(agent.myBorn.GetProvokeTime() > 0 && !MainGameUnity.Instance.inTutorial)
		{
			WalkBorn wb = (WalkBorn)agent.myBorn;
			MainGameUnity.Instance.gameCamera.SetSpecTarget(this, agent.myBorn.GetProvokeTime() + wb.GetWalkTime(), 7);
		}
	}

	/// <summary>
	/// Born states start the effect or camera focus that matches the born type. Idle after an
	/// animated birth sets the layer, and Disappear tears down the object.
	/// </summary>
	public virtual void SetStateCallBack(Agent.AG_STATES _state)
	{
		if(_state == Agent.AG_STATES.STATE_BORN)
		{
			if(agent.myBorn != null)
			{
				if(agent.bornType == Born.BN_TYPE.BN_TELEPORT)
				{
					StartCoroutine(delayTeleoprtVFX());
				}
				else if(agent.bornType == Born.BN_TYPE.BN_WALK)
				{
					StartCoroutine(delaySpecCamera());
				}
				else if(agent.bornType == Born.BN_TYPE.BN_ANIM && agent.myBorn.GetProvokeTime() > 0 && !MainGameUnity.Instance.inTutorial)
				{
					AnimBorn ab = (AnimBorn)agent.myBorn;
					MainGameUnity.Instance.gameCamera.SetSpecTarget(this, agent.myBorn.GetProvokeTime() + ab.GetAnimTime(), 7);
				}
			}
		}
		else if(_state == Agent.AG_STATES.STATE_IDLE)
		{
			if(agent.bornType == Born.BN_TYPE.BN_ANIM)
			{
				if(agent.isPlayerAgent)
				SetPlayerAgent(true);
				else
				SetPlayerAlllie(agent.isAlllieAgent);
			}
		}
		else if(_state == Agent.AG_STATES.STATE_DISAPPEAR)
		{
			OnDisappear();
		}
	}
	
	/// <summary>
	/// Each struck SKL_EMT_STRIKE skill reuses the CloseStrikeUnity bound to it, or adds one, so
	/// each skill gets one component that is triggered.
	/// </summary>
	public virtual void StartAttackCallBack()
	{
		//CloseAttackStrike
		for(int i=0; i<agent.skills.Count; i++)
		{
			if(agent.skills[i].skillType == GameSkill.SKL_TYPE.SKL_EMT_STRIKE)
			{
				CloseStrike cs = (CloseStrike)agent.skills[i];
				
				if(cs.Strike)
				{
					CloseStrikeUnity[] ups = GetComponents<CloseStrikeUnity>();
					CloseStrikeUnity u = null;
					if(ups != null)
					for(int p=0; p<ups.Length; p++)
					{
						if(ups[p].closeSkill == cs)
						{
							u = ups[p];
							break;
						}
					}

					if(u == null)
					{
						u = gameObject.AddComponent<CloseStrikeUnity>();
						u.closeSkill = cs;
					}
					u.trigger();

				}
			}
		}
	}
#endregion
}
