/*
 * Plays a timed upgrade sequence for one card and then hands over to the upgrade result panel.
 * Init must run before the first frame, because the coroutine started in Start reads the card that
 * Init stores; Start also wires the skip button and starts a looping sound. The coroutine reads
 * the card's new data from the player's deck or bag at the same slot. It then replaces the old
 * card holder with the result holder amid effects, tweens the result away and ends in
 * OnAnimationEnd, which skip also calls directly.
 */
using UnityEngine;
using System.Collections;

public class Panel_CardRebirthAnimation : MonoBehaviour
{
	[SerializeField]
	private CardHolder m_CardSlot;
	[SerializeField]
	private CardHolder m_CardSrc;					//将来升级的目标		
	[SerializeField]
	private CardHolder m_CardResult;				//升级产生的卡片
	[SerializeField]
	private Animation m_CardAnimation;

	[SerializeField]
	private Transform m_CardHighlight;
	[SerializeField]
	private Transform m_CenterVFXPrefab;//升级中心特效
	[SerializeField]
	private Transform m_LevelUpVFXPrefab;//升级完成动画
	[SerializeField]
	private Transform m_CardFramePrefab;//结果特效


	[SerializeField]
	private Transform m_CardFirePrefab;//卡牌上的特效

	[SerializeField]
	private Transform m_VFXHolder;//特效的载体

	[SerializeField]
	private Transform m_Ring1;
	[SerializeField]
	private Transform m_Ring2;

	[SerializeField]
	private Transform m_TargetPosition;//卡片即将飞到的地方

	[SerializeField]
	private XUIButton m_SkipButton;//跳过

	/// <summary>
	/// Set by Init; its bag ID and slot are used later to find the upgraded card data.
	/// </summary>
	private CardInfo m_CardInfo;
	private CardItem m_CardItem;

	/// <summary>
	/// Looping roll sound started in Start and destroyed in OnAnimationEnd.
	/// </summary>
	private AudioSource m_LoopSound; 

	void Start()
	{
		m_SkipButton.AddClickDelegate(SkipDelegate);

		StartCoroutine(AnimationCouroutine());

		m_LoopSound = SoundManager.Instance.uiSounds.PlayLoop("MW_SFX_UI_Card_Upgrade-Roll_Loop",SoundManager.Instance.gameObject);
		SoundManager.Instance.PlayFadeAudio(m_LoopSound, true, 1.0f);
	}

	public void Init(CardInfo cardInfo)
	{
		m_CardSlot.Set(cardInfo);
		m_CardItem = m_CardSlot.Card;
		m_CardInfo = cardInfo;
	}

	IEnumerator AnimationCouroutine()
	{
		Transform vfx = null;
		Transform vfxCenter = null;
		yield return new WaitForSeconds(0.5f);

		CardInfo newInfo = null;
		// Only equipped and bag cards are looked up; for any other bag ID newInfo stays null and
		// the result holder is later given null.
		if (m_CardInfo.BagID == (int)EBagType.EBT_EQUIP)
		{
			newInfo = PlayerInfomation.Instance.DeckData[m_CardInfo.bagSlot];
		}
		else if (m_CardInfo.BagID == (int)EBagType.EBT_CARD)
		{
			newInfo = PlayerInfomation.Instance.BagData[m_CardInfo.bagSlot];
		}
	
		//播放动画
		vfx = Instantiate(m_CenterVFXPrefab) as Transform;
		vfx.parent = m_CardSlot.transform;
		vfx.localPosition = Vector3.zero;
		vfx.localScale = Vector3.one;

		m_CardAnimation.Play();

		SoundManager.Instance.uiSounds.Play("UI_Evolve", this.gameObject);
		// Waits 3.8 seconds for the card animation and evolve sound before the fire effect is
		// placed in front of the card.
		yield return new WaitForSeconds(3.8f);

		vfxCenter = Instantiate(m_CardFirePrefab) as Transform;
		vfxCenter.parent = m_CardSlot.transform;
		vfxCenter.localPosition = Vector3.forward * 1f;
		vfxCenter.localScale = Vector3.one;
		vfxCenter.localRotation = Quaternion.identity;

		yield return new WaitForSeconds(0.5f);
		//播放结果特效
		vfx = Instantiate(m_LevelUpVFXPrefab) as Transform;
		vfx.parent = m_VFXHolder;
		vfx.localPosition = Vector3.forward * -5f;
		vfx.localScale = Vector3.one;

		// vfx now refers to the frame effect, so the Destroy after the later pause removes this
		// one while the level-up effect stays under the holder.
		vfx = Instantiate(m_CardFramePrefab) as Transform;
		vfx.parent = m_VFXHolder;
		vfx.localPosition = Vector3.forward * -50f;
		vfx.localScale = Vector3.one;

		yield return new WaitForSeconds(0.5f);
		//卡片没有
		if (m_CardSlot != null)
		{
			// Destroying the old holder also removes the centre and fire effects, since they were
			// parented to it.
			Destroy(m_CardSlot.gameObject);
		}

		//卡片出现，并且高亮
		m_CardResult.Set(newInfo);

		vfxCenter = Instantiate(m_CardHighlight) as Transform;
		vfxCenter.parent = m_CardResult.transform;
		vfxCenter.localPosition = Vector3.forward * 1f;
		vfxCenter.localScale = new Vector3(1500f,1500f,1f);

		yield return new WaitForSeconds(0.5f);
//播放语音
		SoundManager.Instance.uiSounds.Play("MW_SFX_UI_Card_Upgrade-LevelUp", SoundManager.Instance.gameObject);
		yield return new WaitForSeconds(3.0f);

		if (vfx != null)
		{

			Destroy(vfx.gameObject);
		}

		//飞走
		TweenTransform.Begin(m_CardResult.gameObject,0.5f,m_TargetPosition);

		SoundManager.Instance.uiSounds.Play("MW_SFX_UI_Card_Upgrade-Success", SoundManager.Instance.gameObject);

		yield return new WaitForSeconds(1.0f);

		OnAnimationEnd();
	}

	void SkipDelegate(GameObject obj)
	{
		// Stopping the coroutine first keeps its remaining steps from running after the result
		// panel has been opened.
		StopAllCoroutines();
		OnAnimationEnd();
	}

	void OnAnimationEnd()
	{
		// Opens the result panel and passes it the card info given to Init, not the looked-up new
		// data.
		PanelManagerCtrl.BringIn("CardUpgradeResult_Panel", SwitchType.None);

		PanelManagerCtrl.GetPanelComponent<Panel_CardUpgradeResult>("CardUpgradeResult_Panel").SetCard(m_CardInfo);

		if (m_LoopSound != null)
		{
			Destroy(m_LoopSound.gameObject);
		}

	}


}
