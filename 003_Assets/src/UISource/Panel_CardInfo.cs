/*
 * Fills a card detail panel built from NGUI widgets, using a CardInfo or, when given null,
 * resetting each field to a dash. ShowDetail reads the card's static entry from
 * DataManager.Instance.CardData by ID and writes name, HP, attack, defence, move speed, element,
 * job and level labels, plus the experience bar. It rebuilds the skill list by destroying the
 * skill group's children with ClearSkillItem and cloning the m_SkillDes template once per skill ID
 * through CreateSkill. It then repositions the table and resets the scroll panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class Panel_CardInfo : MonoBehaviour
{
    [SerializeField]
    private NGUILabel m_NameText;
    [SerializeField]
    private NGUILabel m_LevelText;
    [SerializeField]
    private NGUISlider m_LevelExpBar;
    [SerializeField]
    private NGUILabel m_HPText;
    [SerializeField]
    private NGUILabel m_AtkText;
    [SerializeField]
    private NGUILabel m_DefText;
    [SerializeField]
	private NGUILabel m_MSpeedText;
    [SerializeField]
    private NGUILabel m_ElementText;
    [SerializeField]
    private NGUILabel m_JobTypeText;
	[SerializeField]
	private NGUILabel m_SkillText;
    [SerializeField]
    private NGUIDraggablePanel m_Panel;
	[SerializeField]
	private GameObject m_SkillDes;
	[SerializeField]
	private Transform m_SkillGroug;
	void Start ()
	{
	}

	public void ShowDetail( CardInfo card )
	{
        
		if ( card != null )
		{
			CardData cardData = DataManager.Instance.CardData[ card.ID ];
			if ( m_NameText != null )
			{
				m_NameText.text = card.CardName;
			}

			// Enhancement is added only when positive: Hp 100 with HpEnhance 20 shows "120", and
			// with HpEnhance 0 it shows "100".
			m_HPText.text = card.HpEnhance <= 0 ? card.Hp.ToString() : string.Format( "{0}", ( card.Hp+card.HpEnhance ).ToString() );

            // Shown attack is total attack per unit of AttackDuration, truncated to an int: (30 +
            // 10) / 2 gives 20. A zero duration displays 0.
            float value = ( card.Atk + card.AtkEnhance ) / ( card.Data.AttackDuration );
            if(card.Data.AttackDuration == 0)
            {
                value = 0;
            }
			m_AtkText.text = ((int)value).ToString();
			m_DefText.text = card.DefEnhance <= 0 ? card.Def.ToString() : string.Format( "{0}", ( card.Def+card.DefEnhance ).ToString() );
			int index = 6 - (int)(cardData.AttackDuration/0.5f);
			if (index < 0)
			{
				index = 0;
			}
			if ( index > 4 )
			{
				index = 4;
			}

			// MoveSpeed is bucketed in steps of 0.5 and clamped to 0..4 as an index into
			// SpeedString: 1.2 gives 2, and 3.0 gives 6, clamped to 4.
			index = (int)(cardData.MoveSpeed / 0.5f);

			if (index < 0)
			{
				index = 0;
			}
			if ( index > 4 )
			{
				index = 4;
			}

			m_MSpeedText.text = StringLoc.Loc( GameEnum.SpeedString[index] );
			m_LevelText.text = string.Format( "{0}/{1}", card.Level ,card.MaxLevel );
            m_ElementText.text = StringLoc.Loc( GameEnum.ElementString[cardData.Element] );
            // A JobType outside the string table leaves the label's previous text in place.
            if ( cardData.JobType < GameEnum.JobTypeString.Length )
            {
                m_JobTypeText.text = StringLoc.Loc( GameEnum.JobTypeString[cardData.JobType] );
            }

			if ( m_LevelExpBar != null )
			{
                // At max level the bar is full whatever EXP holds; otherwise it is EXP/NeedExp, so
                // 30/120 gives 0.25.
                if ( card.Level == card.MaxLevel )
                {
                    m_LevelExpBar.sliderValue = 1;
                }
                else
				    m_LevelExpBar.sliderValue = (float)card.EXP/(float)card.NeedExp ;
			}
			if ( m_SkillText != null )
			{
                m_SkillText.text = string.Empty;
			    ClearSkillItem();
			    // Four skill slots are read, and an ID of 0 or below counts as an empty slot.
			    for (int i = 0; i < 4; i++)
			    {
			        if (card.Skill[i] > 0)
			        {
			            CreateSkill(card.Skill[i]);
			        }
			    }
			    if (m_SkillGroug != null)
			    {
			        m_SkillGroug.GetComponent<NGUITable>().Reposition();
			    }
			}
		}
		else
		{
			if ( m_NameText != null )
			{
				m_NameText.text =string.Empty;
			}
			m_HPText.text = "-";
			m_AtkText.text = "-";
			m_DefText.text = "-";
			m_MSpeedText.text = "-";
            m_ElementText.text = "-";
            m_JobTypeText.text = "-";
			m_LevelText.text = string.Format( "{0}/{1}", "-" ,"-" );
		    if (m_SkillText != null)
		    {
		        ClearSkillItem();
		        m_SkillText.text = string.Empty;
		    }
		}
		// Runs for both a card and null, so the scroll view starts at the top again.
		if ( m_Panel != null )
		{
			m_Panel.ResetPosition();
		}
	}

	void CreateSkill(int _ID)
	{
	    if(m_SkillDes == null)
	    {
	        return;
	    }
        // Each clone is named "ID" plus the skill ID and parented under m_SkillGroug with a reset
        // local transform, so the table's Reposition sets its placement.
        GameObject itemObj = Instantiate(m_SkillDes) as GameObject;
        itemObj.name = "ID" + _ID;

        itemObj.transform.parent = m_SkillGroug;
        itemObj.transform.localPosition = Vector3.zero;
        itemObj.transform.localScale = Vector3.one;

        SkillData data = DataManager.Instance.SkillData[_ID];
        itemObj.GetComponent<SkillDesItem>().Set(data);
	}

	void ClearSkillItem()
	{
		if ( m_SkillGroug == null )
		{
			return;
		}
		// Children are gathered into a list first so they are not destroyed while the transform's
		// child enumeration is still running.
		List<Transform> listobj = new List<Transform>(  );
		foreach ( Transform t in m_SkillGroug )
		{
			listobj.Add( t );
		}
		for ( int i = listobj.Count - 1; i >= 0; i-- )
		{
			NGUITools.Destroy( listobj[i].gameObject );
		}
	}
}
