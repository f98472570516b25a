/*
 * Shows a card's UI model in a holder: Set removes an existing child, then loads the model ID and
 * scale from the card's CardData.
 */
using UnityEngine;

public class ModelHolder : MonoBehaviour
{
    [SerializeField]
    private Transform m_Holder;

	void Start () 
    {
	
	}
    public void Set(int id)
    {
        if (m_Holder.childCount > 0)
        {
            Transform Child = m_Holder.GetChild(0);

            // Destroy happens only at the end of the frame, so the child is detached first so that
            // the holder no longer lists it before the new model is loaded.
            Child.parent = null;

            Destroy(Child.gameObject);
        }

        CardData cd = DataManager.Instance.CardData[id];
        ResourceManager.LoadUIModel(m_Holder, cd.ModelID, cd.clientScale);
    }
}
