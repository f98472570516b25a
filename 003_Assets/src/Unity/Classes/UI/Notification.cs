/*
 * Queues localized notification messages and shows them one at a time on two separate channels:
 * short text notices and broadcasts. The static Push picks a localization key for each NotifyType
 * and formats it with the caller's arguments. It then routes the result to PushText or
 * PushBroadcast on the single instance registered in Awake, sometimes after a gating check. Each
 * channel has its own queue and busy flag. The first push starts a coroutine that drains the
 * queue, and later pushes only enqueue until that coroutine clears the flag.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;

public class Notification : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and dereferenced by Push, so nothing can be pushed before a Notification
    /// component has awoken.
    /// </summary>
    static Notification m_Instance;
    Queue<string>       m_TextQueue = new Queue<string>();
    Queue<string>       m_BroadcastQueue = new Queue<string>();
    
    /// <summary>
    /// True while a ShowText coroutine runs, which stops PushText from starting a second one that
    /// would show dialogs at the same time.
    /// </summary>
    bool m_IsShowingText;
    bool m_IsShowingBroadcast;
    /// <summary>
    /// Realtime in seconds since startup before which further PVPCooldown notices are dropped; it
    /// starts at 0, so the first one always passes.
    /// </summary>
    float m_PVPTime;

    /// <summary>
    /// par fills the placeholders of the localized format string; NotifyType values without a case
    /// are ignored.
    /// </summary>
    static public void Push(NotifyType type, params object[] par)
    {
        switch (type)
        {
            case NotifyType.SkillCooldown:
                m_Instance.PushText(string.Format(StringLoc.Loc("nSkillCooldown"), par));
                break;
            case NotifyType.FriendOnline:
                m_Instance.PushText(string.Format(StringLoc.Loc("nFriendOnline"), par));
                break;
            case NotifyType.PVPAttacked:
                m_Instance.PushText(string.Format(StringLoc.Loc("nPVPAttacked"), par));
                break;
            case NotifyType.GetFriendPoint:
                m_Instance.PushText(string.Format(StringLoc.Loc("nGetFriendPoint"), par));
                break;
            case NotifyType.AchievementComplete:
                m_Instance.PushText(string.Format(StringLoc.Loc("nAchievementComplete"), par));
                break;
            case NotifyType.PVPCooldown:
                // After a PVPCooldown notice is queued, repeats are discarded for 15 * 60 = 900
                // seconds; for example, one queued at 100 s blocks others until 1000 s.
                if (Time.realtimeSinceStartup < m_Instance.m_PVPTime) return;
                m_Instance.m_PVPTime = Time.realtimeSinceStartup + 15 * 60;
                m_Instance.PushText(string.Format(StringLoc.Loc("nPVPCooldown"), par));
                break;
            case NotifyType.Other:
                m_Instance.PushText(string.Format(StringLoc.Loc("nOther"), par));
                break;
            case NotifyType.SystemBroadcast:
                m_Instance.PushBroadcast(string.Format(StringLoc.Loc("nSystemBroadcast"), par));
                break;
            case NotifyType.BroadcastSummon:
                // These broadcast kinds are queued only while MainGameUnity.Instance is null;
                // otherwise they are dropped, not deferred.
                if (MainGameUnity.Instance == null)
                    m_Instance.PushBroadcast(string.Format(StringLoc.Loc("nBroadcastSummon"), par));
                break;
            case NotifyType.BroadcastCardLevelUp:
                if (MainGameUnity.Instance == null)
                    m_Instance.PushBroadcast(string.Format(StringLoc.Loc("nBroadcastCardLevelUp"), par));
                break;
            case NotifyType.BroadcastArenaWinChain:
                if (MainGameUnity.Instance == null)
                    m_Instance.PushBroadcast(string.Format(StringLoc.Loc("nBroadcastArenaWinChain"), par));
                break;
            case NotifyType.BroadcastEventCountdown:
                // Dropped unless the player's Level is at least 4.
                if (PlayerInfomation.Instance.Level >= 4)
                    m_Instance.PushBroadcast(string.Format(StringLoc.Loc("nBroadcastEventCountdown"), par));
                break;
            case NotifyType.BroadcastArenaCountdown:
                m_Instance.PushBroadcast(string.Format(StringLoc.Loc("nBroadcastArenaCountdown"), par));
                break;
            case NotifyType.BroadcastMissionStart:
                // Mission broadcasts need a MissionState of at least 120; the next two cases
                // repeat the same check.
                if (PlayerInfomation.Instance.MissionState >= 120)
                    m_Instance.PushBroadcast(string.Format(StringLoc.Loc("nBroadcastMissionStart"), par));
                break;
            case NotifyType.BroadcastMissionCount:
                if (PlayerInfomation.Instance.MissionState >= 120)
                    m_Instance.PushBroadcast(string.Format(StringLoc.Loc("nBroadcastMissionCount"), par));
                break;
            case NotifyType.BroadcastMissionTime:
                if (PlayerInfomation.Instance.MissionState >= 120)
                    m_Instance.PushBroadcast(string.Format(StringLoc.Loc("nBroadcastMissionTime"), par));
                break;
            case NotifyType.BroadcastRaidCard:
                if (MainGameUnity.Instance == null)
                    m_Instance.PushBroadcast(string.Format(StringLoc.Loc("nBroadcastRaidCard"), par));
                break;
            case NotifyType.WorldBossAppear:
                m_Instance.PushBroadcast(string.Format(StringLoc.Loc("nWorldBossAppear"), par));
                break;
            case NotifyType.WorldBossWillEnd:
                m_Instance.PushBroadcast(string.Format(StringLoc.Loc("nWorldBossWillEnd"), par));
                break;
            case NotifyType.WorldBossEnd:
                m_Instance.PushBroadcast(string.Format(StringLoc.Loc("nWorldBossEnd"), par));
                break;
        }
    }
        
    void PushText(string content)
    {
        m_TextQueue.Enqueue(content);
        // The running coroutine rereads the queue count on each loop, so enqueuing alone is enough
        // while it is active.
        if (m_IsShowingText) return;
        m_IsShowingText = true;
        StartCoroutine(ShowText());
    }
    
    void PushBroadcast(string content)
    {
        LogManager.Log_Debug("push broadcast:" + content + " " + m_BroadcastQueue.Count);
        m_BroadcastQueue.Enqueue(content);
        if (m_IsShowingBroadcast) return;
        m_IsShowingBroadcast = true;
        StartCoroutine(ShowBroadcast());
    }
    
    void Awake()
    { 
        m_Instance = this;
    }
    
    IEnumerator ShowText()
    {
        // Waits one frame before the first dialog, so several pushes made in the same frame are
        // all queued first.
        yield return null;
        while (m_TextQueue.Count > 0)
        {
            PanelManagerCtrl.ShowDialog("Notify_Dlg");
            var ns = PanelManagerCtrl.GetDialogComponent<Panel_Notify>("Notify_Dlg");
            ns.Set(m_TextQueue.Dequeue());
            float allTime = 5.5f;
            // Each text notice stays up for a fixed 5.5 seconds, so three queued notices take
            // about 16.5 seconds, plus a frame between each.
            yield return new WaitForSeconds(allTime);
            // The dialog is destroyed and a frame passes before the next notice reopens a dialog
            // with the same name.
            PanelManagerCtrl.DestroyDialog("Notify_Dlg");
            yield return null;
        }
        m_IsShowingText = false;
    }
    
    IEnumerator ShowBroadcast()
    {
        yield return null;
        while (m_BroadcastQueue.Count > 0)
        {
            PanelManagerCtrl.ShowDialog("Broadcast_Dlg");
            Panel_Broadcast bc = PanelManagerCtrl.GetDialogComponent<Panel_Broadcast>("Broadcast_Dlg");
            bc.Set(m_BroadcastQueue.Dequeue());
            LogManager.Log_Debug("show broadcast:" + m_BroadcastQueue.Count);
            // A broadcast has no fixed duration: the loop polls every frame until the
            // Panel_Broadcast component disables itself.
            while (bc.enabled)
                yield return null;
            PanelManagerCtrl.DestroyDialog("Broadcast_Dlg");
            yield return null;
        }
        m_IsShowingBroadcast = false;
    }
}
