/*
 * Fills the HP, attack and defense labels, or "/" in all three for a non-battle card. HP and
 * defense are base plus enhancement. Attack is base plus enhancement divided by the card's
 * AttackDuration, then cast to int.
 */
using UnityEngine;

public class CardStats : MonoBehaviour
{
    [SerializeField]
    NGUILabel m_HPText;
    [SerializeField]
    NGUILabel m_AtkText;
    [SerializeField]
    NGUILabel m_DefText;

    public void Set(CardInfo card)
    {
        if (!GameEnum.IsBattleCard(card))
        {
            m_HPText.text = "/";
            m_AtkText.text = "/";
            m_DefText.text = "/";
            return;
        }
        m_HPText.text = (card.Hp + card.HpEnhance).ToString();

		float atk = (card.Atk + card.AtkEnhance)/ card.Data.AttackDuration;

        m_AtkText.text = ((int)atk).ToString();


        m_DefText.text = (card.Def + card.DefEnhance).ToString();
    }
}
