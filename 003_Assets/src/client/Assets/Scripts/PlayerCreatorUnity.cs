/*
 * Scene singleton that builds client actors. CreateActor makes a GameObject and adds view and
 * animation components. It fills model, sound-bundle and clip data from the card and model tables,
 * sets ray layers by action type, and adds a kinematic collider, a center transform and a shadow.
 * Finally it registers the view in MainGameUnity's agentList by id. Instance is assigned in Awake,
 * so callers must run after it. CreateActorByAgent links the view to its simulation agent.
 */
using UnityEngine;

using TheGate;

public class PlayerCreatorUnity : MonoBehaviour
{
	#region Properties
		public static PlayerCreatorUnity Instance;
	#endregion
	
	// Constructor
	public PlayerCreatorUnity()
	{
	}
	
	void Awake()
	{
		Instance		= this;	
	}
	
	/// <summary>
	/// Returns null for an unknown cardID. Otherwise the radius is 1.5 times the card size, e.g. a
	/// size of 2 gives a radius of 3 and a shadow 9 wide.
	/// </summary>
	public AgentUnity CreateTutorialActor(int id, Agent.AG_TYPE agentType, Action.ACT_TYPE actonType, int cardID, int teamID, Vector3 position)
	{
		AgentUnity ag = null;
		
		if(DataManager.Instance.CardData.ContainsKey(cardID))
		{
			ag	= CreateActor(id, agentType, actonType, cardID, teamID, position, 
				                     	DataManager.Instance.CardData[cardID].Size * 1.5f);
			ag.agAnim.SetAttackTime(DataManager.Instance.CardData[cardID].AttackDuration);
		}
			
		return ag;		
	}
	
	public void CreateActorByAgent(Agent ag)
	{
		// The position is converted from server to client space, and the radius comes from the
		// simulation agent.
		AgentUnity agent	= CreateActor(ag.id, ag.agentType, ag.actionType, ag.cardID, ag.teamID, MainGameUnity.Instance.clientPosition(ag.Position), ag.radius);
		agent.agent	= ag;
		// Player agents get the player flag, and all others get the ally flag from the agent.
		if(ag.isPlayerAgent)
		{
			agent.SetPlayerAgent(true);	
		}
		else
		{
			agent.SetPlayerAlllie(ag.isAlllieAgent);
		}
	}
	
	public AgentUnity CreateActor(int id, Agent.AG_TYPE agentType, Action.ACT_TYPE actonType, int cardID, int teamID, Vector3 position, float radius)
	{
		GameObject actor = null;
		
		actor			= new GameObject("Actor");
		actor.transform.position	= position;
		actor.transform.rotation	= Quaternion.Euler(0,90,0);
		actor.transform.localScale	= Vector3.one;
		actor.tag					= "Agent";
		
		AgentUnity ag	= actor.GetComponent<AgentUnity>() as AgentUnity;
		if(ag == null)
		{
			ag = actor.AddComponent<AgentUnity>();
		}
		
		ag.agAnim		= actor.GetComponent<AgentAnimation>() as AgentAnimation;
		if(ag.agAnim == null)
		{
			ag.agAnim	= actor.AddComponent<AgentAnimation>();
		}
		
		// With an unknown card, the model, bundle and animation fields keep their defaults.
		if(DataManager.Instance.CardData.ContainsKey(cardID))
		{
			ag.ModelScale 				= DataManager.Instance.CardData[cardID].clientScale;
			ag.BundleName				= DataManager.Instance.ModelData[DataManager.Instance.CardData[cardID].ModelID].Name;
			ag.WeaponSoundBundleName	= DataManager.Instance.ModelExtendData[DataManager.Instance.CardData[cardID].ModelID].WeaponSoundBundle;
			ag.VOBundleName				= DataManager.Instance.ModelExtendData[DataManager.Instance.CardData[cardID].ModelID].VOSoundBundle;;
			
			// Uses the first group whose lowercased name, prefixed with an underscore, appears in
			// the lowercased bundle name. For example, bundle "hero_knight" matches group
			// "Knight". If no group matches, the clip names and timings stay unset.
			for(int i=0; i<GamePrefabs.Instance.AnimGroups.Length; ++i)
			{
				if(ag.BundleName.ToLower().Contains("_"+GamePrefabs.Instance.AnimGroups[i].GroupName.ToLower()))
				{
					ag.AnimGroup		= GamePrefabs.Instance.AnimGroups[i];
					// Normal and critical attacks share AtkAnimTime, and the critical clip is
					// Attack1.
					ag.agAnim.AniAttack_Time			= DataManager.Instance.ModelData[DataManager.Instance.CardData[cardID].ModelID].AtkAnimTime;
					ag.agAnim.AniCritAttack_Time		= DataManager.Instance.ModelData[DataManager.Instance.CardData[cardID].ModelID].AtkAnimTime;
					ag.agAnim.AniMove_Speed				= DataManager.Instance.ModelData[DataManager.Instance.CardData[cardID].ModelID].MoveAnimTime;
					ag.agAnim.AniName_Attack			= new string[2];
					ag.agAnim.AniName_Attack[0]			= ag.AnimGroup.GetClipName(GamePrefabs.AnimationGroup.ClipType.Clip_Attack1);
					ag.agAnim.AniName_Attack[1]			= ag.AnimGroup.GetClipName(GamePrefabs.AnimationGroup.ClipType.Clip_Attack2);
					ag.agAnim.AniName_Magic				= ag.AnimGroup.GetClipName(GamePrefabs.AnimationGroup.ClipType.Clip_Attack_Summon);
					ag.agAnim.AniName_CritAttack		= ag.AnimGroup.GetClipName(GamePrefabs.AnimationGroup.ClipType.Clip_Attack1);
					ag.agAnim.AniName_Damage			= ag.AnimGroup.GetClipName(GamePrefabs.AnimationGroup.ClipType.Clip_Damage1);
					ag.agAnim.AniName_Idle				= ag.AnimGroup.GetClipName(GamePrefabs.AnimationGroup.ClipType.Clip_Idle1);
					ag.agAnim.AniName_Move				= ag.AnimGroup.GetClipName(GamePrefabs.AnimationGroup.ClipType.Clip_Move1);
					ag.agAnim.AniName_Death				= ag.AnimGroup.GetClipName(GamePrefabs.AnimationGroup.ClipType.Clip_Death1);
					ag.agAnim.AniName_Dizzy				= ag.AnimGroup.GetClipName(GamePrefabs.AnimationGroup.ClipType.Clip_Dizzy);
					ag.agAnim.AniName_Out				= ag.AnimGroup.GetClipName(GamePrefabs.AnimationGroup.ClipType.Clip_Out);
					ag.agAnim.AniName_Dash				= ag.AnimGroup.GetClipName(GamePrefabs.AnimationGroup.ClipType.Clip_Dash);
					
					break;
				}
			}
		}
		
		// Priests ray against the player, alliance and enemy layers, and the other listed types
		// only against enemies. Any other type leaves rayLayer unchanged.
		if(actonType == Action.ACT_TYPE.ACT_WARRIOR)
		{
			ag.rayLayer	= 1 << LayerMask.NameToLayer("Enemy");
		}
		else if(actonType == Action.ACT_TYPE.ACT_PRIEST)
		{
			ag.rayLayer	= 	1 << LayerMask.NameToLayer("Player") | 
							1 << LayerMask.NameToLayer("Alliance") | 
							1 << LayerMask.NameToLayer("Enemy");
		}
		else if(actonType == Action.ACT_TYPE.ACT_MAGE)
		{
			ag.rayLayer	= 1 << LayerMask.NameToLayer("Enemy");
		}
		else if(actonType == Action.ACT_TYPE.ACT_SKILL_ATTACKER)
		{
			ag.rayLayer	= 1 << LayerMask.NameToLayer("Enemy");
		}
		
		if(actor.collider == null)
		{
			CapsuleCollider col			= actor.AddComponent<CapsuleCollider>() as CapsuleCollider;
			// Sizes are divided by the x scale. That scale was set to one above, so the values are
			// used as given.
			col.center					= new Vector3(1f, 3.5f, 0f) / actor.transform.localScale.x;
			col.height					= 7.0f / actor.transform.localScale.x;
			col.radius					= 3.4f / actor.transform.localScale.x;
		}
		
		if(actor.rigidbody == null)
		{
			Rigidbody rb				= actor.AddComponent<Rigidbody>() as Rigidbody;
			// Being kinematic with no gravity and all axes frozen, the body is never moved by
			// physics.
			rb.isKinematic				= true;
			rb.useGravity				= false;
			rb.constraints				= RigidbodyConstraints.FreezeAll;
		}
		
		// The center is a separate object placed at the actor's position.
		GameObject centerObj = new GameObject("center");
		ag.center						= centerObj.transform;
		ag.center.position				= actor.transform.position;
		
		//child fake shadow
		Transform fakeShadow			= Instantiate(GamePrefabs.Instance.FakeShadow) as Transform;
		fakeShadow.parent				= actor.transform;
		fakeShadow.localPosition		= Vector3.zero;
		// The shadow spans three times the radius on each ground axis and is nearly flat.
		fakeShadow.localScale			= new Vector3(3 * radius, 0.001f, 3 * radius);
		
		// The view is registered under the given id.
		MainGameUnity.Instance.agentList.Add(id, ag);
		
		return ag;
	}
}
