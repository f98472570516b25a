/*
 * Main menu entry for the current event: it starts hidden, asks the server for event data, and
 * shows itself only when a valid event arrives and the player has progressed far enough. While the
 * activity data is valid it shows a countdown to the event end, and a click moves to the activity
 * panel.
 */
using UnityEngine;
using System;

public class EventItem : MonoBehaviour
{
    [SerializeField]
    NGUILabel m_Time;
    // Use this for initialization 
    void Start()
    {
        NGUITools.SetActive(gameObject, false);
        MenuObject.Instance.onGetEventData += OnGetEventData;
        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.GetCurrentEvent());
    }

    void OnDestroy()
    {
        MenuObject.Instance.onGetEventData -= OnGetEventData; 
    } 

	// Update is called once per frame 
	void Update () {
        if (Panel_Activity.isValid)
        {
            TimeSpan t = SyncTime.GetLeftTime(Panel_Activity.eventData.endTime);
            // With 1 day, 2 hours, 3 minutes and 4 seconds left, this shows 1d:02h:03m:04s.
            m_Time.text = string.Format(string.Format("{0:0}d:{1:00}h:{2:00}m:{3:00}s", (int)t.TotalDays, t.Hours, t.Minutes, t.Seconds));
        }
       
    }

    void OnGetEventData(SEventData eventData, vectorEventPointReward eventRewardData, bool isValid)
    {
        if (isValid)
        {
            // Shown only when the event is valid, TutorialState is at least 30 and Level is at
            // least 4; anything else hides it.
            if (PlayerInfomation.Instance.TutorialState >= 30 && PlayerInfomation.Instance.Level >= 4)
            {
                NGUITools.SetActive(gameObject, true);
            }
            else
            {
                NGUITools.SetActive(gameObject, false);
            }
        }
        else
        {
            NGUITools.SetActive(gameObject, false);
        }
    }

    void OnClick()
    {
        PanelManagerCtrl.BringIn("Activity_Panel", SwitchType.Move);
    }
}
