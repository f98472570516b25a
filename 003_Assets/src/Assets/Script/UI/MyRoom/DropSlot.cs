/*
 * Slot that delegates to its CardHolder: Set and MakeEmpty forward to it, and Card reads the
 * holder's card. The virtual members let subclasses extend the slot.
 */
using UnityEngine;

public class DropSlot : MonoBehaviour
{
    [SerializeField]
    protected CardHolder m_CardHolder;

    CardItem m_Card;
    public CardItem Card
    {
        get
        {
            return m_CardHolder.Card;
        }
    }
    protected virtual void Start()
    {
    }

    public virtual void Set(CardInfo info)
    {
        m_CardHolder.Set(info);
    }

    public virtual void MakeEmpty()
    {
        m_CardHolder.MakeEmpty();
    }

    public CardHolder GetCardHolder()
    {
        return m_CardHolder;
    }
}
