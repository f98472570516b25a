/*
 * Shows the drawn cards of m_CardList one at a time. A rare card first gets a flip sound, an
 * effect, a looping sound and a pause. Every card is then put in the holder with its name label,
 * its tweens are restarted, and cheer sounds play between two waits. m_Skip is checked before each
 * card and after a rare card's effect, and ends the loop early; OnEnd runs either way.
 */
using System.Collections;
using UnityEngine;

// The card reveal that Panel_CardGacha.Start runs: one card after another, as Panel_EquipGacha shows equipment.
public partial class Panel_CardGacha
{
    private IEnumerator showCardCoroutine()
    {
        for (int i = 0; i < m_CardList.Count; i++)
        {
            if (m_Skip)
                break;

            int rare = IsRare(m_CardList[i]);
            // IsRare gives 0 for a plain card. 1 picks the rare effect, and any other nonzero
            // value picks the level-up effect.
            if (rare != 0)
            {
                SoundManager.Instance.uiSounds.Play("UI_CardFlip", SoundManager.Instance.gameObject);
                Transform vfx = GameObject.Instantiate(rare == 1 ? m_RareVFXPrefab : m_LevelUpVFXPrefab) as Transform;
                SoundManager.Instance.uiSounds.Play("UI_RareCardLoop", SoundManager.Instance.gameObject);
                vfx.parent = transform;
                vfx.localPosition = Vector3.zero;
                vfx.localScale = Vector3.one;
                yield return new WaitForSeconds(0.3f);
                if (m_Skip)
                {
                    // Only the effect made for this card is removed on a skip; without a skip it
                    // stays under the panel.
                    GameObject.Destroy(vfx.gameObject);
                    break;
                }
            }

            m_Holder.Set(m_CardList[i]);
            m_LabelObj.SetActive(true);
            m_Label.text = string.Format(StringLoc.Loc("tBaibao_CardTips_0007"), m_CardList[i].Data.Name);
            foreach (NGUITweener tweener in m_LabelBg.GetComponents<NGUITweener>())
            {
                // Reset comes before enabling so every card plays the tweens from their start, not
                // from where the last card left them.
                tweener.Reset();
                tweener.enabled = true;
            }
            foreach (NGUITweener tweener in m_Holder.GetComponents<NGUITweener>())
            {
                tweener.Reset();
                tweener.enabled = true;
            }

            bool isBigCard = rare != 0;
            yield return new WaitForSeconds(isBigCard ? 0.8f : 0.1f);
            if (isBigCard)
            {
                NGUITools.SetActive(m_LabelObj, false);
                SoundManager.Instance.uiSounds.Play("UI_CheerLong", SoundManager.Instance.gameObject);
                SoundManager.Instance.uiSounds.Play("UI_RareCardFlip", SoundManager.Instance.gameObject);
            }
            else
            {
                SoundManager.Instance.uiSounds.Play("UI_CardFlip", SoundManager.Instance.gameObject);
                SoundManager.Instance.uiSounds.Play("UI_CheerShort", SoundManager.Instance.gameObject);
            }
            // A rare card takes 0.3 + 0.8 + 2.5 = 3.6 seconds in all, a plain one 0.1 + 0.5 = 0.6
            // seconds.
            yield return new WaitForSeconds(isBigCard ? 2.5f : 0.5f);
        }
        OnEnd();
    }
}
