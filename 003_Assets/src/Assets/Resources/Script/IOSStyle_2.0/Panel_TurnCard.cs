/*
 * Runs the daily reward card flip. Set removes duplicate reward IDs, deals one ID to each card and
 * starts GameStartCoroutine. That coroutine waits for bundle loading, flashes the cards face up
 * and down, gathers them at targetPosition, deals them back to the positions recorded by
 * InitTrans, and finally enables their colliders. When MenuObject raises OndayRewardRandomItemOK,
 * the card at the static TurnIndex shows the first returned item and that ID leaves the pool.
 * OpenRewardDlg then reveals the other cards with leftover IDs and swaps this dialog for
 * DayRewardInfo_Dlg.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Mono script will be Added to MonoObj ====>card
/// 在DailyReward panel with item refresh flash Need Used on card activity
/// </summary>
public class Panel_TurnCard : MonoBehaviour 
{
	/// <summary>
	/// Index of the card that receives the server's item and is skipped when the other cards are
	/// refilled; it is static, so every instance shares it, and nothing here resets it.
	/// </summary>
	public static int TurnIndex = 0;
	[SerializeField]private List<DayRewardTurnItem> m_CardItems;
	[SerializeField]private Transform targetPosition;
	[SerializeField]private NGUIGrid m_Grid;
	/// <summary>
	/// Distinct reward IDs built by Set; the reveal steps remove IDs from it as cards are filled.
	/// </summary>
	private vectorInt m_rewardInt;
	
	/// <summary>
	/// Local card positions in m_CardItems order, used as the targets that deal the cards back
	/// after they gather.
	/// </summary>
	private List<Vector3> m_TransformList = new List<Vector3>();

	void Start()
	{
		// Removed again in OnDestroy so MenuObject does not call back into a destroyed panel.
		MenuObject.Instance.OndayRewardRandomItemOK += On_dayRewardRandomItemOK;
		// Colliders start off so no card can be picked before the shuffle ends.
		ShowBox(false);
		
	}
	
	private void InitTrans()
	{
		// Appends without clearing; the deal-back loop reads entries 0 to m_CardItems.Count-1.
		for (int index = 0; index < m_CardItems.Count; index ++)
		{
			Vector3 cTrans = m_CardItems[index].transform.localPosition;
			m_TransformList.Add(new Vector3(cTrans.x , cTrans.y,cTrans.z ));
		}
	}
	void OnDestroy()
	{
		MenuObject.Instance.OndayRewardRandomItemOK -= On_dayRewardRandomItemOK;
	}
	private IEnumerator GameStartCoroutine()
	{
		//	Other panel have not loaded self resource so that..
		InitTrans();
		ShowBox(false);
		// Waits while ResourceManager reports a bundle loading, capped at 30 seconds of real time
		// so the animation still runs if loading never finishes.
		float timemax = Time.realtimeSinceStartup + 30;
		while( ResourceManager.isLoadingBundle && Time.realtimeSinceStartup < timemax)	
		{
			yield return null;
		}
		yield return new WaitForSeconds(1.0f);
		for (int index = 0; index < m_CardItems.Count; index ++)
		{
			m_CardItems[index].Preview(false ,0.1f);
		}

		yield return new WaitForSeconds(0.2f);
		yield return null;
		SoundManager.Instance.uiSounds.Play("MW-SFX-UI-DailyRewards-Select-01",gameObject);
		// All faces stay up for 0.75 s, then turn down before the shuffle.
		for (int index = 0; index < m_CardItems.Count; index ++)
		{
			m_CardItems[index].Preview(true ,0.3f);
		}
		yield return new WaitForSeconds(0.75f);
		SoundManager.Instance.uiSounds.Play("MW-SFX-UI-DailyRewards-Select-02",gameObject);
		for (int index = 0; index < m_CardItems.Count; index ++)
		{
			m_CardItems[index].Preview(false ,0.3f);
		}
		yield return new WaitForSeconds(0.35f);
		float t = Time.realtimeSinceStartup + 3;
		Vector3 tP = targetPosition.localPosition;
		
		for (int index = 0; index < m_CardItems.Count; index ++)
		{
			// Every card goes to the same x/y but keeps its own TZ depth, so the stacked cards
			// keep a draw order.
			TweenPosition.Begin(m_CardItems[index].gameObject , 0.3f , new Vector3(tP.x, tP.y, (float)m_CardItems[index].GetComponent<DayRewardTurnItem>().TZ));
			
		}	
		yield return new WaitForSeconds(0.7f);
		SoundManager.Instance.uiSounds.Play("MW-SFX-UI-DailyRewards-Select-03",gameObject);
		// Cards return one at a time, 0.15 s apart, to their saved positions.
		for (int index = 0; index < m_CardItems.Count; index ++)
		{
			TweenPosition.Begin(m_CardItems[index].gameObject , 0.3f , 
				                                                                                 new Vector3(m_TransformList[index].x , m_TransformList[index].y,(float)m_CardItems[index].GetComponent<DayRewardTurnItem>().TZ ));
			yield return new WaitForSeconds(0.15f);
		}
		yield return new WaitForSeconds(1.0f);
		// Only from here can a card be clicked.
		ShowBox(true);
	}

	/// <summary>
	/// 因为可以重复的物体不多，这样做感觉没什么问题
	/// </summary>
	public void Set(vectorInt rewardInt)
	{
		// Keeps first-occurrence order while dropping repeats, e.g. [5,3,5,7] becomes [5,3,7].
		vectorInt tTempVInt = new vectorInt();
		for ( int tRIndex = 0; tRIndex < rewardInt.Count; tRIndex ++)
		{
			bool tIsNeed = false;
			int tRID = (int)rewardInt[tRIndex];
			for(int tTempIndex = 0;tTempIndex < tTempVInt.Count; tTempIndex ++)
			{
				if(tRID == (int)tTempVInt[tTempIndex])
				{
					tIsNeed = true;
					break;
				}
			}
			if(!tIsNeed)
			{
				tTempVInt.Add(tRID);
			}
		}
		m_rewardInt = new vectorInt();
		m_rewardInt.Clear();
		for ( int tTIndex = 0; tTIndex < tTempVInt.Count; tTIndex ++)
		{
			m_rewardInt.Add(tTempVInt[tTIndex]);
		}
		
		// Card i gets the i-th distinct ID, so there must be at least as many distinct IDs as
		// cards.
		for (int index = 0; index < m_CardItems.Count ; index ++)
		{
			m_CardItems[index].Set((int)m_rewardInt[index],index);
		}
		// Each call to Set replays the whole shuffle.
		StartCoroutine(GameStartCoroutine());
	}
	
	/// <summary>
	/// disable Card Msg
	/// </summary>
	public void ShowBox(bool isShow)
	{
		for (int index = 0; index < m_CardItems.Count ; index ++)
		{
			DayRewardTurnItem tTurnItem = m_CardItems[index];
			// Every card needs a BoxCollider component.
			BoxCollider tCatCollider = tTurnItem.GetComponent<BoxCollider>();
			tCatCollider.enabled  = isShow;
		}
	}
	
	private void On_dayRewardRandomItemOK (mapIntInt itemResultMap)
	{
		// 玩家 选中点击的牌子 应该给她刚刚抽中的东东；
		vectorInt tVectorInt = m_rewardInt;
		// Only the first entry of the map is used: its key becomes the chosen card's face, and the
		// first matching ID is removed from the pool so the other cards show different items.
		foreach (KeyValuePair<int,int>kvp in itemResultMap)
		{
			int TempItemID = kvp.Key;
			int TempItemUUID = kvp.Value;
			m_CardItems[TurnIndex].Set(TempItemID,TurnIndex);
			m_CardItems[TurnIndex].GetComponent<DayRewardTurnItem>().Preview(true ,0.3f);

			for(int tIndex = 0;tIndex < tVectorInt.Count; tIndex ++)
			{
				if((int)tVectorInt[tIndex] == TempItemID)
				{
					tVectorInt.RemoveAt(tIndex);
					break;
				}
			}

			break; // 如果有多个产生的 只取第一个
			
		}			

		// The full map still goes on to the info dialog.
		StartCoroutine(OpenRewardDlg(itemResultMap,tVectorInt));
	}

	private IEnumerator OpenRewardDlg(mapIntInt itemResultMap ,vectorInt tRewardInt)
	{
		yield return null;
		yield return new WaitForSeconds(1.0f);
		//	刷新其他的牌子
		for (int tRIndex = 0; tRIndex < m_CardItems.Count; tRIndex ++)
		{
			if(tRIndex != TurnIndex)
			{
				// Each revealed card takes its ID out of the pool, so no two of them repeat; the
				// pool must hold enough IDs for the remaining cards.
				int tPick = Random.Range(0,tRewardInt.Count - 1);
				m_CardItems[tRIndex].Set((int)tRewardInt[tPick],tRIndex);
				m_CardItems[tRIndex].GetComponent<DayRewardTurnItem>().Preview(true ,0.3f);
				tRewardInt.RemoveAt(tPick);
			}
		}
		yield return new WaitForSeconds(2.0f);
		// Replaces this dialog with DayRewardInfo_Dlg, whose OK button closes it through
		// CloseReward.
		PanelManagerCtrl.DestroyDialog("TurnCard_Dlg");

		PanelManagerCtrl.ShowDialog("DayRewardInfo_Dlg");

		PanelManagerCtrl.GetDialogComponent<Panel_DayRewardInfo>("DayRewardInfo_Dlg").SetBtnAndLabel(StringLoc.Loc("OK"),CloseReward);
		PanelManagerCtrl.GetDialogComponent<Panel_DayRewardInfo>("DayRewardInfo_Dlg").Set(itemResultMap);
	}

	
	public void CloseReward()
	{
		PanelManagerCtrl.DestroyDialog("DayRewardInfo_Dlg");
	}
}
