/*
 * Reveal sequence for a batch of equipment. Set must fill the list before Start runs, because
 * Start launches a coroutine that shows each item in turn in the EquipHolder with tweens and
 * sounds. Items of rarity 3 or 4 get an extra effect and longer pauses. When the coroutine
 * finishes or Skip is pressed, OnEnd fades out the loop sound, opens the reward dialog with every
 * item sorted by rarity then level, and deactivates this panel. The Next button sets m_Skip, which
 * stops the loop at its next check.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Panel_EquipGacha : MonoBehaviour {

	[SerializeField]
	private EquipHolder m_EquipHolder;
	
	[SerializeField]
	private Transform m_LevelUpVFXPrefab;
	
	[SerializeField]
	private Transform m_RareVFXPrefab;
	
	
	[SerializeField] 
	private XUIButton m_SkipButton ;

	[SerializeField] 
	private XUIButton m_NextButton;

	[SerializeField] 
	private NGUILabel m_Label ;
	
	[SerializeField]
	private GameObject m_LabelObj;
	
	[SerializeField]
	private NGUILabel m_title;
	
	[SerializeField]
	private Transform m_LabelBg;
	
	
	private bool m_Skip;
	
	private AudioSource m_LoopSound;
	
	private string m_BackPanel = "Shop_Panel";
	
	/// <summary>
	/// Panel the reward dialog returns to; defaults to "Shop_Panel".
	/// </summary>
	public string BackPanel{
		set{
			m_BackPanel = value;
		}
	}
	
	private List<EquipmentInfo> m_EquipList = new List<EquipmentInfo>();

	// Use this for initialization
	void Start () {
		m_SkipButton.AddClickDelegate(SkipDelegate);
		m_NextButton.AddClickDelegate(NextDelegate);
		
		//spawn card
		StartCoroutine(showCardCoroutine());
		
		// play loop sound
		m_LoopSound = SoundManager.Instance.uiSounds.PlayLoop("UI_SummonLoop",SoundManager.Instance.gameObject);
		
		// Fades the looping sound in over one second; OnEnd fades it out the same way.
		SoundManager.Instance.PlayFadeAudio(m_LoopSound, true, 1f);
	}
	
	private void Destroy ()
	{
		if(m_LoopSound!=null)
		{
			GameObject.Destroy(m_LoopSound.gameObject);
		}
	}
	
	public void Set(List<EquipmentInfo> cardList ,string title)
	{
		foreach (EquipmentInfo card in cardList)
		{
			m_EquipList.Add(card);
		}
		
		m_title.text = title;
	}
	
	private IEnumerator showCardCoroutine(){
		
		
		// An empty list reaches OnEnd straight away. m_Skip is checked before each item and again
		// after the rare effect's 0.3 second pause.
		for(int i = 0 ; i<m_EquipList.Count; i++){
			if(m_Skip)
				break;
			
			int rare = IsRare(m_EquipList[i]);
			
			//rare prefab
			if(rare!=0){
				//play rare sound effect
				SoundManager.Instance.uiSounds.Play("UI_CardFlip", SoundManager.Instance.gameObject);
				
				
				// Rarity 3 (type 1) uses m_RareVFXPrefab and rarity 4 (type 2) uses
				// m_LevelUpVFXPrefab. The effect is destroyed here only when skipping during its
				// pause.
				Transform vfx = rare==1? m_RareVFXPrefab : m_LevelUpVFXPrefab;
				
				vfx = (GameObject.Instantiate(vfx)as Transform);
				SoundManager.Instance.uiSounds.Play("UI_RareCardLoop", SoundManager.Instance.gameObject);
				vfx.parent = transform;
				
				vfx.localPosition = new Vector3(0,0,0);
				vfx.localScale = Vector3.one;
				
				yield return new WaitForSeconds(0.3f);
				
				if(m_Skip)
				{
					GameObject.Destroy(vfx.gameObject);
					break;
				}
			}
			
			
			
			m_EquipHolder.Set(m_EquipList[i]);
			
			m_LabelObj.SetActive(true);
			
			string str = string.Format(StringLoc.Loc("tBaibao_CardTips_0007"),m_EquipHolder.Equip.Info.Data.Name);
			m_Label.text = str;
			
			
			// Resetting and then enabling restarts each tween from its beginning for every item,
			// on both the label background and the holder.
			NGUITweener[] tweeners = m_LabelBg.GetComponents<NGUITweener>();
			
			foreach(NGUITweener tweener in tweeners)
			{
				tweener.Reset();
				tweener.enabled = true;
			}
			
			// show card
			tweeners = m_EquipHolder.GetComponents<NGUITweener>();
			
			foreach(NGUITweener tweener in tweeners)
			{
				tweener.Reset();
				tweener.enabled = true;
			}
			
			// play sound
			bool isBigCard = rare!=0;
			// After appearing, rare items hold for 0.8 + 2.5 seconds and others for 0.1 + 0.5.
			// Rare items also wait 0.3 seconds before appearing.
			yield return new WaitForSeconds(isBigCard?0.8f:0.1f);
			
			
			if(isBigCard)
			{
				NGUITools.SetActive(m_LabelObj, false);
				//play cheer sound effect
				SoundManager.Instance.uiSounds.Play("UI_CheerLong", SoundManager.Instance.gameObject);
				SoundManager.Instance.uiSounds.Play("UI_RareCardFlip", SoundManager.Instance.gameObject);
			}else{
				
				SoundManager.Instance.uiSounds.Play("UI_CardFlip", SoundManager.Instance.gameObject);
				SoundManager.Instance.uiSounds.Play("UI_CheerShort", SoundManager.Instance.gameObject);
			}
			
			yield return new WaitForSeconds(isBigCard?2.5f:.5f);
			
			if(isBigCard)
			{
				NGUITools.SetActive(m_LabelObj, false);
			}
		}

		
		OnEnd();
		
	}
	
	private void OnEnd(){
		SoundManager.Instance.PlayFadeAudio(m_LoopSound, false, 1f);
		PanelManagerCtrl.ShowDialog("Reward_Dlg");
		Panel_RewardList reward = PanelManagerCtrl.GetDialogComponent<Panel_RewardList>("Reward_Dlg");
		reward.BackPanel = m_BackPanel;
		
		
		// Deactivating the GameObject also stops its running coroutine, so a Skip press
		// mid-sequence does not lead to a second OnEnd.
		gameObject.SetActive(false);
		
		//sort card
		m_EquipList.Sort((a,b)=>{
			
			if(a.Data.Rarity != b.Data.Rarity){
				return b.Data.Rarity.CompareTo(a.Data.Rarity);
			}else{
				return b.Level.CompareTo(a.Level);
			}
		});
		
		foreach (EquipmentInfo card in m_EquipList)
		{
			reward.AddReward(card);
		}
	}
	
	
	private void SkipDelegate(GameObject obj)
	{
		OnEnd();
	}

	private void NextDelegate(GameObject obj)
	{
		m_Skip = true;
	}
	
	/// <summary>
	/// Maps rarity 3 to 1, rarity 4 to 2 and anything else to 0; the card overload mirrors the
	/// equipment one.
	/// </summary>
	private int IsRare(CardInfo tCardInfo)
	{
		int tGachaCardRareType = 0;

        if (tCardInfo.Data.Rarity == 3)
        {
            tGachaCardRareType = 1;
        }
        else if (tCardInfo.Data.Rarity == 4)
        {
            tGachaCardRareType = 2;
        }

		return tGachaCardRareType;
	}
	
	private int IsRare(EquipmentInfo tCardInfo){
		int tGachaCardRareType = 0;

        if (tCardInfo.Data.Rarity == 3)
        {
            tGachaCardRareType = 1;
        }
        else if (tCardInfo.Data.Rarity == 4)
        {
            tGachaCardRareType = 2;
        }

		return tGachaCardRareType;
	}
}
