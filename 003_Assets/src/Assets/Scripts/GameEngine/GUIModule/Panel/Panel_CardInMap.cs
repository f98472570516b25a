/*
 * Shows which map area a card can be found in, filling a localized template with the card's name
 * and the area's level name.
 */
using UnityEngine;

public class Panel_CardInMap : Panel_CardDetail
{
    private int m_CardMapID;
    [SerializeField]
    private NGUILabel m_Content;
    #region SerializeField

    // Use this for initialization
    #endregion SerializeField
    protected override void Start()
    {
        base.Start();
    }

    public void UpdateContent(int AreaID)
    {
        // The level is looked up at AreaID × 10, so area 3 reads LevelData[30]. The card name
        // fills both the first and the third template slots.
        m_Content.text = string.Format(StringLoc.Loc("tCradInMap"),
            m_Holder.Card.Info.CardName,
            DataManager.Instance.LevelData[AreaID * 10].Name,
            m_Holder.Card.Info.CardName);
    }
}
