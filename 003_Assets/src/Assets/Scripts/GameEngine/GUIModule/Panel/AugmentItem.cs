using UnityEngine;

// The augment (devil blood) icon on the card detail's button: lit when the card has what its next augment needs.
public class AugmentItem : MonoBehaviour
{
    [SerializeField]
    GameObject m_ReadyObj;

    public void Set(CardInfo info)
    {
        NGUITools.SetActive(m_ReadyObj, info.CardAugment);
    }
}
