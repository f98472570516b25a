/*
 * Fills a tooltip for an item id and places it beside a screen point. Set sends card ids to the
 * card detail dialog, ids 99999 through 100008 to fixed localized texts, and other ids to an item
 * table lookup. SetPosition sizes the background to the text and then offsets the dialog, so Set
 * should run first.
 */
using UnityEngine;
using System.Collections;

public class Panel_ItemTips : MonoBehaviour
{
	[SerializeField]
	private NGUILabel m_Des;
	
	[SerializeField]
	private GameObject m_Object;
	
	[SerializeField]
	private NGUISprite m_Sprite;
	
	[SerializeField]
	private XUIButton m_Btn;
	
	private void Start()
	{
		m_Btn.AddClickDelegate(CloseDelegate);
	}
	
	public void Set(int fID)
	{
		if(DataManager.Instance.CardData.ContainsKey(fID))
		{
			PanelManagerCtrl.ShowDialog("CardDetail_Dlg");
			// Card ids open the card detail dialog and return, which leaves this dialog's label
			// unchanged.
			PanelManagerCtrl.GetDialogComponent<Panel_CardDetail>("CardDetail_Dlg").Set(new CardInfo(fID,false));
			return;
		}
		
		// Ids in this range that have no branch below, such as 100006, keep the previous text.
		if(fID > 99998 && fID < 100009)
		{
			if(fID == 99999)
			{
				
				m_Des.text = StringLoc.Loc("teCoin");
			}
			else if(fID == 100002)
			{
				
				m_Des.text = StringLoc.Loc("teCrystal");
			}
			else if(fID == 100000)
			{
				
				m_Des.text = StringLoc.Loc("teGold");
			}
			else if(fID == 100001)
			{
				
				m_Des.text = StringLoc.Loc("teFriendPoint");
			}
			else if(fID == 100004)
			{
				
				m_Des.text = StringLoc.Loc("tePVPCoin");
			}
			else if(fID == 100003)
			{
				
				m_Des.text = StringLoc.Loc("teVirago");
			}
			else if(fID == 100005)
			{
				
				m_Des.text = StringLoc.Loc("teEnergyStone");
			}
            else if (fID == 100007)
            {
                m_Des.text = StringLoc.Loc("teGuildDedicate");
            }
            else if (fID == 100008)
            {
                m_Des.text = StringLoc.Loc("teGuildLiveness");
            }
		}
		else
		{
			UpdateInfo(fID);
		}
	}
	
	private void UpdateInfo(int fID)
	{
		try
		{
            // A missing id makes the indexer throw; the catch logs the id, and the label keeps its
            // old text.
            UseItemData itemdata = DataManager.Instance.ItemData[fID];
            m_Des.text = string.Format(StringLoc.Loc("tTipsInfo1"), itemdata.Name, itemdata.Tips);
		}
		catch(System.Exception)
		{
			Debug.LogError("Tips Error ID:" + fID);
		}
	}
	
	public void SetPosition(Vector3 fVector)
	{
		
		AutoInfo();
		
		gameObject.transform.position = new Vector3(fVector.x,fVector.y,fVector.z);
		
		Vector3 temp = gameObject.transform.localPosition; 
		
		// A local x above zero means the tip is right of the parent's origin, so it moves left by
		// 150 plus the background width. For example, x 200 and width 300 give -250. Otherwise it
		// moves right by 150.
		if(gameObject.transform.localPosition.x > 0)
		{
			gameObject.transform.localPosition = new Vector3(temp.x -150 - m_Sprite.transform.localScale.x ,temp.y,temp.z);
		}
		else
		{
			gameObject.transform.localPosition = new Vector3(temp.x + 150,temp.y,temp.z);
		}
		
		temp = gameObject.transform.localPosition; 
		
		// A tip in the upper half shifts up by a fixed 128, and one in the lower half shifts up by
		// the background height.
		if(gameObject.transform.localPosition.y > 0)
		{
			gameObject.transform.localPosition = new Vector3(temp.x,temp.y + 128,temp.z);
		}
		else
		{
			gameObject.transform.localPosition = new Vector3(temp.x,temp.y + m_Sprite.transform.localScale.y,temp.z);
			
		}
	}
	
	private void AutoInfo()
	{
		int tHeight = (int)m_Des.relativeSize.y;
		Debug.Log("tHeight:" + tHeight);
		// The height grows by 60 per unit of label height, plus 80. For example, 3 gives 260.
		m_Sprite.transform.localScale = new Vector3(m_Sprite.transform.localScale.x,tHeight*60+80,m_Sprite.transform.localScale.z);
		m_Sprite.MakePixelPerfect();
	}
	
	public void CloseDelegate(GameObject fObject)
	{
		PanelManagerCtrl.DestroyDialog(gameObject.name);
		
	}
	
	IEnumerator Closepanel()
	{
		yield return null;
		TweenScale tS = TweenScale.Begin(m_Object,0.2f,new Vector3(0.2f,0.2f,0.2f));
		tS.method = NGUITweener.Method.EaseOut;
		yield return new WaitForSeconds(0.2f);
		PanelManagerCtrl.DestroyDialog(gameObject.name);
        CameraTool.Lock(false);
	}
}
