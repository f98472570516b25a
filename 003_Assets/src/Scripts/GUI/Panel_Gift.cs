/*
 * Gift dialog that lists one GiftItem for each entry in the player's online-reward dictionary and
 * refreshes an item when the day-online-reward event reports its ID. Closing tweens the content
 * back to the start transform over 0.2 seconds and destroys the dialog when the tween finishes.
 * The camera stays locked from the close click until that destroy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Panel_Gift:MonoBehaviour
{
	
	[SerializeField]
	private  XUIButton m_Close;
	
	[SerializeField]
	private GameObject m_Prefab;
	
	[SerializeField]
	private NGUIGrid m_Grid;
	
	[SerializeField]
	private GameObject m_Content;
	
	[SerializeField]
	private Transform m_EndTrans;
	
	[SerializeField]
	private Transform m_StartTrans;
	
	private List<GiftItem> m_ListGift =new List<GiftItem>();

	public static DateTime GiftTime;

	private void Start()
	{
		m_Close.AddClickDelegate(CloseDelegate);
		Init();

		MenuObject.Instance.onGetDayOnlineReward += new MenuObject.on_GetDayOnlineReward(onGetDayOnlineReward);
	}

	private void OnDestroy()
	{
		MenuObject.Instance.onGetDayOnlineReward -= new MenuObject.on_GetDayOnlineReward(onGetDayOnlineReward);
	}

	/// <summary>
	/// Scans every item and re-Sets each one whose reward ID equals id with the dictionary's
	/// current entry for that ID.
	/// </summary>
	private void onGetDayOnlineReward(int id){
		for(int i = 0,iMax = m_ListGift.Count;i < iMax;i++){
			if(m_ListGift[i].GetSOnlineOneRewardInfo().ID == id){
				m_ListGift[i].Set(PlayerInfomation.Instance.OnlineRewardInfo.rewardinfo[id]);
			}
		}
	}

	private void CloseDelegate(GameObject tObject)
	{
		// The lock is released in OnFinished, after the dialog has been destroyed.
		CameraTool.Lock(true);
		TweenTransform tween=TweenTransform.Begin(m_Content.gameObject,0.2f,m_StartTrans);
		tween.onFinished+=OnFinished;
	}

	private void OnFinished(NGUITweener nTweeer)
	{
		PanelManagerCtrl.DestroyDialog("Gift_Dlg");
		CameraTool.Lock(false);
	}
	
	private void Init()
	{
		m_ListGift.Clear();
		
		// Items are created in the dictionary's enumeration order, and the grid is repositioned
		// once at the end.
		foreach(KeyValuePair<int,SOnlineOneRewardInfo> i  in PlayerInfomation.Instance.OnlineRewardInfo.rewardinfo)
		{
			SOnlineOneRewardInfo a =i.Value;

			CreateGiftItem(a);
		}
		
		m_Grid.Reposition();
	}
	
	private void CreateGiftItem(SOnlineOneRewardInfo OnLineRewardInfo)
	{
		GameObject tObject = Instantiate(m_Prefab) as GameObject;
		tObject.transform.parent = m_Grid.transform;
		
		// Named by reward ID, so reward 3 becomes "Gift3".
		tObject.name = string.Format("Gift{0}",OnLineRewardInfo.ID);
		tObject.transform.localPosition = new Vector3(0,0,0);
		tObject.transform.localScale = new Vector3(1,1,1);
		tObject.transform.localRotation=Quaternion.identity;
		GiftItem oItem=tObject.GetComponent<GiftItem>();  
		oItem.Set(OnLineRewardInfo);
		m_ListGift.Add(oItem);
	}
}
