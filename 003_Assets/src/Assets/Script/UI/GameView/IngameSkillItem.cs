/*
 * Skill button that shows the skill's cooldown fill, greys out while the owner is dead and tries
 * the skill on click.
 */
using UnityEngine;
using TheGate;

public class IngameSkillItem : SkillItem {
    [SerializeField]
	private NGUIFilledSprite m_CDSprite;
	private GameSkill m_Skill;
	private XUIButton m_Btn;
	/// <summary>
	/// Remembers the desaturated state so that the shader is swapped only when the state changes,
	/// not every frame.
	/// </summary>
	private bool m_Disabled;
	
	void Start()
	{
		m_Btn = GetComponent<XUIButton>();
		m_Btn.AddClickDelegate( ClickDelegate );
	}
	void Update()
	{
		if( m_Skill != null )
		{
			if (m_Skill.owner.health <= 0)
			{
				if (!m_Disabled)
				{
					m_Icon.shader = Shader.Find("Unlit/Transparent Colored Desaturate");
					m_Disabled = true;
				}				
			}
			else
			{
				if (m_Disabled)
				{
					m_Icon.shader = Shader.Find("Unlit/Transparent Colored");
					m_Disabled = false;
				}
			}
			
			// When the skill's own cooldown is longer than the owner's shared one, the fill is the
			// remaining fraction, so 3 of 10 seconds gives 0.3. The button is usable only at
			// exactly 0 fill with a living owner.
			if( m_Skill.curCoolTime > m_Skill.owner.publicCooldownTime )
			{
				m_CDSprite.fillAmount = m_Skill.curCoolTime / m_Skill.coolDownTime;
			}
			else
			{
				m_CDSprite.fillAmount = m_Skill.owner.publicCooldownTime;		
			}
			
			m_Btn.isEnabled = (m_CDSprite.fillAmount == 0 && !m_Disabled);
		}
	}
	
	
	/// <summary>
	/// The fill is set here so the first frame already shows the right state, and then the base Set
	/// loads the skill's id.
	/// </summary>
	public void Set( GameSkill skill )
	{
		m_Skill = skill;
		m_CDSprite.fillAmount = skill.curCoolTime / skill.coolDownTime;
        Set( skill.id );
	}
	
	public override void MakeEmpty ()
	{
		m_Skill = null;
	}
	
	void ClickDelegate( GameObject obj )
	{
		if( m_Skill.curCoolTime <= 0 && !MainGameUnity.Instance.game.GameEnd)
		{
			GameSkillUnity.TryUseSkill( m_Skill );
		}
	}
	
	public GameSkill  GetSkillInfo()
	{
		return m_Skill;	
	}
	
	/// <summary>
	/// Returns true when the skill is ready, using the same test as the button's enabled state.
	/// </summary>
	public bool IsSkillCD()
	{
		return (m_CDSprite.fillAmount == 0 && !m_Disabled);
	}
}
