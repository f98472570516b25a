/*
 * Runs the evolve screen for one card. InitCard, run from Start, reads m_CardInfo, so SetCard must
 * be called before Start. There are two modes. Normal mode fills three material slots from the
 * card's EvolveMaterial, and joke mode uses one item whose id depends on the card's evolve value.
 * Switching modes plays a background switch, and at its halfway point UpdateType moves the unused
 * layout out to x -3000 and refreshes the shown one. Confirming sends an EvolveCard request with
 * the chosen materials' bag slots, and onCardEvolveOK brings in the animation panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class Panel_CardRebirth : MonoBehaviour
{
	[SerializeField]
    GameObject m_Obj;
    [SerializeField]
    NGUILabel m_title;
    [SerializeField]
    NGUILabel m_MissingInfo;
    [SerializeField]
    RebirthItem m_jokeRebirthItem;
    [SerializeField]
	List<RebirthItem> m_Materials;
	[SerializeField]
	NGUIGrid m_Grid;
	[SerializeField]
	XUIButton m_ProcessBtn;
	[SerializeField]
	NGUILabel m_Money;
	CardInfo m_CardInfo;
	List<CardInfo> m_CardList;

    /// <summary>
    /// True when every slot of the current mode is Ready. IsEvolve then shows the OK title.
    /// </summary>
    bool isMissing;

    [SerializeField]
    XUIButton m_JokeBtn;
    [SerializeField]
    XUIButton m_NormalBtn;
    bool isJoke = false;
    /// <summary>
    /// Replaced in SetCard according to the card's evolve value: 1, 2 and 3 map to 90001, 90002 and
    /// 90003.
    /// </summary>
    private int m_JokeID = 90001;

    [SerializeField]
    SwitchBg m_SwitchBG;

	void Start ()
	{
        Panel_TopUI.Instance.SetBackPanel(PanelManagerCtrl.cachedPanel);
		m_ProcessBtn.AddClickDelegate( BtnClickDelegate );
		MenuObject.Instance.onCardEvolveOK += On_UpgradeSuccess;
        InitCard();
        m_JokeBtn.AddClickDelegate(JokeClick);
        m_NormalBtn.AddClickDelegate(NormalClick);

        // x -3000 is the spot UpdateType uses for whichever layout is not shown.
        m_jokeRebirthItem.transform.localPosition = new Vector3(-3000, 15f, 0);

	}
    void JokeClick(GameObject obj)
    {
        // Clicking the mode that is already active does nothing, so the switch is not replayed.
        if (isJoke == false)
        {
            isJoke = true;

            TweenPosition.Begin(m_JokeBtn.gameObject, 0.1f, new Vector3(120f, -10f, 0));
            TweenPosition.Begin(m_NormalBtn.gameObject, 0.1f, new Vector3(0, 200f, 0));

            NGUITools.SetActive(m_SwitchBG.gameObject, true);
            // UpdateType runs at the switch's halfway point, so the layout change happens behind
            // the background.
            m_SwitchBG.GetComponent<SwitchBg>().onHalfFinish += UpdateType;
            m_SwitchBG.StartSwitch();
        }
    }

    void NormalClick(GameObject obj)
    {
        if (isJoke == true)
        {
            isJoke = false;
            TweenPosition.Begin(m_NormalBtn.gameObject, 0.1f, new Vector3(120f, 200f, 0));
            TweenPosition.Begin(m_JokeBtn.gameObject, 0.1f, new Vector3(0, -10f, 0));

            NGUITools.SetActive(m_SwitchBG.gameObject, true);
            m_SwitchBG.GetComponent<SwitchBg>().onHalfFinish += UpdateType;
            m_SwitchBG.StartSwitch();
        }
    }

    void UpdateType()
    {
        // Both layouts are first moved out, then only the current mode's layout is moved back in
        // and its readiness recomputed.
        m_Obj.transform.localPosition = new Vector3(-3000, 0f, 0);
        m_jokeRebirthItem.transform.localPosition = new Vector3(-3000, 15f, 0);
        if (isJoke == false)
        {
            m_Obj.transform.localPosition = new Vector3(-0, 0f, 0);
            this.InitNoJokeCard();
        }
        else
        {
            m_jokeRebirthItem.transform.localPosition = new Vector3(0, 15f, 0);
            this.InitJokeCard();
        }
    }

	void OnDestroy()
	{
		MenuObject.Instance.onCardEvolveOK -= On_UpgradeSuccess;
	}



	public void SetCard( CardInfo info )
	{
		m_CardInfo = info;
        // Event cards hide both mode buttons, which keeps the panel in normal mode.
        if (DataManager.Instance.CardData[info.ID].IsEvent == true)
        {
            NGUITools.SetActive(m_NormalBtn.gameObject, false);
            NGUITools.SetActive(m_JokeBtn.gameObject, false);
        }

        UpdateEvolveMoney();
        IsEvolve();

        // Reset before the lookup, so a card whose evolve value is not 1–3 gets 90001.
        m_JokeID = 90001;
        if (DataManager.Instance.CardData.ContainsKey(m_CardInfo.ID))
        {
            CardData data = DataManager.Instance.CardData[m_CardInfo.ID];
            if (data.evolve == 1)
            {
                m_JokeID = 90001;
            }
            else if (data.evolve == 2)
            {
                m_JokeID = 90002;
            }
            else if (data.evolve == 3)
            {
                m_JokeID = 90003;
            }
        }
        m_jokeRebirthItem.Set(m_JokeID);
	}

	/// <summary>
	/// Returns true for the card being evolved itself, or for a card sitting in a Ready slot of the
	/// current mode. Cards are matched by bagSlot.
	/// </summary>
	public bool InUse( CardInfo info )
	{

        if (m_CardInfo == info)
        {
            return true;
        }

        if (isJoke == false)
        {
            for (int i = 0; i < 3; i++)
            {
                if (m_Materials[i].Card != null && m_Materials[i].Ready && m_Materials[i].Card.Info.bagSlot == info.bagSlot)
                {
                    return true;
                }
            }
        }
        else
        {
            if (m_jokeRebirthItem.Card != null && m_jokeRebirthItem.Ready && m_jokeRebirthItem.Card.Info.bagSlot == info.bagSlot)
            {
                return true;
            }
        }
		return false;
	}

    void InitJokeCard()
    {

        isMissing = false;
        bool bReady = true;
        int iCost = 0;
        // The joke mode has a single item, so this loop runs once.
        for (int i = 0; i < 1; i++)
        {
            if (!m_jokeRebirthItem.Ready)
            {
                bReady = false;
            }
        }

        for (int i = 0; i < 1; i++)
        {
            m_jokeRebirthItem.UpdateCount();

        }
        m_ProcessBtn.isEnabled = bReady;
        // Mirrors bReady so IsEvolve picks the title, and the process button is only enabled when
        // every slot is ready.
        isMissing = bReady;
        IsEvolve();
    }

    void InitNoJokeCard()
    {

        isMissing = false;
        bool bReady = true;
        int iCost = 0;
        for ( int i = 0; i < 3; i++ )
        {
            if ( !m_Materials[i].Ready )
            {
                bReady = false;
            }
            if ( m_CardInfo.Data.EvolveMaterial[i] > 0 )
            {
                iCost++;
            }
        }
        for ( int i = 0; i < 3; i++ )
        {
            m_Materials[i].UpdateCount();

        }
        m_ProcessBtn.isEnabled = bReady;
        isMissing = bReady;
        IsEvolve();
    }
    void InitCard()
	{

        isMissing = false;
		bool bReady = true;
		int iCost = 0;
		for ( int i = 0; i < 3; i++ )
		{
			// Each slot receives the material id it needs from the card's data.
			m_Materials[i].Set( m_CardInfo.Data.EvolveMaterial[i] );
            if (!m_Materials[i].Ready)
            {
                bReady = false;
            }
			if ( m_CardInfo.Data.EvolveMaterial[i] > 0 )
			{
				iCost++;
			}
		}
		for ( int i = 0; i < 3; i++ )
		{
			m_Materials[i].UpdateCount();

		}
		m_Grid.Reposition();
		Vector3 local = m_Grid.transform.localPosition;
		// iCost counts the slots that need a material, and the grid is shifted to center them.
		// Three slots give x = -600, two give -300 and one gives 0.
		local.x = -300 * ( iCost-1 );
		m_Grid.transform.localPosition = local;
		m_ProcessBtn.isEnabled = bReady;
        isMissing = bReady;
        IsEvolve();
        // Applies the current mode's layout. At start isJoke is false, so the normal layout is
        // shown and recomputed.
        UpdateType();
    }

	void BtnClickDelegate( GameObject obj )
	{
	    // In tutorial state 5 the confirm dialog is skipped and the evolve is sent at once.
	    if (PlayerInfomation.Instance.TutorialState == 5)
	    {
            OnPopupEnd(PopupEndResult.OK);
            return;
	    }
        string info = string.Format( StringLoc.Loc( "cSureEvolve" ) );
        PanelManagerCtrl.ShowConfirm( (info), OnPopupEnd );
	}

	void OnPopupEnd( PopupEndResult res )
	{
		if ( res == PopupEndResult.OK )
		{
			// Collects the bag slots of the current mode's filled slots. Empty slots are skipped,
			// so the list can hold fewer than three.
			vectorInt list = new vectorInt();
            if (isJoke == false)
            {
                for (int i = 0; i < 3; i++)
                {
                    if (m_Materials[i].Card != null)
                    {
                        list.Add(m_Materials[i].Card.Info.bagSlot);
                    }
                }
            }
            else
            {
                if (m_jokeRebirthItem.Card != null)
                {
                    list.Add(m_jokeRebirthItem.Card.Info.bagSlot);
                }
            }

			// Sends the evolving card's BagID and bagSlot with the material slots, then shows the
			// wait overlay.
			CS_Main.Instance.g_commModule.SendMessageByGameProtocol( ProtocolGame_SendRequest.EvolveCard( (byte)m_CardInfo.BagID, (uint)m_CardInfo.bagSlot, list ) );
		    PanelManagerCtrl.ShowWait();
		}
	}

	void On_UpgradeSuccess()
	{
		// The animation panel gets the evolved card, and the top bar is hidden while it plays.
		PanelManagerCtrl.BringIn( "CardRebirthAnimation_Panel", SwitchType.None );
		PanelManagerCtrl.GetPanelComponent<Panel_CardRebirthAnimation>( "CardRebirthAnimation_Panel" ).Init( m_CardInfo );
		Panel_TopUI.Instance.Hide( 0 );
	}

    void UpdateEvolveMoney()
    {
        if (m_CardInfo != null)
        {
            int evolve = m_CardInfo.Data.evolve;
            // The cost label is only set for evolve values 1–3, looked up by that value in
            // CardlevelEvolve. For other values it keeps whatever it showed before.
            if (evolve <= 3 && evolve >= 1)
            {
                NGUITools.SetActive(m_Money.gameObject, true);
                if (evolve >= 3)
                {
                    evolve = 3;
                }

                if (evolve <= 1)
                {
                    evolve = 1;
                }
                int levelup = DataManager.Instance.CardlevelEvolve[evolve].Cost;
                string info = string.Format(StringLoc.Loc("tEvolveMoney"), levelup);
                m_Money.text = info;
            }
        }
    }
    void IsEvolve()
    {
        // Joke mode sets only the title, so m_MissingInfo keeps its last text.
        if (isJoke)
        {
            m_title.text = StringLoc.Loc("tJokeInfoText");
        }
        else if (isMissing == true)
        {
            m_title.text = StringLoc.Loc("tOKEvokveTitle");
            m_MissingInfo.text = StringLoc.Loc("tEvokveInfo");
        }
        else
        {
            m_title.text = StringLoc.Loc("tNotOKEvokveTitle");
            m_MissingInfo.text = StringLoc.Loc("tEvokveInfo");
        }
    }

}
