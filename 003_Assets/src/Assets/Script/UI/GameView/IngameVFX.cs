/*
 * Spawns floating text and flying effects over the UI in response to menu events: HP changes,
 * pickups, match start and kills. Start subscribes to all of them and OnDestroy removes the
 * handlers. A world position is converted to UI space by projecting it to the screen with the game
 * camera, mapping it back through the UI camera and flattening z to 0. Text nodes come from one of
 * two prefabs and are sized through IngameFloatText. Kill effects fly through BezierVFX toward the
 * element gauge.
 */
using UnityEngine;
using TheGate;

public class IngameVFX : MonoBehaviour {
	[SerializeField]
	Transform m_FloatText;
	[SerializeField]
	Transform m_FloatTextCrit;
	[SerializeField]
	Transform[] m_ElementVFX;
	[SerializeField]
	Transform[] m_ElementEndPosition;
	
	void Start () {
		MenuObject.Instance.onAgentHPChange += On_AgentHPChange;
		MenuObject.Instance.onPickupObject += On_PickupObject;
		MenuObject.Instance.onMatchStart += On_GameStart;
		MenuObject.Instance.onAgentKill += On_KillEnemy;
	}
	
	void OnDestroy()
	{
		
		MenuObject.Instance.onAgentHPChange -= On_AgentHPChange;
		MenuObject.Instance.onPickupObject -= On_PickupObject;
		MenuObject.Instance.onMatchStart -= On_GameStart;
		MenuObject.Instance.onAgentKill -= On_KillEnemy;
	}
	
	/// <summary>
	/// Converts the agent's world position to a pixel position with the game camera, then to a
	/// point in the UI camera's world, so the text appears over the agent. The local scale is reset
	/// to one after parenting to keep the prefab's size.
	/// </summary>
	void ShowFloatText( string text, Vector3 position, float scale )
	{
		Vector3 screenPos = MainGameUnity.Instance.gameCamera.mCamera.WorldToScreenPoint(position);
		screenPos = CameraTool.uiCamera.GetComponent<Camera>().ScreenToWorldPoint(screenPos);
		screenPos.z = 0;
		Transform floatNode = Instantiate( m_FloatText ) as Transform;
		floatNode.parent = transform;
		floatNode.localScale = Vector3.one;
		floatNode.position = screenPos;
		floatNode.GetComponent<IngameFloatText>().SetText( text, scale );
		
	}

	void ShowCriticalFloatText( string text, Vector3 position, float scale )
	{
		Vector3 screenPos = MainGameUnity.Instance.gameCamera.mCamera.WorldToScreenPoint(position);
		screenPos = CameraTool.uiCamera.GetComponent<Camera>().ScreenToWorldPoint(screenPos);
		screenPos.z = 0;
		Transform floatNode = Instantiate( m_FloatTextCrit ) as Transform;
		floatNode.parent = transform;
		floatNode.localScale = Vector3.one;
		floatNode.position = screenPos;
		floatNode.GetComponent<IngameFloatText>().SetText( text, scale );
		
	}
	
	/// <summary>
	/// Takes no world position and places the text at the UI origin.
	/// </summary>
	void ShowFloatText( string text, float scale )
	{
		Vector3 screenPos = Vector3.zero;
		Transform floatNode = Instantiate( m_FloatText ) as Transform;
		floatNode.parent = transform;
		floatNode.localScale = Vector3.one;
		floatNode.position = screenPos;
		floatNode.GetComponent<IngameFloatText>().SetText( text, scale );
		
	}
	
	/// <summary>
	/// Shows the text only when GameType is above 0 and not 3.
	/// </summary>
	void On_GameStart( int id, int difficult )
	{
		if (PlayerInfomation.Instance.GameType != 3 && PlayerInfomation.Instance.GameType > 0)
		{
			ShowFloatText(StringLoc.Loc("tEnergyCost"), 2.0f);
		}
	}

	/// <summary>
	/// Uses the same three item IDs as the drop counter, and a count of 0 shows nothing. The text
	/// is wrapped in an NGUI colour tag.
	/// </summary>
	void On_PickupObject( Vector3 positon, int ItemID, int count )
	{
		if (count == 0) 
		{
			return;
		}
		
		string t_Text = string.Empty;
		if(ItemID == 99999)
		{
			t_Text = string.Format(StringLoc.Loc("fPickMoney"), count);
		}
		else if(ItemID == 40001)
		{
			t_Text = string.Format(StringLoc.Loc("fPickCardOrEquip1"), count);
		}
		else if(ItemID == 40002)
		{
			t_Text = string.Format(StringLoc.Loc("fPickItem"), count);
		}
		
		t_Text = "[ffff00]"+t_Text+"[-]";
		ShowFloatText( t_Text, positon, 1.0f);
	}

	/// <summary>
	/// Damage to allies or the player is not shown, only their healing, and summons show nothing.
	/// Flags are checked in the order dodge, absorb, double, critical, and only the first one set
	/// counts. A hit with both the double and critical bits therefore shows at scale 2 with the
	/// double colour. Dodge and absorb replace the number with a localized word.
	/// </summary>
	void On_AgentHPChange( AgentUnity ag, int HPDelta, AgentUnity Sender, MainGame.EMT_TYPE Element, TheGate.Agent.AG_HURT_TYPE ChangeType, int resultFlag )
	{
		
		if (ag != null)
		{
			if (ag.IsAlllieAgent() || ag.IsPlayerAgent())
			{
				if (HPDelta < 0)
					return;
			}
			
			if (ag.agent.isSummonAgent)
            {
                return;
            }
			
			string text = HPDelta.ToString();
			if (HPDelta > 0)
			{
				text = "[00ff00]+"+text+"[-]";
			}
			
			float t_Scale = 1.0f;
			if ((resultFlag & (int)GameDef.MT_EXTERN_RESULT_FLAG.MT_EXTERN_RESULT_FLAG_DODGE) > 0)
			{
				text = StringLoc.Loc("gDodge");
			}
			else if ((resultFlag & (int)GameDef.MT_EXTERN_RESULT_FLAG.MT_EXTERN_RESULT_FLAG_ABSORB) > 0)
			{
				text = StringLoc.Loc("gAbsorb");
			}
			else if ((resultFlag & (int)GameDef.MT_EXTERN_RESULT_FLAG.MT_EXTERN_RESULT_FLAG_DOUBLE) > 0)
			{
				t_Scale = 2.0f;
				text = "[52edff]"+text+"[-]";
				ShowCriticalFloatText( text, ag.transform.position, t_Scale);
				return;
			}
			else if ((resultFlag & (int)GameDef.MT_EXTERN_RESULT_FLAG.MT_EXTERN_RESULT_FLAG_CRITICAL) > 0)
			{
				t_Scale = 1.5f;
				text = "[ff8833]"+text+"[-]";
				ShowCriticalFloatText( text, ag.transform.position, t_Scale);
				return;
			}
			
			ShowFloatText( text, ag.transform.position, t_Scale);
		}
	}
	
	/// <summary>
	/// Runs only while the element gauge is enabled. Four effects of the killer's element spawn at
	/// the dead agent's UI position and are parented to that element's end point. Element 1 uses
	/// index 0 of both arrays.
	/// </summary>
	void On_KillEnemy( AgentUnity killer, AgentUnity ag, int elementPoint )
	{
		if (!GameUI.Instance.GetElementGage().IsEnabled)
		{
			return;
		}
		
		Vector3 screenPos = MainGameUnity.Instance.gameCamera.mCamera.WorldToScreenPoint(ag.transform.position);
		screenPos = CameraTool.uiCamera.GetComponent<Camera>().ScreenToWorldPoint(screenPos);
		screenPos.z = 0;
		
		int elementType = (int)killer.agent.element;
		for (int i = 0; i < 4; i++)
		{
			Transform floatNode = Instantiate( m_ElementVFX[elementType-1], screenPos, Quaternion.identity ) as Transform;
			floatNode.parent = m_ElementEndPosition[elementType-1];
			floatNode.localScale = Vector3.one;
			BezierVFX  bezierItem = floatNode.GetComponent<BezierVFX>();
			bezierItem.startPosition = screenPos;
			bezierItem.endPosition = m_ElementEndPosition[elementType-1].position;
			// The end point is moved 0.025 down in z, and the anchor a further 0.03, giving the
			// curve points distinct depths.
			bezierItem.endPosition.z -= 0.025f;
			float posX = 0,posY = 0;
			
			// The anchor is random, so each of the four copies bends differently. On the left
			// side, x falls between -50 and the start x; otherwise it falls between the start x
			// and 50. y falls between -30 and the start y.
			if( screenPos.x < 0)
				posX = UnityEngine.Random.Range(-50, screenPos.x);
			else
				posX = UnityEngine.Random.Range(screenPos.x, 50);
			
			posY = UnityEngine.Random.Range(-30, screenPos.y);
			
			Vector3 anchorPoint = new Vector3( posX, posY, bezierItem.endPosition.z - 0.03f);
			bezierItem.anchorPoint = anchorPoint;
		}
		
        // Plays one sound per kill, after all four effects have spawned.
        SoundManager.Instance.uiSounds.Play("UI_DeathSpirit", gameObject);
	}
	
}
