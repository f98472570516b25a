/*
 * Receives the server's game-protocol callbacks and applies each one to shared client state. Most
 * handlers write into the PlayerInfomation singleton, then call a matching MenuObject method so
 * views can refresh. Request replies also hide the wait indicator and show the localized text of
 * the EServerErrorType, whose Get() value 0 is treated as success. Login runs as a chain: a token
 * result sends UserLogin, a missing character leads to account creation, and the account snapshot
 * fires a batch of follow-up data requests. Bag, mail, friend, report and guild handlers keep
 * dictionaries keyed by slot, id or account in step with server notices. Battle recovery is a
 * two-message exchange gated by the static RecoverFightCall delegate.
 */
namespace ClientCSharp.Logic
{
  using UnityEngine;
  using System.Collections.Generic;
  using TheGate;
  
  /// <summary>
  /// The class has no instance fields. Every handler reads and writes singletons (PlayerInfomation,
  /// MenuObject, DataManager, CS_Main, PanelManagerCtrl) or static members of panels. The client
  /// state therefore depends on the order in which the server's messages arrive, not on which
  /// instance receives them.
  /// </summary>
  internal class SessionGameClient : ProtocolGame_ICallbackReceiver
  {
      public SessionGameClient()
      {
      }

      /// <summary>
      /// Signature of the hook that resumes an interrupted fight. It takes no arguments and returns
      /// nothing.
      /// </summary>
      public delegate void reconnectSucessDelegate();
      /// <summary>
      /// Static, so all instances share one hook. It stays null until something assigns it.
      /// On_UserNeedRecoverFightResult checks for null before invoking, so an unset hook just means
      /// no recovery runs.
      /// </summary>
      public static reconnectSucessDelegate RecoverFightCall;

      /// <summary>
      /// First step of the login chain. A zero error stores the access token, then sends UserLogin
      /// built from the stored user name, the user type, this same token and a final 0. Any
      /// non-zero error only shows its localized text; the previous LoginToken is kept.
      /// </summary>
      public void On_RequestTokenResult(EServerErrorType error, string accesstoken)
      {
          if (error.Get() == 0)
          {
              PlayerInfomation.Instance.LoginToken = accesstoken;
              // The token passed to UserLogin is the argument itself, not a re-read of LoginToken,
              // so the request and the stored value always match.
              CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.UserLogin(PlayerInfomation.Instance.UserName, PlayerInfomation.Instance.UserType, accesstoken, 0));
          }
          else
          {
              PanelManagerCtrl.ShowPopup(error.GetLocalizedString(), null);
          }
      }

      /// <summary>
      /// Handles the reply to account creation, which On_UserLoginFailed sends with a default name.
      /// Any non-zero result shows its popup. The two nickname errors also reopen FirstLogin_Panel
      /// so the player can type another name. A successful result does nothing else here.
      /// </summary>
      public void On_UserCreateAccountResult(EServerErrorType result)
      {
          LogManager.Log_Debug(string.Format("On_UserCreateAccountResult, {0}", result.GetString()));
          // The wait indicator is hidden before the result is inspected, so it closes on success
          // and on failure alike.
          PanelManagerCtrl.HideWait();
          if (result.Get() != 0)
          {
              PanelManagerCtrl.ShowPopup(result.GetLocalizedString(), null);
          }
          // This test is separate from the popup test above. For an invalid or taken nickname the
          // player therefore gets both the error popup and the name-entry panel.
          if (result.Get() == EServerErrorType.eNicknameInvalid || result.Get() == EServerErrorType.eCreateAccount_NicknameExist)
          {
              PanelManagerCtrl.BringIn("FirstLogin_Panel", SwitchType.Fade);
          }
      }
      
      /// <summary>
      /// Records the account id and the server-side account name, and marks the player logged in.
      /// The reconnected flag decides whether the current session is kept. Charge data is parsed
      /// afterwards in every case, including after the logout sequence below has run.
      /// </summary>
      public void On_UserLoginOK(bool reconnected, SAccountInfo accountInfo)
      {
          LogManager.Log_Debug(string.Format("On_UserLoginOK, reconnected: {0} , accountInfo: {1}, {2}", reconnected, accountInfo.ID, accountInfo.account));
          PlayerInfomation.Instance.CharacterID = accountInfo.ID;
          PlayerInfomation.Instance.UserNameServer = accountInfo.account;
          PlayerInfomation.Instance.IsLoggedIn = true;

          // Only a non-reconnect login that arrives while a MainGameUnity instance exists takes
          // this branch. A reconnect, or any login with no MainGameUnity instance, keeps the
          // connection as it is.
          if (!reconnected && MainGameUnity.Instance != null)
          {
              // Order of steps: VIP delegates are reset, the logout message is queued through the
              // comm module, only then is Shutdown called, and finally the menu runs its logout
              // path.
              CS_Main.Instance.g_commModule.ResetVIPDelegate();
              CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.UserLogout());
              CS_Main.Instance.g_commModule.Shutdown();
              MenuObject.Instance.On_LogOutGame();
          }
          // Reached on both fresh and reconnected logins, after the optional teardown above.
          DataManager.Instance.ParseChargeData();
      }

      /// <summary>
      /// Handles a refused login. eGS_NoCharacter starts character creation, either by opening the
      /// name panel or by sending UserCreateAccount with the stored default name. All other errors
      /// show a popup, with one exception noted below. bantime is written to the log only.
      /// </summary>
      public void On_UserLoginFailed(EServerErrorType error, long bantime)
      {
          LogManager.Log_Debug("On_UserLoginFailed " + error.GetString() + " " + bantime);
          PanelManagerCtrl.HideWait();
          if (error.Get() == EServerErrorType.eGS_NoCharacter)
          {
              // A default name equal to string.Empty sends the player to FirstLogin_Panel for
              // manual entry. Any other value is used as the nickname in an immediate
              // UserCreateAccount request, without asking the player.
              if (ChargeManager.Instance.GetDefaultName() == string.Empty)
              {
                  PanelManagerCtrl.BringIn("FirstLogin_Panel", SwitchType.Fade);
              }
              else
              {
                var defaultName = ChargeManager.Instance.GetDefaultName();
                  CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.UserCreateAccount(defaultName));
              }
          }
            else if(error.Get() != EServerErrorType.eUserAlreadyOnline || MainGameUnity.Instance == null)
            {
                PanelManagerCtrl.ShowPopup(error.GetLocalizedString(), null);      
            }
      }

      /// <summary>
      /// Copies the full account snapshot into PlayerInfomation, saves the nickname locally,
      /// refreshes three menu views, then sends eight data requests. The requests go out back to
      /// back without waiting for any reply, so nothing here orders their answers.
      /// </summary>
      public void On_UpdateAccountDetailsInfo(SAccountDetailInfo detailsinfo)
      {
          // tutorial, level, usedfriendcodecount and coderewardlvl are cast to int on the way in.
          // The remaining fields are assigned as they arrive.
          PlayerInfomation.Instance.TutorialState = (int)detailsinfo.tutorial;
          PlayerInfomation.Instance.MissionState = detailsinfo.mission;
          PlayerInfomation.Instance.MissionState_Hard = detailsinfo.hardMission;

          PlayerInfomation.Instance.SkillTrainingMax = detailsinfo.maxSkillNum;
          PlayerInfomation.Instance.SkillTrainingNum = detailsinfo.curSkillNum;

          PlayerInfomation.Instance.NickName = detailsinfo.nickname;
          PlayerInfomation.Instance.bossScore = detailsinfo.bossScore;
          PlayerInfomation.Instance.Crystal = detailsinfo.crystal;

          PlayerInfomation.Instance.Level = (int)detailsinfo.level;
          PlayerInfomation.Instance.EXP = detailsinfo.exp;
          PlayerInfomation.Instance.NeedExp = detailsinfo.nextexp;
          // The Prev* fields are set to the fresh level, EXP and next-level EXP. Right after a
          // full snapshot, current and previous values are equal. On_UpdateExp later moves only
          // the current ones.
          PlayerInfomation.Instance.PrevLevel = PlayerInfomation.Instance.Level;
          PlayerInfomation.Instance.PrevEXP = detailsinfo.exp;
          PlayerInfomation.Instance.PrevNeedExp = detailsinfo.nextexp;

          PlayerInfomation.Instance.FriendPoint = detailsinfo.popularity;
          PlayerInfomation.Instance.PVPPoint = detailsinfo.tournamentscore;
          PlayerInfomation.Instance.PVPValue = detailsinfo.pvpcontinuewin;
          PlayerInfomation.Instance.pvplastWintime = detailsinfo.pvplastWintime;
          // A negative win streak from the server is clamped to zero; On_UpdatePvpContinueWin uses
          // the same clamp. Example: pvpcontinuewin of -3 is stored as 0, and 4 stays 4.
          if (PlayerInfomation.Instance.PVPValue <= 0)
          {
              PlayerInfomation.Instance.PVPValue = 0;
          }

          PlayerInfomation.Instance.elementPower = detailsinfo.elementPower;
          PlayerInfomation.Instance.EventMapID = detailsinfo.eventMapID;
          PlayerInfomation.Instance.EventPoint = detailsinfo.eventPoint;
          PlayerInfomation.Instance.Friendcode = detailsinfo.friendcode;
          PlayerInfomation.Instance.Friendreferrer = detailsinfo.friendreferrer;
          PlayerInfomation.Instance.Usedfriendcodecount = (int)detailsinfo.usedfriendcodecount;
          PlayerInfomation.Instance.Coderewardlvl = (int)detailsinfo.coderewardlvl;
          PlayerInfomation.Instance.pvpLeftNum = detailsinfo.pvpLeftNum;
          PlayerInfomation.Instance.useScrollNum = detailsinfo.useScrollNum;
          // Boss energy and its timer fill the same fields that On_UpdateBossEnergy overwrites
          // later.
          PlayerInfomation.Instance.BossEnergyergy = detailsinfo.bossEnergy;
          PlayerInfomation.Instance.BossEnergyTime = detailsinfo.bossEnergyTime;
          PlayerInfomation.Instance.bossRandNum = detailsinfo.bossRandNum;
          PlayerInfomation.Instance.energyStone = detailsinfo.energyStone;
          PlayerInfomation.Instance.getHopeNum = detailsinfo.getHopeNum;
          // The nickname is persisted only after every field is assigned. The three menu callbacks
          // then run against the complete snapshot.
          PlayerInfomation.Instance.SaveNickNameInLocal();
          MenuObject.Instance.On_UserLoginOK();
          MenuObject.Instance.On_UpdateTicket();
          MenuObject.Instance.OnUpdateTutorialState();

          // These requests are sent after the menu refresh. None of them waits for another's
          // reply.
          CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.GetRelationData());
          CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.GetPlayerMail());
          CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.GetPlayerMissionMap());
          CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.RequestDayOnlineRewardInfo());
          CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.GetPlayerBrabevik());

          CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.GetCurrentBossEvent());
          CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.GetPveMapCountInfo());
          CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.GetCurrentTournament());
      }

      /// <summary>
      /// Stores the reward list for the mission about to start, sets GameType to 2, and starts
      /// combat on mapID with mode 1 and no replay. Other start paths in this class use GameType 3
      /// (PvP and replays), 4 (boss) and 5 (island).
      /// </summary>
      public void On_CreateMissionGameOK(int mapID, vectorRewardItems rewardList)
      {
          LogManager.Log_Debug(string.Format("On_OnRoomStart {0}rewardList:{1}", mapID, rewardList.Count));
          PlayerInfomation.Instance.PveRewardList = rewardList;
          PlayerInfomation.Instance.GameType = 2;
          MenuObject.Instance.On_OnCombatStart(mapID, 1, null);
      }

      /// <summary>
      /// Mission start refused: hides the wait indicator, shows the error, and lets the menu react
      /// through On_CombatStartFailed.
      /// </summary>
      public void On_CreateMissionGameFailed(EServerErrorType errType)
      {
          LogManager.Log_Debug("On_CreateMissionGameFailed: " + errType.GetString());
          PanelManagerCtrl.HideWait();
          PanelManagerCtrl.ShowPopup(errType.GetLocalizedString(), null);
          MenuObject.Instance.On_CombatStartFailed();
      }

      /// <summary>
      /// Ends the match through On_MatchEnd with false, an empty reward dictionary, two nulls and
      /// 0, whatever the error value is. errType is only logged.
      /// </summary>
      public void On_LeaveGameResult(EServerErrorType errType)
      {
          LogManager.Log_Debug("On_LeaveGameResult " + errType.GetString());
          PanelManagerCtrl.HideWait();
          // Pausing is skipped when no MainGameUnity instance exists. The match-end call below
          // still runs.
          if (MainGameUnity.Instance)
              MainGameUnity.Instance.PauseGame(true);
          MenuObject.Instance.On_MatchEnd(false, new Dictionary<int, int>(), null, null, 0);
      }

      /// <summary>
      /// Empty: the tutorial acknowledgement changes no client state.
      /// </summary>
      public void On_SetPlayerTutorialResult(uint tutorial)
      {
      }

      /// <summary>
      /// Both amounts are logged before they are cast to int and stored. The menu refresh follows
      /// the two assignments.
      /// </summary>
      public void On_UpdateMoneyInfo(SMoneyInfo money)
      {
          LogManager.Log_Debug(string.Format("On_UpdateMoneyInfo {0} {1}", money.coin, money.gold));
          PlayerInfomation.Instance.Money = (int)money.coin;
          PlayerInfomation.Instance.Gold = (int)money.gold;
          MenuObject.Instance.On_MoneyUpdate();
      }

      /// <summary>
      /// Stores current and maximum energy plus the last regeneration timestamp. The ulong
      /// timestamp is cast to long, which keeps its value for any timestamp up to long.MaxValue.
      /// </summary>
      public void On_UpdateUserEnergy(uint energy, uint maxenergy, ulong lastupdateEnergy)
      {
          LogManager.Log_Debug(string.Format("On_UpdateUserEnergy {0} {1} {2}", energy, maxenergy, lastupdateEnergy));
          PlayerInfomation.Instance.Energy = (int)energy;
          PlayerInfomation.Instance.EnergyMax = (int)maxenergy;
          PlayerInfomation.Instance.EnergyUpdateTime = (long)lastupdateEnergy;
          MenuObject.Instance.On_EnergyUpdate();
      }

      /// <summary>
      /// Overwrites the boss energy and timer that the login snapshot set, then tells the menu.
      /// </summary>
      public void On_UpdateBossEnergy(int bossEnergy, uint bossEnergyTime)
      {
          PlayerInfomation.Instance.BossEnergyergy = bossEnergy;
          PlayerInfomation.Instance.BossEnergyTime = bossEnergyTime;
          MenuObject.Instance.On_BossEnergUpdate();
      }

      /// <summary>
      /// Empty: the first-login flag is ignored here.
      /// </summary>
      public void On_UpdateUserFirstFlag(uint firstflag)
      {
      }

      /// <summary>
      /// Routes incoming chat by type. System messages carry a JSON body whose "type" field picks a
      /// notification template and whose p1 to p4 fields supply its arguments. Guild and broadcast
      /// messages go into capped history lists and to the chat view. Any other chat type is
      /// dropped.
      /// </summary>
      public void On_ChatResponse(EChatType chatType, string senderName, string chatMsg)
      {
          LogManager.Log_Debug(string.Format("On_ChatResponse chatType:{0} senderName:{1} chatMsg:{2}", chatType, senderName, chatMsg));
          JSONObject chatJson;
          int chatId;
          if (chatType.Get() == EChatType.ECT_SYSTEM)
          {
              // For system chat, chatMsg must be JSON whose "type" text parses as an integer, or
              // int.Parse throws. A type number with no case falls through the switch and pushes
              // nothing.
              chatJson = JSONConvert.DeserializeObject(chatMsg);
              chatId = int.Parse(chatJson["type"].ToString());
              switch (chatId)
              {
                  case 0:
                      Notification.Push(NotifyType.SystemBroadcast, new object[] { senderName, chatJson["p1"].ToString() });
                      break;
                  case 1:
                      // p1 is parsed as a card id and replaced by that card's Name from CardData.
                      // The pushed arguments are the sender, the card name and p2 as text. The id
                      // must be a key of CardData.
                      Notification.Push(NotifyType.BroadcastSummon, new object[] { senderName, DataManager.Instance.CardData[int.Parse(chatJson["p1"].ToString())].Name, chatJson["p2"].ToString() });
                      break;
                  case 2:
                      // The argument order differs from case 1: p1 is passed as plain text, and p2
                      // is the card id looked up in CardData.
                      Notification.Push(NotifyType.BroadcastCardLevelUp, new object[] { senderName, chatJson["p1"].ToString(), DataManager.Instance.CardData[int.Parse(chatJson["p2"].ToString())].Name });
                      break;
                  case 3:
                      Notification.Push(NotifyType.BroadcastArenaWinChain, new object[] { senderName, chatJson["p1"].ToString() });
                      break;
                  case 5:
                      // p1 is a key of EventData. The event's Name is followed by p2 and p3 as
                      // text.
                      Notification.Push(NotifyType.BroadcastEventCountdown, new object[] { senderName, DataManager.Instance.EventData[int.Parse(chatJson["p1"].ToString())].Name, chatJson["p2"].ToString(), chatJson["p3"].ToString() });
                      break;
                  case 4:
                      // p1 is not read in this case. The tournament name comes from
                      // GameEnum.TournamentName, followed by p2 and p3.
                      Notification.Push(NotifyType.BroadcastArenaCountdown, new object[] { senderName, GameEnum.TournamentName,chatJson["p2"].ToString(), chatJson["p3"].ToString() });
                      break;
                  case 9:
                      // Same layout as case 2: p1 is passed as text and p2 is resolved to a card
                      // name.
                      Notification.Push(NotifyType.BroadcastRaidCard, new object[] { senderName, chatJson["p1"].ToString(), DataManager.Instance.CardData[int.Parse(chatJson["p2"].ToString())].Name });
                      break;
                  case 6:
                      // Cases 6, 7 and 8 share a lookup: p1 selects the DayMissionData entry, and
                      // p4, parsed as an int, is passed to GetMissionName. Cases 7 and 8 also
                      // append p2.
                      Notification.Push(NotifyType.BroadcastMissionStart, new object[] { senderName, DataManager.Instance.DayMissionData[int.Parse(chatJson["p1"].ToString())].GetMissionName(int.Parse(chatJson["p4"].ToString())) });
                      break;
                  case 8:
                      Notification.Push(NotifyType.BroadcastMissionCount, new object[] { senderName, DataManager.Instance.DayMissionData[int.Parse(chatJson["p1"].ToString())].GetMissionName(int.Parse(chatJson["p4"].ToString())), chatJson["p2"].ToString() });
                      break;
                  case 7:
                      Notification.Push(NotifyType.BroadcastMissionTime, new object[]{senderName, DataManager.Instance.DayMissionData[int.Parse(chatJson["p1"].ToString())].GetMissionName(int.Parse(chatJson["p4"].ToString())),chatJson["p2"].ToString()});
                      break;
                  case 10:
                      // Cases 10 to 12 pass only the sender name; the JSON parameters are not
                      // read.
                      Notification.Push(NotifyType.WorldBossAppear, new object[] { senderName});
                      break;
                  case 11:
                      Notification.Push(NotifyType.WorldBossWillEnd, new object[] { senderName});
                      break;
                  case 12:
                      Notification.Push(NotifyType.WorldBossEnd, new object[] { senderName});
                      break;
              }
          }
          else if (chatType.Get() == EChatType.ECT_GUILD)
          {
              var message = new ChatMessage(chatType, senderName, chatMsg);
              // Keeps the guild history at no more than GameEnum.ChatMessageMax entries by
              // dropping the oldest first. Example with a limit of 50: a list of 50 loses index 0
              // and drops to 49, and the new message brings it back to 50. A while loop, rather
              // than one removal, also trims a list that is already over the limit.
              while (PlayerInfomation.Instance.ChatMessageGuild.Count >= GameEnum.ChatMessageMax)
              {
                  PlayerInfomation.Instance.ChatMessageGuild.RemoveAt(0);
              }
              PlayerInfomation.Instance.ChatMessageGuild.Add(message);
              // The menu receives the same ChatMessage object that was just stored.
              MenuObject.Instance.On_ChatMessage(message);
          }
          else if (chatType.Get() == EChatType.ECT_BROADCAST)
          {
              var message = new ChatMessage(chatType, senderName, chatMsg);
              // Same capping rule as the guild history, applied to the separate broadcast list.
              while (PlayerInfomation.Instance.ChatMessageBroadcast.Count >= GameEnum.ChatMessageMax)
              {
                  PlayerInfomation.Instance.ChatMessageBroadcast.RemoveAt(0);
              }
              PlayerInfomation.Instance.ChatMessageBroadcast.Add(message);
              MenuObject.Instance.On_ChatMessage(message);
          }
      }

      /// <summary>
      /// Empty: a failed chat send produces no feedback here.
      /// </summary>
      public void On_ChatFailed(EServerErrorType reason)
      {
      }

      /// <summary>
      /// Stores mission progress for one mode and works out the next quest to show. Mode 1 updates
      /// the hard-mode fields, and every other mode value takes the normal branch. mission must be
      /// a key of DataManager.LevelData, because its NextID is read through the indexer before any
      /// ContainsKey check.
      /// </summary>
      public void On_UpdateUserMission(int mission, int mode)
      {
          LogManager.Log_Debug(string.Format("On_UpdateUserMission {0}:{1}",mission,mode));
          if (mode == 1)
          {
              PlayerInfomation.Instance.MissionState_Hard = mission;
              // The next quest is mission's NextID, unless that id has no LevelData entry; then
              // the just-finished mission is kept. Example: mission 305 with NextID 306 present
              // gives 306; if 306 is missing, 305 is kept.
              PlayerInfomation.Instance.LastQuestID_Hard = DataManager.Instance.LevelData[mission].NextID;
              if (!DataManager.Instance.LevelData.ContainsKey(PlayerInfomation.Instance.LastQuestID_Hard))
              {
                  PlayerInfomation.Instance.LastQuestID_Hard = mission;
              }
              // Past the hard-mode threshold the client tutorial is tried. LastQuestID_Hard is
              // cleared to 0 only when StartClientTutorial reports that the tutorial started.
              if (mission >= GameEnum.StartOpenLostIslandMissionHard)
              {
                  if(TutorialManager.Instance.StartClientTutorial(TutorialType.IslandGuild, 5))
                  {
                      PlayerInfomation.Instance.LastQuestID_Hard = 0;
                  }
              }
          }
          else
          {
              LogManager.Log_Debug(string.Format("On_UpdateUserMission {0}",mission));
              PlayerInfomation.Instance.MissionState = mission;
              // StoryFlag is reset on every normal-mode progress update, before the next quest is
              // worked out.
              PlayerInfomation.Instance.StoryFlag = 0;
              PlayerInfomation.Instance.LastQuestID = DataManager.Instance.LevelData[mission].NextID;
              int curMissionID = PlayerInfomation.Instance.MissionState;
              int lastMissionID = PlayerInfomation.Instance.LastQuestID;
              // Detects a move onto another map by following BaseID twice: each mission's BaseID
              // leads to an entry whose own BaseID is compared. Every lookup is guarded by
              // ContainsKey, so a missing entry just skips the check.
              if (DataManager.Instance.LevelData.ContainsKey(lastMissionID) && DataManager.Instance.LevelData.ContainsKey(curMissionID))
              {
                  LevelData curData = DataManager.Instance.LevelData[curMissionID];
                  LevelData lastData = DataManager.Instance.LevelData[lastMissionID];
                  if (DataManager.Instance.LevelData.ContainsKey(curData.BaseID) &&
                      DataManager.Instance.LevelData.ContainsKey(lastData.BaseID))
                  {
                      LevelData namecheck = DataManager.Instance.LevelData[curData.BaseID];
                      LevelData lastData2 = DataManager.Instance.LevelData[lastData.BaseID];
                      // Example: the current mission's chain ends at BaseID 10 and the next one's
                      // at 20, so ShowMapID becomes 20. Equal values leave ShowMapID as it was.
                      if (namecheck.BaseID != lastData2.BaseID)
                      {
                          Panel_Quest.ShowMapID = lastData2.BaseID;
                      }
                  }
              }
              // Same fallback as the hard-mode branch: with no LevelData entry for the next id,
              // the finished mission is used.
              if (!DataManager.Instance.LevelData.ContainsKey(PlayerInfomation.Instance.LastQuestID))
              {
                  PlayerInfomation.Instance.LastQuestID = mission;
              }

              // Some mission ids start tutorials. For 104, 107 and 210 the tutorial state is saved
              // before StartTutorial; 106 and 201 only start a client tutorial. For 115 the Debris
              // tutorial runs only when the stored state is below it, so a player already past it
              // is not sent back.
              if (mission == 104)
              {
                  PlayerInfomation.Instance.SetTutorialState((int)TutorialType.FuseClient);
                  TutorialManager.Instance.StartTutorial(TutorialType.FuseClient, 10);
              }
              else if (mission == 106)
              {
                  TutorialManager.Instance.StartClientTutorial(TutorialType.EvolveClient, 5);
              }
              else if (mission == 107)
              {
                  PlayerInfomation.Instance.SetTutorialState((int)TutorialType.DevilFruit);
                  TutorialManager.Instance.StartTutorial(TutorialType.DevilFruit, 10);
              }
              else if (mission == 115)
              {
                  if (PlayerInfomation.Instance.TutorialState < (int)TutorialType.Debris)
                  {
                      PlayerInfomation.Instance.SetTutorialState((int)TutorialType.Debris);
                      TutorialManager.Instance.StartTutorial(TutorialType.Debris, 10);
                  }
              }
              else if (mission == 201)
              {
                  TutorialManager.Instance.StartClientTutorial(TutorialType.IslandSystem, 5);
              }
              else if (mission == 210)
              {
                  PlayerInfomation.Instance.SetTutorialState((int)TutorialType.ArenaGuild);
                  TutorialManager.Instance.StartTutorial(TutorialType.ArenaGuild, 10);
              }
 

              // The indexer here finds its key for any positive id: the fallback above left
              // LastQuestID either a key of LevelData or equal to mission, which this branch has
              // already read from the table. Only positive ids are reported under "level_unlock",
              // with that level's Name.
              if (PlayerInfomation.Instance.LastQuestID > 0)
              {
                  ChargeManager.Instance.PostMessage("level_unlock", DataManager.Instance.LevelData[PlayerInfomation.Instance.LastQuestID].Name); 
              }
          }
      }

      /// <summary>
      /// The crystal count replaces the login value, then the menu refreshes.
      /// </summary>
      public void On_updateCrystal(int crystal)
      {
          LogManager.Log_Debug(string.Format("On_updateCrystal {0}", crystal));
          PlayerInfomation.Instance.Crystal = crystal;
          MenuObject.Instance.On_CrystalUpdate();
      }

      /// <summary>
      /// Updates level and EXP. Panel_Quest.ShowLevel is flagged when the level changed and the new
      /// level has a row in LevelupRewardData. Example: level 9 to 10 with a reward row for 10 sets
      /// the flag; staying at 10, or reaching 11 with no row, does not.
      /// </summary>
      public void On_UpdateExp(uint level, uint exp, uint nextexp)
      {
          LogManager.Log_Debug(string.Format("On_UpdateExp {0}", exp));
          // update exp
          int prevLevel = PlayerInfomation.Instance.Level;
          PlayerInfomation.Instance.Level = (int)level;
          PlayerInfomation.Instance.EXP = exp;
          if (DataManager.Instance.LevelupRewardData.ContainsKey(PlayerInfomation.Instance.Level) && prevLevel != PlayerInfomation.Instance.Level)
          {

              Panel_Quest.ShowLevel = true;
          }
          // Unlike On_UpdateAccountDetailsInfo, this leaves the Prev* fields alone. They keep the
          // values from the last full snapshot while Level and EXP move on.
          PlayerInfomation.Instance.NeedExp = nextexp;
          MenuObject.Instance.On_ExpUpdate();
      }

      /// <summary>
      /// Both counts are replaced together, then the menu refreshes.
      /// </summary>
      public void On_UpdatePvpLeftNum(int pvpLeftNum, int useScrollNum)
      {
          PlayerInfomation.Instance.pvpLeftNum = pvpLeftNum;
          PlayerInfomation.Instance.useScrollNum = useScrollNum;
          MenuObject.Instance.On_UpdatePvpLeftNum();
      }

      /// <summary>
      /// Only a zero result stores the new remaining PvP count. On failure the old count stays and
      /// the error is shown. The menu refresh runs either way.
      /// </summary>
      public void On_BuyPvpNumResult(int pvpLeftNum, EServerErrorType result)
      {
          PanelManagerCtrl.HideWait();
          LogManager.Log_Debug("On_BuyPvpNumResult" + result.GetLocalizedString());
          if (result.Get() == 0)
          {
              PlayerInfomation.Instance.pvpLeftNum = pvpLeftNum;
          }
          else
          {
              PanelManagerCtrl.ShowPopup(result.GetLocalizedString(), null);
          }
          MenuObject.Instance.On_UpdatePvpLeftNum();
      }

      /// <summary>
      /// Empty: the daily reset notice changes nothing here.
      /// </summary>
      public void On_ClearOneDayDataNotify()
      {
      }

      /// <summary>
      /// Extension purchase result. Success plays the success sound with the result text. Coin and
      /// gold shortages go to the menu's shortage prompts with no popup. Other errors show their
      /// text. The failure sound plays for every non-zero result, and extendtype is not read.
      /// </summary>
      public void On_ExtendResult(EServerErrorType result, EExtendType extendtype)
      {
          PanelManagerCtrl.HideWait();
          if (result.Get() == 0)
          {
              PanelManagerCtrl.ShowPopup(result.GetLocalizedString(), null);
              SoundManager.Instance.uiSounds.Play("UI_Success", SoundManager.Instance.gameObject);
          }
          else
          {
              SoundManager.Instance.uiSounds.Play("MW-SFX-UI-Failure", SoundManager.Instance.gameObject);
              if (result.Get() == EServerErrorType.eGS_LessMoney_Coin)
              {
                  MenuObject.Instance.On_NoEnoughCoin();
              }
              else if (result.Get() == EServerErrorType.eGS_LessMoney_Gold)
              {
                  MenuObject.Instance.On_NoEnoughGold();
              }
              else
              {
                  PanelManagerCtrl.ShowPopup(result.GetLocalizedString(), null);
              }
          }
      }

      /// <summary>
      /// Bulk-loads extension info with Dictionary.Add, so ExtendInfo must not already hold any of
      /// these keys or Add throws. Unlike On_SendExtendInfo, nothing is removed first and no menu
      /// refresh follows.
      /// </summary>
      public void On_SendExtendInfoList(mapExtendInfos extendinfolist)
      {
          foreach (var i in extendinfolist)
          {
              PlayerInfomation.Instance.ExtendInfo.Add(i.Key, i.Value);
          }
      }

      /// <summary>
      /// Replaces one extension entry keyed by the enum's integer value. Removing an existing key
      /// first keeps Add from throwing on a duplicate.
      /// </summary>
      public void On_SendExtendInfo(SExtendInfo extendinfo)
      {
          int type = extendinfo.extendtype.Get();
          if (PlayerInfomation.Instance.ExtendInfo.ContainsKey(type))
          {
              PlayerInfomation.Instance.ExtendInfo.Remove(type);
          }
          PlayerInfomation.Instance.ExtendInfo.Add(type, extendinfo);
          MenuObject.Instance.On_UpdateExtend();
      }

      /// <summary>
      /// Recharge success: shows the generic success text, reports a user event, then calls
      /// On_ChargeOK. Example: gold 300 produces the pair type=charge and value=300, with the
      /// amount as a string.
      /// </summary>
      public void On_RechargeGold(int gold)
      {
          PanelManagerCtrl.HideWait();
          PanelManagerCtrl.ShowPopup(StringLoc.Loc("eSuccess"), null);
          Dictionary<string, string> eventType = new Dictionary<string, string>();
          eventType.Add("type", "charge");
          eventType.Add("value", gold.ToString());
          MenuObject.Instance.On_UserEvent(eventType);
          MenuObject.Instance.On_ChargeOK();
      }

      /// <summary>
      /// returncode goes to the menu as a raw int, not wrapped in EServerErrorType. num is not
      /// read.
      /// </summary>
      public void On_changeGachaAck(int returncode, int num)
      {
          PanelManagerCtrl.HideWait();
          LogManager.Log_Debug("On_changeGachaAck" + returncode);
          MenuObject.Instance.On_changeGachaAck(returncode);
      }

      /// <summary>
      /// The menu receives the values in a different order (cardNum, step, money, moneyType), and
      /// rate is not passed on.
      /// </summary>
      public void On_UpdateGachaInfo(int cardNum, int moneyType, int money, int rate, int step)
      {
          LogManager.Log_Debug("On_UpdateGachaInfo" + cardNum + "step:" + step + "cardNum:" + cardNum + "moneyType" + moneyType);
          MenuObject.Instance.On_UpdateGachaInfo(cardNum, step, money, moneyType);
      }

      /// <summary>
      /// Both card maps are passed through unchanged; only their counts and the money are logged.
      /// </summary>
      public void On_UpdateBoxGachaInfo(mapIntInt ActivityCardMap, mapIntInt NotActivityCardMap, int money, int rate)
      {
          LogManager.Log_Debug("On_UpdateBoxGachaInfo     ActivityCardMap:" + ActivityCardMap.Count+" NotActivityCardMap:"+NotActivityCardMap.Count+"  money:"+money);
          MenuObject.Instance.On_UpdateBoxGachaInfo(ActivityCardMap, NotActivityCardMap, money, rate);
      }

      /// <summary>
      /// Success goes straight to the menu; failure shows the error text with no sound.
      /// </summary>
      public void On_WakeCardResult(EServerErrorType result)
      {
          PanelManagerCtrl.HideWait();
          if (result.Get() == 0)
          {
              MenuObject.Instance.On_WakeCardResult();
          }
          else
          {
              PanelManagerCtrl.ShowPopup(result.GetLocalizedString(), null);
          }
      }

      /// <summary>
      /// The mission control map goes straight to the menu and is not stored.
      /// </summary>
      public void On_SendMissionControlMap(mapMissionControl missionControlMap)
      {
          PanelManagerCtrl.HideWait();
          MenuObject.Instance.On_GetCurrentMission(missionControlMap);
      }

      /// <summary>
      /// Empty: single mission-control updates change nothing here.
      /// </summary>
      public void On_UpdateMissionControl(SMissionControlInfo missionControl, bool isOver)
      {
      }

      /// <summary>
      /// Adds each tracked mission keyed by its dbID, not by the map's own key. Dictionary.Add
      /// throws if MissionInfo already holds that dbID, so the dictionary must be empty or hold no
      /// overlapping ids.
      /// </summary>
      public void On_SendPlayerMissionInfo(mapMissionTrack missionMap)
      {
          foreach (var i in missionMap)
          {
              PlayerInfomation.Instance.MissionInfo.Add(i.Value.dbID, i.Value);
          }
          MenuObject.Instance.On_MissionUpdate();
      }

      /// <summary>
      /// Indexer assignment inserts or replaces, so an update for an unknown dbID adds it.
      /// </summary>
      public void On_UpdateMissionInfo(SMissionTrackInfo missionTrackInfo)
      {
          PlayerInfomation.Instance.MissionInfo[missionTrackInfo.dbID] = missionTrackInfo;
          MenuObject.Instance.On_MissionUpdate();
      }

      /// <summary>
      /// Empty: the remaining count is not stored.
      /// </summary>
      public void On_UpdateMissionLeftNum(long missionDBID, int leftNum)
      {
      }

      /// <summary>
      /// On success only the menu is told which mission was accepted. MissionInfo is not changed
      /// here.
      /// </summary>
      public void On_AcceptMissionResult(long missionDBID, EServerErrorType result)
      {
          LogManager.Log_Debug("On_AcceptMissionResult    missionDBID:"+missionDBID);
          PanelManagerCtrl.HideWait();
          if (result.Get() == 0)
          {
              MenuObject.Instance.On_AcceptMissionR(missionDBID);
          }
          else
          {
              PanelManagerCtrl.ShowPopup(result.GetLocalizedString(), null);
          }
      }

      /// <summary>
      /// The result popup is shown first for every outcome. On success the mission view refreshes
      /// and a second popup with the completion text follows.
      /// </summary>
      public void On_CommitMissionResult(long missionDBID, EServerErrorType result)
      {
          LogManager.Log_Debug("On_CommitMissionResult:" + result.GetString() + " MissionDBID:" + missionDBID);
          PanelManagerCtrl.HideWait();
          PanelManagerCtrl.ShowPopup(result.GetLocalizedString(), null);
          if (result.Get() == 0)
          {
              MenuObject.Instance.On_MissionUpdate();
              PanelManagerCtrl.ShowPopup(StringLoc.Loc("tMissionComplete"), null);
          }
      }

      /// <summary>
      /// On success the mission is dropped from MissionInfo. Remove on a missing key returns false
      /// without throwing. Failures show the text and play the failure sound.
      /// </summary>
      public void On_CancelMissionResult(long missionDBID, EServerErrorType result)
      {
          PanelManagerCtrl.HideWait();
          if (result.Get() == 0)
          {
              PlayerInfomation.Instance.MissionInfo.Remove(missionDBID);
              MenuObject.Instance.On_MissionUpdate();
          }
          else
          {
              PanelManagerCtrl.ShowPopup(result.GetLocalizedString(), null);
              SoundManager.Instance.uiSounds.Play("MW-SFX-UI-Failure", SoundManager.Instance.gameObject);
          }
      }

      /// <summary>
      /// Compares the incoming VIP level with the stored one before overwriting it, so ShowVip runs
      /// for any change, up or down. VipMaxLevel is recomputed from the number of VIPLevelData rows
      /// on every update.
      /// </summary>
      public void On_UpdateVIPInfo(SVipInfo vipInfo)
      {
          bool isUpNewVipLv = false;
          if (vipInfo.vipLevel != PlayerInfomation.Instance.VIPLevel)
              isUpNewVipLv = true; 

          PlayerInfomation.Instance.VIPLevel = vipInfo.vipLevel;
          PlayerInfomation.Instance.VipMaxLevel = DataManager.Instance.VIPLevelData.Count;
          PlayerInfomation.Instance.VIPTime = vipInfo.vipTimeout;
          PlayerInfomation.Instance.VIPExp = vipInfo.vipExp;
          PlayerInfomation.Instance.vipGold = vipInfo.vipGold;

          MenuObject.Instance.On_UpdateVIPinfo();

          if (isUpNewVipLv)
              MenuObject.Instance.ShowVip();
          
      }

      /// <summary>
      /// Popup first, then the menu. On_BuyFreeVIPResult below reuses the same menu callback with
      /// month 0.
      /// </summary>
      public void On_BuyVIPResult(int month, EServerErrorType result)
      {
          PanelManagerCtrl.HideWait();
          PanelManagerCtrl.ShowPopup(result.GetLocalizedString(), null);
          MenuObject.Instance.On_BuyVIPResult(month, result);
      }

      public void On_BuyFreeVIPResult(EServerErrorType result)
      {
          PanelManagerCtrl.HideWait();
          PanelManagerCtrl.ShowPopup(result.GetLocalizedString(), null);
          MenuObject.Instance.On_BuyVIPResult(0, result);
      }

      /// <summary>
      /// Empty: the VIP flag notice is not stored.
      /// </summary>
      public void On_IsVIPNotify(bool isVIP)
      {
      }

      /// <summary>
      /// The boss HP map replaces BossDamage as a whole. The boss list itself is not stored, only
      /// handed to the menu.
      /// </summary>
      public void On_GetBossListResult(mapBossInfo bossMap, mapInt64Int64 bossHPMap)
      {
            LogManager.Log_Debug(string.Format("On_GetBossListResult {0}", bossMap.Count));
          PlayerInfomation.Instance.BossDamage = bossHPMap;
          MenuObject.Instance.On_GetBossList(bossMap);
      }

      /// <summary>
      /// A successful boss attack starts combat. GameType becomes 4 and combat mode 3, and after
      /// the start call both LastQuestID values are reset to 0. bossDBID and bossAttackType are not
      /// read.
      /// </summary>
      public void On_KillBossResult(long bossDBID, EServerErrorType result, EBossAttackType bossAttackType)
      {
          LogManager.Log_Debug(string.Format("On_KillBossResult {0}", result.GetString()));
          PanelManagerCtrl.HideWait();
          if (result.Get() != 0)
          {
              PanelManagerCtrl.ShowPopup(result.GetLocalizedString(), null);
              MenuObject.Instance.On_KillBossResultIsFailed(result);
          }
          else
          {
              int mapID = 0;
              // The map id comes from the boss shown in BossInfo_Dlg, looked up in BossData by
              // bossID. With no boss on the dialog, mapID stays 0 and combat still starts.
              SBossInfo bossInfo = PanelManagerCtrl.GetDialogComponent<Panel_BossInfo>("BossInfo_Dlg").BossInfo;
              if (bossInfo != null)
              {
                  mapID = DataManager.Instance.BossData[bossInfo.bossID].MapID;
              }
              PlayerInfomation.Instance.GameType = 4;
              MenuObject.Instance.On_OnCombatStart(mapID, 3, null);
              PlayerInfomation.Instance.LastQuestID = 0;
              PlayerInfomation.Instance.LastQuestID_Hard = 0;
          }
      }

      /// <summary>
      /// The owner is compared with UserNameServer, the account name stored at login. The player's
      /// own boss is kept as NewBoss and shown. Another player's boss only raises a RaidBossAppear
      /// notice carrying the owner name.
      /// </summary>
      public void On_NewBossNotify(SBossInfo bossInfo)
      {
          if (bossInfo.owner == PlayerInfomation.Instance.UserNameServer)
          {
              PlayerInfomation.Instance.NewBoss = bossInfo;
              MenuObject.Instance.On_AddNewBossNotify(bossInfo);
          }
          else
          {
              Notification.Push(NotifyType.RaidBossAppear, new object[] { bossInfo.owner });
          }
      }

      /// <summary>
      /// The result text is shown for success and failure alike.
      /// </summary>
      public void On_CreateFriendBossResult(EServerErrorType result)
      {
          PanelManagerCtrl.HideWait();
          PanelManagerCtrl.ShowPopup(result.GetLocalizedString(), null);
      }

      /// <summary>
      /// Empty: boss HP updates are not applied here.
      /// </summary>
      public void On_UpdateBossAttackHP(long bossDBID, long hp)
      {
      }

      public void On_BossOverNotify(long bossDBID)
      {
          MenuObject.Instance.On_BossOverNotify(bossDBID);
      }

      public void On_RequestBossLeaderboardOK(ELeaderboardType leaderboardType, vectorPvPLeaderBoardInfos leadboard)
      {
          PanelManagerCtrl.HideWait();
          LogManager.Log_Debug(string.Format("On_RequestBossLeaderboardOK {0}", leadboard.Count));
          MenuObject.Instance.On_RequestBossLeaderboardOK(leaderboardType, leadboard);
      }

      public void On_RequestBossLeaderboardFailed(ELeaderboardType leaderboardType, EServerErrorType result)
      {
          LogManager.Log_Debug(string.Format("On_RequestBossLeaderboardFailed {0}", result.GetString()));
          PanelManagerCtrl.HideWait();
          PanelManagerCtrl.ShowPopup(result.GetLocalizedString(), null);
      }

      /// <summary>
      /// The menu is called before BossEventData and isValid are stored. Inside
      /// On_UpdateCurrentBossEvent, PlayerInfomation still holds the previous event.
      /// </summary>
      public void On_UpdateCurrentBossEvent(SEventData eventData, bool isValid)
      {
          MenuObject.Instance.On_UpdateCurrentBossEvent(eventData, isValid);
          LogManager.Log_Debug(string.Format("On_UpdateCurrentBossEvent {0}", isValid));
          PlayerInfomation.Instance.BossEventData = eventData;
          PlayerInfomation.Instance.isValid = isValid;
      }
      public void On_GetLeaderboardDetailInfoResult(SLeaderBoardDetailInfo leaderboardDetailInfo)
      {
          PanelManagerCtrl.HideWait();
          LogManager.Log_Debug(string.Format("SLeaderBoardDetailInfo"));
          MenuObject.Instance.On_GetLeaderboardDetailInfoResult(leaderboardDetailInfo);
      }

      /// <summary>
      /// The rank is stored in bossRank and also passed to the menu's On_UpdateBossRandNum.
      /// </summary>
      public void On_RequestBossRankResult(int rank)
      {
          LogManager.Log_Debug("On_RequestBossRankResult:" + rank);
          PlayerInfomation.Instance.bossRank = rank;
          MenuObject.Instance.On_UpdateBossRandNum(rank);
      }

      /// <summary>
      /// Overwrites bossRandNum, the field the login snapshot also fills. The value is logged at
      /// error level.
      /// </summary>
      public void On_UpdateBossRandNum(int rank)
      {
          LogManager.Log_Error("On_UpdateBossRandNum:" + rank);
          PlayerInfomation.Instance.bossRandNum = rank;
      }

      /// <summary>
      /// The unsigned score is cast to int, both for storage and for the menu.
      /// </summary>
      public void On_UpdateBossRevengeScore(uint bossRevengeScore)
      {
          PlayerInfomation.Instance.bossScore = (int)bossRevengeScore;
          MenuObject.Instance.On_UpdateBossRevengeScore((int)bossRevengeScore);
      }

      /// <summary>
      /// Only the count is logged; the board is passed through without being wrapped in PlayerInfo.
      /// </summary>
      public void On_RequestWorldBossLeaderboardOK(ELeaderboardType leaderboardType, long bossDBID, vectorPvPLeaderBoardInfos leadboard)
      {
          PanelManagerCtrl.HideWait();
          LogManager.Log_Debug(string.Format("On_RequestWorldBossLeaderboardOK {0}count:{1}", bossDBID, leadboard.Count));
          MenuObject.Instance.On_RequestWorldBossLeaderboardOK( leaderboardType,leadboard);
      }

      public void On_RequestWorldBossLeaderboardFailed(ELeaderboardType leaderboardType, long bossDBID, EServerErrorType result)
      {
          LogManager.Log_Debug(string.Format("On_RequestWorldBossLeaderboardFailed {0}", bossDBID));
          PanelManagerCtrl.HideWait();
          PanelManagerCtrl.ShowPopup(result.GetLocalizedString(), null);
      }

      /// <summary>
      /// Rank and boss id go to the menu without being stored.
      /// </summary>
      public void On_RequestWorldBossRankResult(long bossDBID, int rank)
      {
          LogManager.Log_Debug(string.Format("On_RequestWorldBossRankResult {0}", rank));
          MenuObject.Instance.On_RequestWorldBossRankResult(bossDBID, rank);
      }

      /// <summary>
      /// ticketID is only logged. The menu gets the game type and the card list.
      /// </summary>
      public void On_CreateSmallGameOK(vectorInt cardList, int ticketID, ESmallGameType gametype)
      {
          LogManager.Log_Debug(string.Format("On_CreateSmallGameOK {0} {1}", ticketID, gametype.Get()));
          MenuObject.Instance.On_CreateSmallGameOK(gametype, cardList);
      }

      public void On_CreateSmallGameFailed(EServerErrorType reason)
      {
          PanelManagerCtrl.HideWait();
          PanelManagerCtrl.ShowPopup(reason.GetLocalizedString(), null);
      }

      /// <summary>
      /// Logging only: starting a small game changes no state here.
      /// </summary>
      public void On_StartSmallGameResult(EServerErrorType reason)
      {
          LogManager.Log_Debug(string.Format("On_StartSmallGameResult {0}", reason.GetString()));
      }

      /// <summary>
      /// The flip result is forwarded without being stored.
      /// </summary>
      public void On_FlipCardResult(ushort CardIndex, int resultID, EFlipCardResult resultFlag)
      {
          MenuObject.Instance.On_FlipCardResult(CardIndex, resultID, resultFlag);
      }

      /// <summary>
      /// endFlag is logged and rewardID is not read.
      /// </summary>
      public void On_EndSmallGame(int endFlag, int rewardID)
      {
          LogManager.Log_Debug(string.Format("On_EndSmallGame {0}", endFlag));
      }

      /// <summary>
      /// The small game ends on the menu whatever the quit result is.
      /// </summary>
      public void On_QuitSmallGameResult(EServerErrorType reason)
      {
          LogManager.Log_Debug(string.Format("On_QuitSmallGameResult {0}", reason.GetString()));
          MenuObject.Instance.On_EndSmallGame();
      }

      /// <summary>
      /// Rebuilds all four bags from a full SBagGroup. Each collection is cleared before it is
      /// filled, so Add fails only if the server sends two items with the same slot in one bag.
      /// </summary>
      public void On_SendBagInfo(SBagGroup baggroupinfo)
      {
          PlayerInfomation.Instance.DeckData.Clear();
          foreach (SItemInfo i in baggroupinfo.equipbag.iteminfos)
          {
              // Deck entries get 1 as their bag marker and card-bag entries get 2. These are the
              // same values On_NotifyItemSwap assigns when it moves cards between the two.
              CardInfo item = new CardInfo(i, 1);
              PlayerInfomation.Instance.DeckData.Add(i.slot, item);
          }
          PlayerInfomation.Instance.BagData.Clear();
          foreach (SItemInfo i in baggroupinfo.cardbag.iteminfos)
          {
              CardInfo item = new CardInfo(i,2);
              PlayerInfomation.Instance.BagData.Add(i.slot, item);
          }
          // The bank bag is reset and refilled through Update, not cleared and added to like the
          // other bags.
          PlayerInfomation.Instance.BankBagData.Reset();
          foreach (SItemInfo i in baggroupinfo.bankbag.iteminfos)
          {
              PlayerInfomation.Instance.BankBagData.Update(i);
          }

          PlayerInfomation.Instance.EquipmentBagData.Clear();
          foreach (SItemInfo i in baggroupinfo.realEquipbag.iteminfos)
          {
              // Equipment entries are keyed by EquipmentInfo.bagSlot, not by the item's slot field
              // directly.
              EquipmentInfo equipInfo = new EquipmentInfo(i,(int)EBagType.EBT_EQUIPMENT);
              PlayerInfomation.Instance.EquipmentBagData.Add(equipInfo.bagSlot, equipInfo);
          }

          // Only the card bag and equipment bag capacities are stored. The deck and bank
          // capacities in the group are not read.
          PlayerInfomation.Instance.BagCapacity = (int)baggroupinfo.cardbag.capacity;
          PlayerInfomation.Instance.BagRealEquipCapacity = (int)baggroupinfo.realEquipbag.capacity;
          MenuObject.Instance.On_BagUpdate();
      }

      /// <summary>
      /// Only a card bag capacity change is stored. Other bag ids still trigger the bag refresh but
      /// change nothing.
      /// </summary>
      public void On_UpdateBagCapacity(byte bagID, uint capacity)
      {
          if (bagID == (int)EBagType.EBT_CARD)
          {
              PlayerInfomation.Instance.BagCapacity = (int)capacity;
          }
          MenuObject.Instance.On_BagUpdate();
      }

      /// <summary>
      /// Buy results. Success plays the success sound and shows the text. Coin or gold shortage
      /// goes to the shortage prompts with the failure sound and no popup. Any other error plays
      /// the failure sound and shows its text.
      /// </summary>
      public void On_BuyItemResult(EServerErrorType reason)
      {
          LogManager.Log_Debug(string.Format("On_BuyItemResult {0}", reason.GetString()));
          PanelManagerCtrl.HideWait();
          if (reason.Get() == 0)
          {
              MenuObject.Instance.On_BuyItemOK();
              SoundManager.Instance.uiSounds.Play("UI_Success", SoundManager.Instance.gameObject);
              PanelManagerCtrl.ShowPopup(reason.GetLocalizedString(), null);
          }
          else if (reason.Get() == EServerErrorType.eGS_LessMoney_Coin)
          {
              MenuObject.Instance.On_NoEnoughCoin();
              SoundManager.Instance.uiSounds.Play("MW-SFX-UI-Failure", SoundManager.Instance.gameObject);
          }
          else if (reason.Get() == EServerErrorType.eGS_LessMoney_Gold)
          {
              MenuObject.Instance.On_NoEnoughGold();
              SoundManager.Instance.uiSounds.Play("MW-SFX-UI-Failure", SoundManager.Instance.gameObject);
          }
          else
          {
              SoundManager.Instance.uiSounds.Play("MW-SFX-UI-Failure", SoundManager.Instance.gameObject);
              PanelManagerCtrl.ShowPopup(reason.GetLocalizedString(), null);
          }
      }

      /// <summary>
      /// Builds an eSuccess value so the menu's sell callback gets an EServerErrorType on both
      /// paths. On_SaleItemFailed passes the real reason instead.
      /// </summary>
      public void On_SaleItemSucceed()
      {
          PanelManagerCtrl.HideWait();
          LogManager.Log_Debug(string.Format("On_SaleItemSucceed "));
          MenuObject.Instance.On_SellItemOK(new EServerErrorType(EServerErrorType.eSuccess));
      }

      /// <summary>
      /// The vector of failed slots is not read.
      /// </summary>
      public void On_SaleItemFailed(EServerErrorType reason, vectorInt slotVec)
      {
          PanelManagerCtrl.HideWait();
          LogManager.Log_Debug(string.Format("On_SaleItemFailed "));
          PanelManagerCtrl.ShowPopup(reason.GetLocalizedString(), null);
          MenuObject.Instance.On_SellItemOK(reason);
      }

      public void On_SwapItemFailed(EServerErrorType reason)
      {
          PanelManagerCtrl.ShowPopup(reason.GetLocalizedString(), null);
      }

      /// <summary>
      /// Mirrors a server-side item move in DeckData and BagData. Three cases are handled: card bag
      /// to deck, deck to card bag, and deck to deck. Any other combination is only logged, and the
      /// bag refresh runs in every case.
      /// </summary>
      public void On_NotifyItemSwap(byte srcbagID, uint srcslot, byte dstbagID, uint dstslot)
      {
          // This branch is taken whenever the source is the card bag. dstbagID is not checked, so
          // the destination is always treated as the deck.
          if (srcbagID == (int)EBagType.EBT_CARD)//卡包-》卡组
          {
              LogManager.Log_Debug(string.Format("On_EquipItem {0} {1}", srcslot, dstslot));
              // Example: the card in bag slot 7 moves to deck slot 2, which holds card X. The card
              // gets slot 2 and BagID 1. X gets slot 7 and BagID 2 and is added to BagData[7].
              // Then DeckData[2] takes the moved card. srcslot must be a key of BagData.
              CardInfo itemInfo = PlayerInfomation.Instance.BagData[(int)srcslot];
              itemInfo.bagSlot = (int)dstslot;
              itemInfo.BagID = 1;
              // The source slot is freed before the swap, so the displaced deck card can be added
              // under it without a duplicate key.
              PlayerInfomation.Instance.BagData.Remove((int)srcslot);
              //交换位置
              if (PlayerInfomation.Instance.DeckData.ContainsKey((int)dstslot))
              {
                  CardInfo dstData = PlayerInfomation.Instance.DeckData[(int)dstslot];
                  dstData.bagSlot = (int)srcslot;
                  dstData.BagID = 2;
                  // The deck entry is removed before the later Add, which would otherwise throw on
                  // the occupied dstslot.
                  PlayerInfomation.Instance.DeckData.Remove((int)dstslot);
                  PlayerInfomation.Instance.BagData.Add((int)srcslot, dstData);
              }
              PlayerInfomation.Instance.DeckData.Add((int)dstslot, itemInfo);
              MenuObject.Instance.On_EquipItem((int)srcslot, (int)dstslot);
          }
          //卡组->卡包
          else if (srcbagID == (int)EBagType.EBT_EQUIP && dstbagID == (int)EBagType.EBT_CARD)
          {
              LogManager.Log_Debug(string.Format("On_UnEquipItem {0} {1}", dstslot, srcslot));
              // Deck to card bag is a one-way move: the card takes the destination slot with BagID
              // 2. BagData.Add throws if that slot is occupied, so the destination must be empty.
              CardInfo cardInfo = PlayerInfomation.Instance.DeckData[(int)srcslot];
              cardInfo.bagSlot = (int)dstslot;
              cardInfo.BagID = 2;
              PlayerInfomation.Instance.DeckData.Remove((int)srcslot);
              PlayerInfomation.Instance.BagData.Add((int)dstslot, cardInfo);
              MenuObject.Instance.On_UnequipItem((int)dstslot, (int)srcslot);
          }
          else if (srcbagID == (int)EBagType.EBT_EQUIP && dstbagID == (int)EBagType.EBT_EQUIP)//卡组->卡组 换位置
          {
              LogManager.Log_Debug(string.Format("On_SwapItem {0} {1}", srcslot, dstslot));
              // Deck to deck: both entries are removed before being re-added under each other's
              // slot, so neither Add meets an occupied key, and BagID is unchanged. Example: slots
              // 1 and 3 swap, so the card from 1 gets bagSlot 3 and the card from 3 gets bagSlot
              // 1. If slot 3 was empty the card just moves.
              CardInfo srcInfo = PlayerInfomation.Instance.DeckData[(int)srcslot];
              srcInfo.bagSlot = (int)dstslot;
              PlayerInfomation.Instance.DeckData.Remove((int)srcslot);
              if (PlayerInfomation.Instance.DeckData.ContainsKey((int)dstslot))
              {
                  CardInfo dstInfo = PlayerInfomation.Instance.DeckData[(int)dstslot];
                  dstInfo.bagSlot = (int)srcslot;
                  PlayerInfomation.Instance.DeckData.Remove((int)dstslot);
                  PlayerInfomation.Instance.DeckData.Add((int)srcslot, dstInfo);
              }
              PlayerInfomation.Instance.DeckData.Add((int)dstslot, srcInfo);
              MenuObject.Instance.On_SwapItem((int)srcslot, (int)dstslot);
          }
          else
          {
              LogManager.Log_Error(string.Format("On_NotifyItemSwap srcbag = {0} srcslot = {1} dstbag = {2} dstslot = {3}", srcbagID, srcslot, dstbagID, dstslot));
          }
          MenuObject.Instance.On_BagUpdate();
      }

      /// <summary>
      /// Replaces one item in the bag named by bagID. Deck and card bag entries become CardInfo and
      /// equipment entries become EquipmentInfo, with bagID itself passed as the marker. Unknown
      /// bag ids change nothing, but the bag refresh still runs.
      /// </summary>
      public void On_NotifyItemUpdate(byte bagID, SItemInfo iteminfo)
      {
          LogManager.Log_Debug(string.Format("On_NotifyItemUpdate {0} BagID:{1}", iteminfo.ID, bagID));
          if (bagID == (int)EBagType.EBT_EQUIP)
          {
              // Remove-then-Add acts as an upsert, keeping Dictionary.Add from throwing when the
              // slot already holds an item.
              if (PlayerInfomation.Instance.DeckData.ContainsKey(iteminfo.slot))
              {
                  PlayerInfomation.Instance.DeckData.Remove(iteminfo.slot);
              }
              PlayerInfomation.Instance.DeckData.Add(iteminfo.slot, new CardInfo(iteminfo, bagID));
          }
          else if (bagID == (int)EBagType.EBT_CARD)
          {
              if (PlayerInfomation.Instance.BagData.ContainsKey(iteminfo.slot))
              {
                  PlayerInfomation.Instance.BagData.Remove(iteminfo.slot);
              }
              PlayerInfomation.Instance.BagData.Add(iteminfo.slot, new CardInfo(iteminfo, bagID));
              // A card-bag update also clears IsNew on the collection entry with the same item ID,
              // if one exists.
              if (PlayerInfomation.Instance.CollectInfo.ContainsKey(iteminfo.ID))
              {
                  PlayerInfomation.Instance.CollectInfo[iteminfo.ID].IsNew = false;
              }
          }
          else if (bagID == (int)EBagType.EBT_BANK)//bank bag
          {
              // The bank bag is handled through Update instead of the remove-then-add used for the
              // other bags.
              PlayerInfomation.Instance.BankBagData.Update(iteminfo);
          }
          else if (bagID == (int)EBagType.EBT_EQUIPMENT)
          {
              if (PlayerInfomation.Instance.EquipmentBagData.ContainsKey(iteminfo.slot))
              {
                  PlayerInfomation.Instance.EquipmentBagData.Remove(iteminfo.slot);
              }
              PlayerInfomation.Instance.EquipmentBagData.Add(iteminfo.slot, new EquipmentInfo(iteminfo, bagID));
          }

          MenuObject.Instance.On_BagUpdate();
      }

      /// <summary>
      /// Deletes an item by slot. Card and equipment removals are guarded by ContainsKey. The bank
      /// removal goes straight to BankBagData.Remove, and the general bag refresh runs at the end
      /// in every case.
      /// </summary>
      public void On_NotifyItemDestroy(byte bagID, uint slot)
      {
          LogManager.Log_Debug(string.Format("On_NotifyItemDestroy bagID:{0}  slot:{1}",bagID,slot));
          if (bagID == (int)EBagType.EBT_BANK)
          {
              PlayerInfomation.Instance.BankBagData.Remove((int)slot);
          }
          else if (bagID == (int)EBagType.EBT_CARD)
          {
              if (PlayerInfomation.Instance.BagData.ContainsKey((int)slot))
              {
                  PlayerInfomation.Instance.BagData.Remove((int)slot);
              }
              // On_DestroyItem runs for every card-bag destroy, even when the slot was not
              // present.
              MenuObject.Instance.On_DestroyItem((int)slot);
          }
          else if (bagID == (int)EBagType.EBT_EQUIPMENT)
          {
              if (PlayerInfomation.Instance.EquipmentBagData.ContainsKey((int)slot))
              {
                  PlayerInfomation.Instance.EquipmentBagData.Remove((int)slot);
                  // Unlike the card branch, the menu is told only when an equipment entry was
                  // actually removed.
                  MenuObject.Instance.On_NotifyItemDestroy(bagID,(int)slot);
              }
          }
          MenuObject.Instance.On_BagUpdate();
      }

      /// <summary>
      /// totalExp reaches the menu only on success. Failures show the text and play the failure
      /// sound.
      /// </summary>
      public void On_LevelUpCardResult(EServerErrorType reason, int totalExp)
      {
          LogManager.Log_Debug(string.Format("On_LevelUpCardResult {0} exp = {1}", reason.GetString(), totalExp));
          PanelManagerCtrl.HideWait();
          if (reason.Get() == 0)
          {
              MenuObject.Instance.On_LevelUpCardOK(totalExp);
          }
          else
          {
              PanelManagerCtrl.ShowPopup(reason.GetLocalizedString(), null);
              SoundManager.Instance.uiSounds.Play("MW-SFX-UI-Failure", SoundManager.Instance.gameObject);
          }
      }

      /// <summary>
      /// Success and failure both show the localized result. They differ in sound and in whether
      /// the skill view refreshes. The bag, slot and skill parameters are not read.
      /// </summary>
      public void On_EquipCardSkillResult(EServerErrorType reason, byte srcbagID, uint srcslot, uint cardslot, int skillID)
      {
          LogManager.Log_Debug(string.Format("On_EquipCardSkillResult {0}", reason.GetString()));
          PanelManagerCtrl.HideWait();
          if (reason.Get() == 0)
          {
              PanelManagerCtrl.ShowPopup(reason.GetLocalizedString(), null);
              SoundManager.Instance.uiSounds.Play("UI_Success", SoundManager.Instance.gameObject);
              MenuObject.Instance.On_EquipCardSkill();
          }
          else
          {
              PanelManagerCtrl.ShowPopup(reason.GetLocalizedString(), null);
              SoundManager.Instance.uiSounds.Play("MW-SFX-UI-Failure", SoundManager.Instance.gameObject);
          }
      }

      /// <summary>
      /// Skill level-up. Success plays the upgrade sound and refreshes the card skill view and the
      /// skill with skillID. Shortage codes go to the shortage prompts. Other errors go to the
      /// menu's failure handler rather than a popup. No sound plays on failure.
      /// </summary>
      public void On_LevelUpSkillResult(EServerErrorType result, byte srcbagID, uint srcslot, int skillID, long cooldownTime)
      {
          LogManager.Log_Debug(string.Format("On_LevelUpSkillResult {0}", result.GetString()));
          PanelManagerCtrl.HideWait();
          if (result.Get() == 0)
          {
              SoundManager.Instance.uiSounds.Play("MW-SFX-UI-SkillUpgrade", SoundManager.Instance.gameObject);
              MenuObject.Instance.On_EquipCardSkill();
              MenuObject.Instance.On_LevelUpSkill(skillID);
          }
          else if (result.Get() == EServerErrorType.eGS_LessMoney_Coin)
          {
              MenuObject.Instance.On_NoEnoughCoin();
          }
          else if (result.Get() == EServerErrorType.eGS_LessMoney_Gold)
          {
              MenuObject.Instance.On_NoEnoughGold();
          }
          else
          {
              MenuObject.Instance.On_LevelUpSkillResultFail(result);
          }
      }

      /// <summary>
      /// skillID must be a key of DataManager.SkillData, because its Name is the only argument of
      /// the notice.
      /// </summary>
      public void On_SkillCooldownNotiry(byte bagID, uint slot, int skillID)
      {
          LogManager.Log_Debug(string.Format("On_SkillCooldownNotiry {0}", skillID));
          MenuObject.Instance.On_EquipCardSkill();
          Notification.Push(NotifyType.SkillCooldown, new object[] { DataManager.Instance.SkillData[skillID].Name });
      }

      /// <summary>
      /// Same routing as the extension result: the failure sound for every error, shortage prompts
      /// for coin and gold, a popup otherwise. Success refreshes the skill views the same way a
      /// level-up success does.
      /// </summary>
      public void On_SpeedUpSkillCooldownResult(EServerErrorType result, byte srcbagID, uint srcslot, int skillID, ESkillSpeedUpType speedUpType, long cooldownTime)
      {
          LogManager.Log_Debug(string.Format("On_SpeedUpSkillCooldownResult {0}", result.GetString()));
          PanelManagerCtrl.HideWait();
          if (result.Get() != 0)
          {
              SoundManager.Instance.uiSounds.Play("MW-SFX-UI-Failure", SoundManager.Instance.gameObject);
              if (result.Get() == EServerErrorType.eGS_LessMoney_Coin)
              {
                  MenuObject.Instance.On_NoEnoughCoin();
              }
              else if (result.Get() == EServerErrorType.eGS_LessMoney_Gold)
              {
                  MenuObject.Instance.On_NoEnoughGold();
              }
              else
              {
                  PanelManagerCtrl.ShowPopup(result.GetLocalizedString(), null);
              }
          }
          else
          {
              MenuObject.Instance.On_EquipCardSkill();
              MenuObject.Instance.On_LevelUpSkill(skillID);
              SoundManager.Instance.uiSounds.Play("UI_Success", SoundManager.Instance.gameObject);
          }
      }

      /// <summary>
      /// Writes SkillTrainingMax, while On_UpdateSkillCooldownNum writes SkillTrainingNum. Together
      /// they mirror maxSkillNum and curSkillNum from the login snapshot.
      /// </summary>
      public void On_UpdateSkillTrainNum(int num)
      {
          PlayerInfomation.Instance.SkillTrainingMax = num;
          MenuObject.Instance.On_UpdateTrainingNum();
      }

      public void On_UpdateSkillCooldownNum(int num)
      {
          LogManager.Log_Debug(string.Format("On_UpdateSkillCooldownNum {0}", num));
          PlayerInfomation.Instance.SkillTrainingNum = num;
          MenuObject.Instance.On_UpdateTrainingNum();
      }

      /// <summary>
      /// The success path only calls the enhance callback; failures show the text and play the
      /// failure sound.
      /// </summary>
      public void On_UseDevilFruitResult(EServerErrorType reason)
      {
          LogManager.Log_Debug(string.Format("On_UseDevilFruitResult {0}", reason.GetString()));
          PanelManagerCtrl.HideWait();
          if (reason.Get() == 0)
          {

              MenuObject.Instance.On_CardEnhanceOK();
          }
          else
          {
              PanelManagerCtrl.ShowPopup(reason.GetLocalizedString(), null);
              SoundManager.Instance.uiSounds.Play("MW-SFX-UI-Failure", SoundManager.Instance.gameObject);
          }
      }

      /// <summary>
      /// Merges card-set collection entries: existing keys are overwritten, new keys added, and
      /// keys absent from the map are left alone. No menu refresh follows.
      /// </summary>
      public void On_UpdateCardSetCollectInfoMap(CardSetCollectInfoMap cardsetInfos)
      {
          LogManager.Log_Debug(string.Format("On_UpdateCardSetCollectInfoMap {0}", cardsetInfos.Count));
          foreach (var cardset in cardsetInfos)
          {
              if (PlayerInfomation.Instance.CollectGroupInfo.ContainsKey(cardset.Key))
              {
                  PlayerInfomation.Instance.CollectGroupInfo[cardset.Key] = cardset.Value;
              }
              else
              {
                  PlayerInfomation.Instance.CollectGroupInfo.Add(cardset.Key, cardset.Value);
              }
          }
      }

      /// <summary>
      /// The single-entry version of the merge above, keyed by the set's ID; it also triggers no
      /// refresh.
      /// </summary>
      public void On_UpdateCardSetCollectInfo(SCardSetCollectInfo cardsetInfo)
      {
          LogManager.Log_Debug(string.Format("On_UpdateCardSetCollectInfo {0}", cardsetInfo.ID));
          if (PlayerInfomation.Instance.CollectGroupInfo.ContainsKey(cardsetInfo.ID))
          {
              PlayerInfomation.Instance.CollectGroupInfo[cardsetInfo.ID] = cardsetInfo;
          }
          else
          {
              PlayerInfomation.Instance.CollectGroupInfo.Add(cardsetInfo.ID, cardsetInfo);
          }
      }

      /// <summary>
      /// Every entry from a bulk map is stored with the new flag false, including cards seen for
      /// the first time. Only the single-card update below can mark a card as new.
      /// </summary>
      public void On_UpdateCardCollectInfoMap(CardCollectInfoMap cardInfos)
      {
          LogManager.Log_Debug(string.Format("On_UpdateCardCollectInfoMap {0}", cardInfos.Count));
          foreach (var card in cardInfos)
          {
              if (PlayerInfomation.Instance.CollectInfo.ContainsKey(card.Key))
              {
                  PlayerInfomation.Instance.CollectInfo[card.Key] = new CardCollectInfo(card.Value, false);
              }
              else
              {
                  PlayerInfomation.Instance.CollectInfo.Add(card.Key, new CardCollectInfo(card.Value, false));
              }
          }
          MenuObject.Instance.On_UpdateCollection();
      }

      /// <summary>
      /// Counts collected cards before and after storing the update, and pushes the collection
      /// reward notice when the count grew. Example: if CalCollectionNum gives 40 before and 41
      /// after, the notice shows. If it stays 40, nothing is pushed.
      /// </summary>
      public void On_UpdateCardCollectInfo(SCardCollectInfo cardInfo)
      {
          LogManager.Log_Debug(string.Format("On_UpdateCardCollectInfo {0}", cardInfo.ID));
          int cardTotalInfo = PlayerInfomation.Instance.CalCollectionNum();
          if (PlayerInfomation.Instance.CollectInfo.ContainsKey(cardInfo.ID))
          {
              // A card already known is stored with the new flag false. A card id seen for the
              // first time is stored with true.
              PlayerInfomation.Instance.CollectInfo[cardInfo.ID] = new CardCollectInfo(cardInfo,false);
          }
          else
          {
              PlayerInfomation.Instance.CollectInfo.Add(cardInfo.ID, new CardCollectInfo(cardInfo,true));
          }

          int calNum = PlayerInfomation.Instance.CalCollectionNum();
          if (calNum > cardTotalInfo)
          {
              Notification.Push(NotifyType.Other, new object[] { StringLoc.Loc("nCollectionReward") });
          }


          MenuObject.Instance.On_UpdateCollection();
      }

      /// <summary>
      /// The result text is shown for every outcome; only success refreshes the collection.
      /// </summary>
      public void On_GetCardSetRewardResult(int ID, EServerErrorType reason)
      {
          PanelManagerCtrl.HideWait();
          PanelManagerCtrl.ShowPopup(reason.GetLocalizedString(), null);
          if (reason.Get() == 0)
          {
              MenuObject.Instance.On_UpdateCollection();
          }
      }

      /// <summary>
      /// Success goes straight to the evolve callback; failure shows the error text.
      /// </summary>
      public void On_EvolveCardResult(EServerErrorType reason)
      {
          PanelManagerCtrl.HideWait();
          if (reason.Get() == 0)
          {
              MenuObject.Instance.On_CardEvolveOK();
          }
          else
          {
              PanelManagerCtrl.ShowPopup(reason.GetLocalizedString(), null);
          }
      }

      /// <summary>
      /// Item use. Success shows the text and refreshes. Result 125 formats eItemError_MaxEnergy1
      /// with the item's name from ItemData, so ItemID must then be a key there.
      /// eVIPlevel_notEnough uses a fixed localization key, and other errors show their own text.
      /// HideWait runs only on the failure paths.
      /// </summary>
      public void On_UseItemResult(int ItemID, EServerErrorType reason)
      {
          LogManager.Log_Debug(string.Format("On_UseItemResult {0}", reason.GetString()));
          if (reason.Get()==0)
          {
              PanelManagerCtrl.ShowPopup(reason.GetLocalizedString(), null);
              MenuObject.Instance.On_UseItemOK();
          }
          else
          {
              if (reason.Get() == 125)
              {
                  string itemName = DataManager.Instance.ItemData[ItemID].Name;
                  PanelManagerCtrl.ShowPopup(string.Format(StringLoc.Loc("eItemError_MaxEnergy1"), itemName), null);
                  PanelManagerCtrl.HideWait();
              }
              else if (reason.Get() == EServerErrorType.eVIPlevel_notEnough)
              {
                  PanelManagerCtrl.ShowPopup(StringLoc.Loc("eVIPlevel_notEnough"), null);
                  PanelManagerCtrl.HideWait();
              }
              else
              {
                  PanelManagerCtrl.ShowPopup(reason.GetLocalizedString(), null);
                  PanelManagerCtrl.HideWait();
              }
          }
      }

      /// <summary>
      /// isUpdate is not read; the item vector always goes to the shop view.
      /// </summary>
      public void On_SendShopRareitemTrackInfo(bool isUpdate, vectorShopItemInfos vectorShopItem)
      {
          LogManager.Log_Debug("On_SendShopRareitemTrackInfo " + vectorShopItem.Count);
          MenuObject.Instance.On_ShopUpdate(vectorShopItem);
      }

      /// <summary>
      /// cardVec goes to the gacha result view; isRare and info are not read.
      /// </summary>
      public void On_BuyItemSuccAck(int isRare, SBuyItemInfo info, vectorInt cardVec)
      {
          LogManager.Log_Debug("On_BuyItemSuccAck " + cardVec.Count);
          MenuObject.Instance.On_GachaOK(cardVec);
          SoundManager.Instance.uiSounds.Play("UI_Success", SoundManager.Instance.gameObject);
      }

      /// <summary>
      /// Opponent is replaced with a new PlayerInfo built from info before On_FindOpponent runs.
      /// </summary>
      public void On_RequestPvPOpponentOK(SPvPOpponentInfo info)
      {
          LogManager.Log_Debug(string.Format("On_RequestPvPOpponentOK {0}", info.account));
          PlayerInfomation.Instance.Opponent = new PlayerInfo(info);
          MenuObject.Instance.On_FindOpponent();
      }

      /// <summary>
      /// For every failure except result 53, a QuitPvPGame request is sent before the error is
      /// shown. Result 53 skips that request.
      /// </summary>
      public void On_RequestPvPOpponentFailed(EServerErrorType reason)
      {
          LogManager.Log_Debug(string.Format("On_RequestPvPOpponentFailed {0}", reason.GetString()));
          if (reason.Get() != 53)
          {
              CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.QuitPvPGame());
          }
          PanelManagerCtrl.HideWait();
          PanelManagerCtrl.ShowPopup(reason.GetLocalizedString(), null);
      }

      /// <summary>
      /// Success only notifies the menu, and the wait indicator is hidden only on failure.
      /// </summary>
      public void On_CreatePvPGameResult(EServerErrorType reason)
      {
          if (reason.Get() == 0)
          {
              MenuObject.Instance.On_CreatePVPRoom();
          }
          else
          {
              LogManager.Log_Debug(string.Format("On_CreatePvPGameResult {0}", reason.GetString()));
              PanelManagerCtrl.HideWait();
              PanelManagerCtrl.ShowPopup(reason.GetLocalizedString(), null);
          }
      }

      /// <summary>
      /// A started PvP game sets GameType 3 and starts combat with map 0 and mode 2. Replays use
      /// the same GameType but pass EMatchType.EMT_PVP together with the replay info.
      /// </summary>
      public void On_StartPvPGameResult(EServerErrorType reason)
      {
          if (reason.Get() == 0)
          {
              PlayerInfomation.Instance.GameType = 3;
              MenuObject.Instance.On_OnCombatStart(0, 2, null);
          }
          else
          {
              LogManager.Log_Debug(string.Format("On_StartPvPGameResult {0}", reason.GetString()));
              PanelManagerCtrl.HideWait();
              PanelManagerCtrl.ShowPopup(reason.GetLocalizedString(), null);
          }
      }

      public void On_QuitPvPGameResult(EServerErrorType reason)
      {
          LogManager.Log_Debug(string.Format("On_QuitPvPGameResult {0}", reason.GetString()));
      }

      /// <summary>
      /// Both card lists are only counted in the log.
      /// </summary>
      public void On_SetPvPAttackCardOK(vectorPvPAttackCard cardList, vectorSPvPFriendCard friendcardList)
      {
          LogManager.Log_Debug(string.Format("On_SetPvPAttackCardOK {0} {1}", cardList.Count, friendcardList.Count));
      }

      public void On_SetPvPAttackCardFailed(EServerErrorType reason)
      {
          LogManager.Log_Debug(string.Format("On_SetPvPAttackCardFailed {0}", reason.GetString()));
          PanelManagerCtrl.HideWait();
          PanelManagerCtrl.ShowPopup(reason.GetLocalizedString(), null);
      }

      /// <summary>
      /// Remove on a missing id is harmless; the report view refreshes either way.
      /// </summary>
      public void On_DelAttackBattlefieldReport(long ID)
      {
          PlayerInfomation.Instance.AttackReport.Remove(ID);
          MenuObject.Instance.On_AttackBattleReportUpdate();
      }

      /// <summary>
      /// Adds one attack report with Dictionary.Add, which requires a new id. The defence variant
      /// uses the indexer and accepts repeats.
      /// </summary>
      public void On_UpdateAttackBattlefieldReport(SBattlefieldReport report)
      {
          PlayerInfomation.Instance.AttackReport.Add(report.id, report);
          MenuObject.Instance.On_NewAttackBattleReport(report.id);
          MenuObject.Instance.On_AttackBattleReportUpdate();
      }

      /// <summary>
      /// Merges the list: existing ids are overwritten, new ones added, and ids not in the list are
      /// kept.
      /// </summary>
      public void On_UpdateAttackBattlefieldReportList(vectorBattlefieldReports reportlist)
      {
          foreach (SBattlefieldReport i in reportlist)
          {
              if (PlayerInfomation.Instance.AttackReport.ContainsKey(i.id))
              {
                  PlayerInfomation.Instance.AttackReport[i.id] = i;
              }
              else
              {
                  PlayerInfomation.Instance.AttackReport.Add(i.id, i);
              }
          }
          MenuObject.Instance.On_AttackBattleReportUpdate();
      }

      public void On_DelDefenceBattlefieldReport(long ID)
      {
          PlayerInfomation.Instance.DefenceReport.Remove(ID);
          MenuObject.Instance.On_DefenceBattleReportUpdate();
      }

      /// <summary>
      /// The indexer inserts or replaces, so a repeated report id overwrites the old one.
      /// </summary>
      public void On_UpdateDefenceBattlefieldReport(SBattlefieldReport report)
      {
          PlayerInfomation.Instance.DefenceReport[report.id] = report;
          MenuObject.Instance.On_NewDefenceBattleReport(report.id);
          MenuObject.Instance.On_DefenceBattleReportUpdate();
      }

      public void On_UpdateDefenceBattlefieldReportList(vectorBattlefieldReports reportlist)
      {
          foreach (SBattlefieldReport i in reportlist)
          {
              if (PlayerInfomation.Instance.DefenceReport.ContainsKey(i.id))
              {
                  PlayerInfomation.Instance.DefenceReport[i.id] = i;
              }
              else
              {
                  PlayerInfomation.Instance.DefenceReport.Add(i.id, i);
              }
          }
          MenuObject.Instance.On_DefenceBattleReportUpdate();
      }

      /// <summary>
      /// On success the bit value 2 is set in the report's flag with OR, leaving the other bits as
      /// they were. Example: flag 1 becomes 3, and flag 2 stays 2. The id must exist in the chosen
      /// dictionary. A failed result changes nothing and shows nothing.
      /// </summary>
      public void On_ReadBattlefieldReportResult(EServerErrorType reason, long id, bool attack)
      {
          if (reason.Get() == 0)
          {
              if (attack)
              {
                  PlayerInfomation.Instance.AttackReport[id].flag |= 2;
                  MenuObject.Instance.On_AttackBattleReportUpdate();
              }
              else
              {
                  PlayerInfomation.Instance.DefenceReport[id].flag |= 2;
                  MenuObject.Instance.On_DefenceBattleReportUpdate();
              }
          }
      }

      /// <summary>
      /// Unlike the read result, the whole flag is replaced with the server value, and only for a
      /// known report id.
      /// </summary>
      public void On_UpdateDefenceBattlefieldReportState(long id, int flag)
      {
          if (PlayerInfomation.Instance.DefenceReport.ContainsKey(id))
          {
              PlayerInfomation.Instance.DefenceReport[id].flag = flag;
              MenuObject.Instance.On_DefenceBattleReportUpdate();
          }
      }

      /// <summary>
      /// The opponent is stored, then the same On_CreatePVPRoom callback that a successful
      /// CreatePvPGame uses is called.
      /// </summary>
      public void On_RevengePvPOpponentOK(SPvPOpponentInfo info)
      {
              PlayerInfomation.Instance.Opponent = new PlayerInfo(info);
              MenuObject.Instance.On_CreatePVPRoom();
      }

      public void On_RevengePvPOpponentFailed(EServerErrorType reason)
      {
          PanelManagerCtrl.HideWait();
          PanelManagerCtrl.ShowPopup(reason.GetLocalizedString(), null);
      }

      /// <summary>
      /// Decodes the base64 replay text and reads its first four bytes as a little-endian 32-bit
      /// integer, byte 0 being least significant. Example: bytes 0x78 0x56 0x34 0x12 give
      /// 0x12345678. replayData must be valid base64 and decode to at least four bytes.
      /// </summary>
      public int GetHashFromFile(string replayData)
      {
          var data = System.Convert.FromBase64String(replayData);
          int num = (int)data[0] & 0xFF;
          num |= ((int)data[1] << 8) & 0xFF00;
          num |= ((int)data[2] << 0x10) & 0xFF0000;
          // The mask keeps each shifted byte in its own 8-bit lane. unchecked is needed because
          // 0xFF000000 is outside the signed int range.
          num |= ((int)data[3] << 24) & unchecked((int)0xFF000000);
          return num;
      }

      /// <summary>
      /// Replay gate: the replay's leading hash must equal the CRC merge of MainGame.hashVersion
      /// and the loaded GameDataHash. On a mismatch a plain "Version error!" popup is shown and the
      /// method returns before GameType or combat change. On a match the replay starts as a PvP
      /// combat on map 0.
      /// </summary>
      public void On_RequestBattlefieldReplyInfoOK(SBattlefieldReplyInfo replayInfo)
      {
          PanelManagerCtrl.HideWait();
          if (GetHashFromFile(replayInfo.replayFile) != CRC32.mergeCRC32(MainGame.hashVersion, DataManager.Instance.GameDataHash))
          {
              PanelManagerCtrl.ShowPopup("Version error!", null);
              return;
          }

          PlayerInfomation.Instance.GameType = 3;
          MenuObject.Instance.On_OnCombatStart(0, (int)EMatchType.EMT_PVP, replayInfo);
      }

      public void On_RequestBattlefieldReplyInfoFailed(EServerErrorType result)
      {
          PanelManagerCtrl.HideWait();
          PanelManagerCtrl.ShowPopup(result.GetLocalizedString(), null);
      }

      /// <summary>
      /// The current rank is copied to PVPRank_Old before the new one is stored, so both values are
      /// available after the update.
      /// </summary>
      public void On_RequestPvPRankResult(int rank)
      {
          PlayerInfomation.Instance.PVPRank_Old = PlayerInfomation.Instance.PVPRank;
          PlayerInfomation.Instance.PVPRank = rank;
          MenuObject.Instance.On_PlayerRankUpdate();
      }

      /// <summary>
      /// Same clamp as the login snapshot: a negative streak is stored as 0.
      /// </summary>
      public void On_UpdatePvpContinueWin(int pvpcontinuewin, long pvplastWintime)
      {
          PlayerInfomation.Instance.PVPValue = pvpcontinuewin;
          PlayerInfomation.Instance.pvplastWintime = pvplastWintime;
          if (PlayerInfomation.Instance.PVPValue <= 0)
          {
              PlayerInfomation.Instance.PVPValue = 0;
          }
          MenuObject.Instance.On_PlayerRankUpdate();
      }

      public void On_UpdateTournamentScore(int tournamentscore)
      {
          PlayerInfomation.Instance.PVPPoint = tournamentscore;
          MenuObject.Instance.On_PlayerRankUpdate();
      }

      /// <summary>
      /// HideWait runs in both branches; only failure shows a popup.
      /// </summary>
      public void On_SpeedUpCardPvPCooldownResult(EServerErrorType result)
      {
          LogManager.Log_Debug(string.Format("On_SpeedUpCardPvPCooldownResult {0}", result.GetString()));
          if (result.Get() == 0)
          {
              PanelManagerCtrl.HideWait();
              MenuObject.Instance.On_SkipPVPCooldown();
          }
          else
          {
              PanelManagerCtrl.HideWait();
              PanelManagerCtrl.ShowPopup(result.GetLocalizedString(), null);
          }
      }

      /// <summary>
      /// Each leaderboard row is wrapped in PlayerInfo, keeping the server's order, before the list
      /// goes to the menu.
      /// </summary>
      public void On_RequestPvPLeaderboardOK(ELeaderboardType leaderboardType, vectorPvPLeaderBoardInfos leadboard)
      {
          List<PlayerInfo> list = new List<PlayerInfo>();
          foreach (SPvPLeaderBoardInfo boardInfo in leadboard)
          {
              list.Add(new PlayerInfo(boardInfo));
          }
          MenuObject.Instance.On_GetLeaderboardList(leaderboardType, list);
      }

      public void On_RequestPvPLeaderboardFailed(ELeaderboardType leaderboardType, EServerErrorType result)
      {
          PanelManagerCtrl.HideWait();
          PanelManagerCtrl.ShowPopup(result.GetLocalizedString(), null);
      }

      /// <summary>
      /// Merges the relation snapshot. Friends and incoming applications are inserted or replaced
      /// by account key, and entries missing from the snapshot are kept. The friend limit is
      /// overwritten, then the friend view refreshes once.
      /// </summary>
      public void On_GetRelationDataResult(SRelationInfo relationData)
      {
          LogManager.Log_Debug(string.Format("On_GetRelationDataResult {0}", relationData.friendMap.Count));
          foreach (var friend in relationData.friendMap)
          {
              if (PlayerInfomation.Instance.FriendDict.ContainsKey(friend.Key))
              {
                  PlayerInfomation.Instance.FriendDict[friend.Key] = new PlayerInfo(friend.Value);
              }
              else
              {
                  PlayerInfomation.Instance.FriendDict.Add(friend.Key, new PlayerInfo(friend.Value));
              }
          }

          foreach (var applicant in relationData.beApplyMap)
          {
              if (PlayerInfomation.Instance.FriendApplicantDict.ContainsKey(applicant.Key))
              {
                  PlayerInfomation.Instance.FriendApplicantDict[applicant.Key] = new PlayerInfo(applicant.Value);
              }
              else
              {
                  PlayerInfomation.Instance.FriendApplicantDict.Add(applicant.Key, new PlayerInfo(applicant.Value));
              }
          }

          PlayerInfomation.Instance.FriendMaxNum = relationData.friendMaxNum;
          MenuObject.Instance.On_UpdateFriend();
      }

      /// <summary>
      /// Same insert-or-replace merge as the relation snapshot, for friends only.
      /// </summary>
      public void On_SendFriendList(mapFriendInfos friendMap)
      {
          foreach (var friend in friendMap)
          {
              if (PlayerInfomation.Instance.FriendDict.ContainsKey(friend.Key))
              {
                  PlayerInfomation.Instance.FriendDict[friend.Key] = new PlayerInfo(friend.Value);
              }
              else
              {
                  PlayerInfomation.Instance.FriendDict.Add(friend.Key, new PlayerInfo(friend.Value));
              }
          }

          MenuObject.Instance.On_UpdateFriend();
      }

      /// <summary>
      /// Empty: the list of outgoing applications is not stored.
      /// </summary>
      public void On_SendFriendApllyList(mapFriendApplyInfos friendApplyMap)
      {
      }

      /// <summary>
      /// Same merge for incoming applications.
      /// </summary>
      public void On_SendFriendBeApplyList(mapFriendApplyInfos friendBeApplyMap)
      {
          foreach (var applicant in friendBeApplyMap)
          {
              if (PlayerInfomation.Instance.FriendApplicantDict.ContainsKey(applicant.Key))
              {
                  PlayerInfomation.Instance.FriendApplicantDict[applicant.Key] = new PlayerInfo(applicant.Value);
              }
              else
              {
                  PlayerInfomation.Instance.FriendApplicantDict.Add(applicant.Key, new PlayerInfo(applicant.Value));
              }
          }
          MenuObject.Instance.On_UpdateFriend();
      }

      public void On_updatePopularity(int popularity)
      {
          LogManager.Log_Debug(string.Format("On_updatePopularity {0}", popularity));
          PlayerInfomation.Instance.FriendPoint = popularity;
          MenuObject.Instance.On_UpdateFriendPoint();
      }

      /// <summary>
      /// Success only confirms that the request was sent. Errors are handed to the menu instead of
      /// being shown as a popup. applyInfo is not stored.
      /// </summary>
      public void On_ApplyFriendResult(SFriendApplyInfo applyInfo, EServerErrorType result)
      {
          LogManager.Log_Debug(string.Format("On_ApplyFriendResult {0}", result.GetString()));
          PanelManagerCtrl.HideWait();
          if (result.Get() == 0)
          {
              PanelManagerCtrl.ShowPopup(StringLoc.Loc("tSendFriendRequest"), null);
          }
          else
          {
              MenuObject.Instance.On_ApplyFriendResult(result);
          }

      }

      /// <summary>
      /// On success the account moves from the applicant list to the friend list. FriendDict.Add
      /// requires that the account is not already a friend.
      /// </summary>
      public void On_AcceptFriendResult(EServerErrorType result, SFriendInfo friendInfo)
      {
          LogManager.Log_Debug(string.Format("On_AcceptFriendResult {0}", result.GetString()));
          PanelManagerCtrl.HideWait();
          PanelManagerCtrl.ShowPopup(result.GetLocalizedString(), null);
          if (result.Get() == 0)
          {
              PlayerInfomation.Instance.FriendApplicantDict.Remove(friendInfo.account);

              PlayerInfomation.Instance.FriendDict.Add(friendInfo.account, new PlayerInfo(friendInfo));

              MenuObject.Instance.On_AddFriend(friendInfo.account);

              MenuObject.Instance.On_UpdateFriend();
          }
      }

      /// <summary>
      /// On success the applicant is removed locally and the view is told which account went.
      /// </summary>
      public void On_RefuseFriendResult(string charID, EServerErrorType result)
      {
          LogManager.Log_Debug(string.Format("On_RefuseFriendResult {0}", result.GetString()));
          PanelManagerCtrl.HideWait();
          PanelManagerCtrl.ShowPopup(result.GetLocalizedString(), null);
          if (result.Get() == 0)
          {
              PlayerInfomation.Instance.FriendApplicantDict.Remove(charID);
              MenuObject.Instance.On_RemoveApplicant(charID);

              MenuObject.Instance.On_UpdateFriend();
          }
      }

      /// <summary>
      /// Logging only, as is On_GetEnergyResult below.
      /// </summary>
      public void On_GiveEnergyResult(string charID, int energy, long curTime, EServerErrorType result)
      {
          LogManager.Log_Debug(string.Format("On_GiveEnergyResult {0}", result.GetString()));
      }

      public void On_GetEnergyResult(string charID, EServerErrorType result)
      {
          LogManager.Log_Debug(string.Format("On_GetEnergyResult {0}", result.GetString()));
      }

      /// <summary>
      /// On success the friend is removed locally, the view is told which account, and the list
      /// refreshes.
      /// </summary>
      public void On_DeleteFriendResult(string charID, EServerErrorType result)
      {
          LogManager.Log_Debug(string.Format("On_DeleteFriendResult {0}", result.GetString()));
          PanelManagerCtrl.HideWait();
          PanelManagerCtrl.ShowPopup(result.GetLocalizedString(), null);
          if (result.Get() == 0)
          {
              PlayerInfomation.Instance.FriendDict.Remove(charID);
              MenuObject.Instance.On_RemoveFriend(charID);
              MenuObject.Instance.On_UpdateFriend();
          }
      }

      /// <summary>
      /// Server-side removal; Remove on an unknown id is harmless.
      /// </summary>
      public void On_DeleteFriendNotify(string friendID)
      {
          PlayerInfomation.Instance.FriendDict.Remove(friendID);
          MenuObject.Instance.On_UpdateFriend();
      }

      /// <summary>
      /// Add requires the account to be new to FriendDict.
      /// </summary>
      public void On_AddFriendNotify(SFriendInfo friendInfo)
      {
          LogManager.Log_Debug(string.Format("On_AddFriendNotify {0}", friendInfo.nickname));
          PlayerInfomation.Instance.FriendDict.Add(friendInfo.account, new PlayerInfo(friendInfo));
          MenuObject.Instance.On_UpdateFriend();
      }

      public void On_DeleteFriendAppyNotify(string friendID)
      {
      }

      /// <summary>
      /// Add requires the applicant's account to be new to FriendApplicantDict.
      /// </summary>
      public void On_NewFriendApplyNotify(SFriendApplyInfo applyInfo)
      {
          LogManager.Log_Debug(string.Format("On_NewFriendApplyNotify {0}", applyInfo.nickname));
          PlayerInfomation.Instance.FriendApplicantDict.Add(applyInfo.account, new PlayerInfo(applyInfo));
          MenuObject.Instance.On_UpdateFriend();
      }

      public void On_GiveEnergyNotify(string friendID, int energy)
      {
      }

      /// <summary>
      /// Only going online raises a notice, and friendID must then be in FriendDict or the lookup
      /// throws. Going offline does nothing.
      /// </summary>
      public void On_FriendOnlineNotify(string friendID, bool isOnline)
      {
          if (isOnline)
          {
              Notification.Push(NotifyType.FriendOnline, new object[] { PlayerInfomation.Instance.FriendDict[friendID].Name });
          }
      }

      /// <summary>
      /// Stores the new limit without a menu refresh.
      /// </summary>
      public void On_UpdateFriendMaxNum(int num)
      {
          LogManager.Log_Debug(string.Format("On_IncreaseFriendMaxNumResult {0}", num));
          PlayerInfomation.Instance.FriendMaxNum = num;
      }

      /// <summary>
      /// Builds up to five suggested friends from the random list, skipping anyone already in
      /// FriendDict. Each pick is removed from selectList so it cannot repeat. Any exception while
      /// indexing or removing ends the loop early, and the menu gets whatever was picked so far.
      /// </summary>
      public void On_GetRandFriendListResult(mapFriendApplyInfos friendMap)
      {
          LogManager.Log_Debug(string.Format("On_GetRandFriendListResult {0}", friendMap.Count));
          List<PlayerInfo> selectList = new List<PlayerInfo>();
          foreach (var t in friendMap)
          {
              if (PlayerInfomation.Instance.FriendDict.ContainsKey(t.Key))
              {
                  continue;
              }
              LogManager.Log_Debug(t.Value.nickname + " " + t.Value.account);
              selectList.Add(new PlayerInfo(t.Value));
          }

          int selectCount = 5;
          if (selectList.Count < selectCount)
          {
              selectCount = selectList.Count;
          }
          List<PlayerInfo> l = new List<PlayerInfo>();
          for (; selectCount > 0; selectCount--)
          {
              // With selectCount at s, the index is in 0..s-1, or s if Random.value returns
              // exactly 1.0. Example with 8 candidates: s starts at 5, so the first index is in
              // 0..4, and s falls by one per pick down to 1.
              int val = (int)(UnityEngine.Random.value * selectCount);
              if (selectList.Count >= val)
              {
                  try
                  {
                      l.Add(selectList[val]);
                      selectList.Remove(selectList[val]);
                  }
                  catch (System.Exception)
                  {
                      break;
                  }
              }
          }
          MenuObject.Instance.On_GetRandomFriendList(l);
      }

      /// <summary>
      /// NewFriend holds only the latest candidate; each call replaces it.
      /// </summary>
      public void On_NewCandidateFriend(SFriendApplyInfo friendInfo)
      {
          LogManager.Log_Debug(string.Format("On_NewCandidateFriend {0}", friendInfo.nickname));
          PlayerInfomation.Instance.NewFriend = new PlayerInfo(friendInfo);
      }

      /// <summary>
      /// A nickname search hit reuses the random-friend list view with a one-element list.
      /// </summary>
      public void On_GetCharInfoByNicknameResult(SFriendApplyInfo charInfo, EServerErrorType result)
      {
          PanelManagerCtrl.HideWait();
          if (result.Get() == 0)
          {
              List<PlayerInfo> l = new List<PlayerInfo>();
              l.Add(new PlayerInfo(charInfo));
              MenuObject.Instance.On_GetRandomFriendList(l);
          }
          else
          {
              PanelManagerCtrl.ShowPopup(result.GetLocalizedString(), null);
          }
      }

      /// <summary>
      /// Only known friends get the cooldown update; unknown accounts are ignored.
      /// </summary>
      public void On_UpdateFriendCardUsedTime(string friendAccount, long cardUsedTime)
      {
          LogManager.Log_Debug(string.Format("On_UpdateFriendCardUsedTime {0} {1}", friendAccount, cardUsedTime));
          if (PlayerInfomation.Instance.FriendDict.ContainsKey(friendAccount))
          {
              PlayerInfomation.Instance.FriendDict[friendAccount].Cooldown = cardUsedTime;
              MenuObject.Instance.On_FriendCooldownUpdate(friendAccount);
          }
      }

      /// <summary>
      /// On success the same cooldown update as the notice above is applied. Failures follow the
      /// usual shortage routing with the failure sound.
      /// </summary>
      public void On_SkipFriendCardCooldownResult(string friendAccount, EServerErrorType result, long cardUsedTime)
      {
          LogManager.Log_Debug(string.Format("On_SkipFriendCardCooldownResult {0} {1}", friendAccount, cardUsedTime));
          PanelManagerCtrl.HideWait();
          if (result.Get() == 0)
          {
              if (PlayerInfomation.Instance.FriendDict.ContainsKey(friendAccount))
              {
                  PlayerInfomation.Instance.FriendDict[friendAccount].Cooldown = cardUsedTime;
                  MenuObject.Instance.On_FriendCooldownUpdate(friendAccount);
              }

          }
          else
          {
              SoundManager.Instance.uiSounds.Play("MW-SFX-UI-Failure", SoundManager.Instance.gameObject);
              if (result.Get() == EServerErrorType.eGS_LessMoney_Coin)
              {
                  MenuObject.Instance.On_NoEnoughCoin();
              }
              else if (result.Get() == EServerErrorType.eGS_LessMoney_Gold)
              {
                  MenuObject.Instance.On_NoEnoughGold();
              }
              else
              {
                  PanelManagerCtrl.ShowPopup(result.GetLocalizedString(), null);
              }
          }
      }


      /// <summary>
      /// mailInfo is not stored locally on success.
      /// </summary>
      public void On_SendMailResult(EServerErrorType result, SMailInfo mailInfo)
      {
          if (result.Get() == 0)
          {
              MenuObject.Instance.On_SendMailOK();
          }
          else
          {
              PanelManagerCtrl.ShowPopup(result.GetLocalizedString(), null);
          }
      }

      public void On_GetMailKarmaResult(long mailID, EServerErrorType result)
      {
      }

      public void On_GetMailCrystalResult(long mailID, EServerErrorType result)
      {
      }

      /// <summary>
      /// When VIPLevel is above 0, each non-zero Popularity, crystal and coin value of the new mail
      /// is multiplied by one plus the matching VIPnewVIPData rate and truncated to int. gold is
      /// not scaled. Example: coin 100 with Silverdrop 0.5 becomes 150; Popularity 7 with
      /// FriendPoint 0.2 becomes 8. VIPLevel must be a key of VIPnewVIPData.
      /// </summary>
      public void On_RecvNewMail(vectorMailInfos vectorMailInfo)
      {
          foreach (SMailInfo newmail in vectorMailInfo)
          {
              if (PlayerInfomation.Instance.VIPLevel > 0)
              {
                  float addct = DataManager.Instance.VIPnewVIPData[PlayerInfomation.Instance.VIPLevel].FriendPoint;
                  if (newmail.Popularity != 0)
                  {
                      // The mail object is changed in place, so the scaled values are what Mails
                      // and the menu see.
                      newmail.Popularity = (int)(newmail.Popularity * (1f + addct));
                  }

                  float addphystrength = DataManager.Instance.VIPnewVIPData[PlayerInfomation.Instance.VIPLevel].crystal;
                  if (newmail.crystal != 0)
                  {
                      newmail.crystal = (int)(newmail.crystal * (addphystrength + 1f));
                  }

                  float addsilver = DataManager.Instance.VIPnewVIPData[PlayerInfomation.Instance.VIPLevel].Silverdrop;
                  if (newmail.coin != 0)
                  {
                      newmail.coin = (int)(newmail.coin * (addsilver + 1f));
                  }

              }
          }

          // Mails.Add requires new ids. The menu gets one call per mail, then a single list
          // refresh.
          foreach (SMailInfo i in vectorMailInfo)
          {
              PlayerInfomation.Instance.Mails.Add(i.id, i);
              MenuObject.Instance.On_RecvNewMail(i.id);
          }
          MenuObject.Instance.On_MailUpdate();
      }

      /// <summary>
      /// Same VIP scaling as On_RecvNewMail. Here existing ids are removed before Add, so a re-sent
      /// mail replaces the stored one, and there is no per-mail callback. Mails absent from this
      /// list stay in the dictionary.
      /// </summary>
      public void On_GetPlayerMailResult(vectorMailInfos vectorMailInfo)
      {
          LogManager.Log_Error("vectorMailInfo:" + vectorMailInfo.Count);
          foreach (SMailInfo newmail in vectorMailInfo)
          {
              if (PlayerInfomation.Instance.VIPLevel > 0)
              {
                  float addFriendPoint = DataManager.Instance.VIPnewVIPData[PlayerInfomation.Instance.VIPLevel].FriendPoint;
                  if (newmail.Popularity != 0)
                  {
                      newmail.Popularity = (int)(newmail.Popularity * (1f + addFriendPoint));
                  }

                  float addsilver = DataManager.Instance.VIPnewVIPData[PlayerInfomation.Instance.VIPLevel].Silverdrop;
                  if (newmail.coin != 0)
                  {
                      newmail.coin = (int)(newmail.coin * (addsilver + 1f));
                  }

                  float addphystrength = DataManager.Instance.VIPnewVIPData[PlayerInfomation.Instance.VIPLevel].crystal;
                  if (newmail.crystal != 0)
                  {
                      newmail.crystal = (int)(newmail.crystal * (addphystrength + 1f));
                  }


              }
          }

          foreach (SMailInfo i in vectorMailInfo)
          {
              if (PlayerInfomation.Instance.Mails.ContainsKey(i.id))
              {
                  PlayerInfomation.Instance.Mails.Remove(i.id);
              }
              PlayerInfomation.Instance.Mails.Add(i.id, i);

          }

          MenuObject.Instance.On_MailUpdate();
      }

      /// <summary>
      /// Each id is cast from the unsigned vector element to long before removal. The menu is
      /// called once per deleted id.
      /// </summary>
      public void On_DeleteMailResult(EServerErrorType result, vectorUint64 mailIDVec)
      {
          if (result.Get() == 0)
          {
              foreach (var mailID in mailIDVec)
              {
                  PlayerInfomation.Instance.Mails.Remove((long)mailID);
                  MenuObject.Instance.On_DeleteMailOK((long)mailID);
              }
          }
          else
          {
              PanelManagerCtrl.ShowPopup(result.GetLocalizedString(), null);
          }
      }

      /// <summary>
      /// Only the menu is told; the stored mail keeps its items here.
      /// </summary>
      public void On_GetMailItemResult(EServerErrorType result, long mailID, int itemSlotID)
      {
          if (result.Get() == 0)
          {
              MenuObject.Instance.On_GetMailItem(mailID);
          }
          else
          {
              PanelManagerCtrl.ShowPopup(result.GetLocalizedString(), null);
          }
      }

      public void On_GetMailAllItemsResult(long mailID, EServerErrorType result)
      {
          if (result.Get() == 0)
          {
              MenuObject.Instance.On_GetMailItem(mailID);
          }
          else
          {
              PanelManagerCtrl.ShowPopup(result.GetLocalizedString(), null);
          }
      }

      /// <summary>
      /// After taking everything from a mail, the local copy is emptied: the item list is cleared
      /// and coin, crystal, gold and Popularity are set to 0. Then the menu refreshes that mail.
      /// mailID must be in Mails.
      /// </summary>
      public void On_GetMailAllResult(long mailID, EServerErrorType result)
      {
          PanelManagerCtrl.HideWait();
          if (result.Get() == 0)
          {
              SMailInfo mailinfo = PlayerInfomation.Instance.Mails[mailID];
              mailinfo.itemVec.Clear();
              mailinfo.coin = 0;
              mailinfo.crystal = 0;
              mailinfo.gold = 0;
              mailinfo.Popularity = 0;
              MenuObject.Instance.On_GetMailItem(mailID);
          }
          else
          {
              PanelManagerCtrl.ShowPopup(result.GetLocalizedString(), null);
          }
      }

      /// <summary>
      /// Opens the day-reward dialog and initialises it with the serial reward, the collected day
      /// count and the items. rewardAccumulate is not read.
      /// </summary>
      public void On_RequestDayRewardOK(SDayReward rewardSerial, SDayReward rewardAccumulate, int collectdays, vectorInt itemVec)
      {
          LogManager.Log_Debug(string.Format("On_RequestDayRewardOK {0}", rewardSerial.dayID));
            PanelManagerCtrl.ShowDialog("DayRewardNew_Dlg");
            PanelManagerCtrl.GetDialogComponent<Panel_DayRewardNew>("DayRewardNew_Dlg").Init(rewardSerial, collectdays, itemVec);
      }

      /// <summary>
      /// Results 0 and 1 both show the fixed acknowledgement text. The menu callback runs for every
      /// result.
      /// </summary>
      public void On_TakeAllDayRewarItemAck(EServerErrorType reason)
      {
          LogManager.Log_Debug(string.Format("On_TakeAllDayRewarItemAck {0}", reason.GetString()));
          if (reason.Get() == 0 || reason.Get() == 1)
          {
              PanelManagerCtrl.ShowPopup(StringLoc.Loc("tTakeAllDayRewarItemAck"), null);
          }
          else
          {
              PanelManagerCtrl.ShowPopup(reason.GetLocalizedString(), null);
          }
          MenuObject.Instance.On_TakeAllDayRewarItemAck();
      }

      /// <summary>
      /// Logging only; no popup for a failed day reward request.
      /// </summary>
      public void On_RequestDayRewardFailed(EServerErrorType reason)
      {
          LogManager.Log_Debug(string.Format("On_RequestDayRewardFailed {0}", reason.GetString()));
      }

      public void On_SelectDayRewardNTF(int DayRewardNum)
      {
      }


      /// <summary>
      /// The result map goes straight to the menu.
      /// </summary>
      public void On_dayRewardRandomItemOK(mapIntInt itemResultMap)
      {
          PanelManagerCtrl.HideWait();
            LogManager.Log_Debug("On_dayRewardRandomItemOK");
            MenuObject.Instance.On_DayRewardRandomItemOK(itemResultMap);
      }

      /// <summary>
      /// HideWait runs after the popup in both branches.
      /// </summary>
      public void On_GetLevelupRewardAck(EServerErrorType returnCode)
      {
          if (returnCode.Get() != 0)
          {
              PanelManagerCtrl.ShowPopup(returnCode.GetLocalizedString(), null);
          }
          else
          {
              PanelManagerCtrl.ShowPopup(StringLoc.Loc("tOnGetLevelupRewardAck"), null);
          }
          PanelManagerCtrl.HideWait();
      }

      /// <summary>
      /// Stores the reward info and records the current UTC time in Panel_Gift.GiftTime as the
      /// moment it arrived.
      /// </summary>
      public void On_UpdateDayOnlineRewardInfo(SDayOnlineRewardInfo info)
      {
          PlayerInfomation.Instance.OnlineRewardInfo = info;
          Panel_Gift.GiftTime = System.DateTime.UtcNow;
          MenuObject.Instance.On_UpdateDayOnlineReward();
      }

      /// <summary>
      /// On success every stored online reward whose ID matches is marked taken; the loop does not
      /// stop at the first match. The result text is shown on both paths.
      /// </summary>
      public void On_GetDayOnlineRewardResult(EServerErrorType result, int ID)
      {
          LogManager.Log_Debug("On_GetDayOnlineRewardResult " + result.GetString() + " " + ID);
          PanelManagerCtrl.HideWait();
          if (result.Get() == 0)
          {
              foreach (var i in PlayerInfomation.Instance.OnlineRewardInfo.rewardinfo)
              {
                  SOnlineOneRewardInfo info = i.Value;
                  if (info.ID == ID)
                  {
                      info.getflag = true;
                  }
              }

              MenuObject.Instance.On_GetDayOnlineReward(ID);
              PanelManagerCtrl.ShowPopup(result.GetLocalizedString(), null);
          }
          else
          {
              PanelManagerCtrl.ShowPopup(result.GetLocalizedString(), null);
          }
      }

      /// <summary>
      /// A new event point total immediately sends an event rank request.
      /// </summary>
      public void On_UpdateEventPoint(int eventPoint)
      {
          PlayerInfomation.Instance.EventPoint = eventPoint;
          CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.RequestEventRank());
      }

      /// <summary>
      /// Stored without a menu refresh.
      /// </summary>
      public void On_UpdateEventMapID(int eventMapID)
      {
          PlayerInfomation.Instance.EventMapID = eventMapID;
      }

      public void On_RequestEventRankResult(int rank)
      {
          MenuObject.Instance.On_GetEventRank(rank);
      }

      /// <summary>
      /// Each row is wrapped in PlayerInfo in server order. The time and count arguments are not
      /// read.
      /// </summary>
      public void On_RequestEventLeaderboardOK(ELeaderboardType leaderboardType, vectorPvPLeaderBoardInfos leadboard, long leadboardTime, int leadboardNum)
      {
          List<PlayerInfo> list = new List<PlayerInfo>();
          foreach (SPvPLeaderBoardInfo boardInfo in leadboard)
          {
              list.Add(new PlayerInfo(boardInfo));
          }
          MenuObject.Instance.On_GetEventLeaderboardList(leaderboardType, list);
      }

      public void On_RequestEventLeaderboardFailed(ELeaderboardType leaderboardType, EServerErrorType result)
      {
          PanelManagerCtrl.HideWait();
          PanelManagerCtrl.ShowPopup(result.GetLocalizedString(), null);
      }

      /// <summary>
      /// Event data is kept in static fields of Panel_Activity, not in PlayerInfomation, and is
      /// also handed to the menu.
      /// </summary>
      public void On_UpdateCurrentEvent(SEventData eventData, vectorEventPointReward eventRewardData, bool isValid)
      {
          Panel_Activity.isValid = isValid;
          Panel_Activity.eventData = eventData;
          Panel_Activity.eventRewardData = eventRewardData;
          MenuObject.Instance.On_GetEventData(eventData, eventRewardData, isValid);
      }

      /// <summary>
      /// Success only hides the wait indicator.
      /// </summary>
      public void On_CreateBossRevengeResult(EServerErrorType result)
      {
          PanelManagerCtrl.HideWait();
          if (result.Get() != 0) {
              PanelManagerCtrl.ShowPopup(result.GetLocalizedString(), null);
          }
      }

      public void On_SendmapCompletedAchievement(mapCompletedAchievement completedAchievement)
      {
          AchievementManager.OnInitCompleted(completedAchievement);
      }

      /// <summary>
      /// Besides recording the completion, the local counter goes up by one and the id is kept as
      /// the latest. A repeated message for the same id counts twice.
      /// </summary>
      public void On_SendCompleteAchievement(int AchievementID)
      {
          LogManager.Log_Debug("On_SendCompleteAchievement " + AchievementID);
          AchievementManager.OnComplete(AchievementID);
          PlayerInfomation.Instance.AchievementNum++;
          PlayerInfomation.Instance.LastAchievementID = AchievementID;
          MenuObject.Instance.On_UpdateAchievement();
          
      }

      public void On_SendmapCriteriaProgress(mapCriteriaProgress mapCriteriaProgress)
      {
          AchievementManager.OnInitCriteriaProgress(mapCriteriaProgress);
      }

      public void On_UpdateCriteriaProgress(CriteriaProgress criteriaProgress)
      {
          AchievementManager.OnProgress(criteriaProgress);
      }

      /// <summary>
      /// A guild id of 0 means no guild: Clan is cleared and the applicant view refreshed. Any
      /// positive id sends a guild data request instead of building Clan here.
      /// </summary>
      public void On_PostGuildId(ulong GuildId)
      {
          LogManager.Log_Debug("On_PostGuildId "+GuildId);
          if(GuildId > 0ul)
          {
              CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.GuildDataRequest());
          }
          else
          {
              PlayerInfomation.Instance.Clan = null;
              MenuObject.Instance.On_ClanApplicant();
          }
      }

      /// <summary>
      /// Copies the vector into a List of GuildInfo for the menu.
      /// </summary>
      public void On_GuildRefreshResults(vectorGuildInfos GuildInfos)
      {
          LogManager.Log_Debug("On_GuildRefreshResults "+GuildInfos.Count);
          List<GuildInfo> list = new List<GuildInfo>();
          foreach (GuildInfo item in GuildInfos)
          {
              list.Add(item);
          }

          MenuObject.Instance.On_SearchClanList(list);
      }

      /// <summary>
      /// A null result becomes an empty list, so the menu always receives a list.
      /// </summary>
      public void On_GuildSearchSucceed(GuildInfo GuildInfo)
      {   
          LogManager.Log_Debug("On_GuildSearchResults ");
          List<GuildInfo> list = new List<GuildInfo>();
          if (GuildInfo != null)
          {
              list.Add(GuildInfo);
          }
          MenuObject.Instance.On_SearchClanList(list);
      }

      public void On_GuildSearchFailed(EServerErrorType errorIndex)
      {
          PanelManagerCtrl.HideWait();
          PanelManagerCtrl.ShowPopup(errorIndex.GetLocalizedString(), null);
      }

      /// <summary>
      /// Builds Clan from the guild property and member list and refreshes the menu. It then
      /// requests the applicant list; Clan is already assigned by the time that request goes out.
      /// </summary>
      public void On_GuildDataResults(GuildProperty SelfGuildInfo, vectorGuildMemberInfos MemberDataInfos)
      {
        LogManager.Log_Error("On_GuildDataResultsSelfGuildInfo.GuildId" + SelfGuildInfo.GuildId + "MemberDataInfos.Count" + MemberDataInfos.Count);
        PanelManagerCtrl.HideWait();
        PlayerInfomation.Instance.Clan = new MyClanInfo(SelfGuildInfo, MemberDataInfos);
        MenuObject.Instance.On_ClanUpdate(SelfGuildInfo,MemberDataInfos);
        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.GuildApplicantListRequest());
      }

      /// <summary>
      /// Applicants are stored only when Clan exists; otherwise the list is dropped.
      /// </summary>
      public void On_GuildApplicantListResults(vectorGuildApplicantInfos ApplicantList)
      {
          if (PlayerInfomation.Instance.Clan != null)
          {
              PlayerInfomation.Instance.Clan.SetApplicant(ApplicantList);
              MenuObject.Instance.On_ClanApplicant();
          }
      }

      /// <summary>
      /// A newly created guild starts Clan from the property and the creator's own member record.
      /// </summary>
      public void On_GuildCreateSucceed(GuildProperty SelfGuildInfo, GuildMemberInfo MemberData)
      {
        PlayerInfomation.Instance.Clan = new MyClanInfo(SelfGuildInfo, MemberData);   
        MenuObject.Instance.On_ClanCreate();
      }

      public void On_GuildCreateFailed(EServerErrorType errorIndex)
      {
          LogManager.Log_Debug("On_GuildCreateFailed " + errorIndex.GetString());
          PanelManagerCtrl.HideWait();
          PanelManagerCtrl.ShowPopup(errorIndex.GetLocalizedString(), null);
      }

      public void On_GuildJoinSucceed()
      {
          LogManager.Log_Debug("On_GuildJoinSucceed ");
          PanelManagerCtrl.HideWait();
          // The wait indicator is hidden; Clan is not built until the request is approved.
          PanelManagerCtrl.ShowPopup(StringLoc.Loc("eGuildApplicationSuccess"),null);//请求发送成功！
      }

      public void On_GuildJoinFailed(EServerErrorType errorIndex)
      {
          LogManager.Log_Debug("On_GuildJoinFailed " + errorIndex.GetString());
          PanelManagerCtrl.HideWait();
          PanelManagerCtrl.ShowPopup(errorIndex.GetLocalizedString(), null);
      }

      /// <summary>
      /// Approving an applicant removes them from Clan.ApplicantList and refreshes. With no Clan,
      /// only the wait indicator changes.
      /// </summary>
      public void On_GuildJoinPassSucceed(long ObjectId)
      {
          PanelManagerCtrl.HideWait();
          LogManager.Log_Debug("On_GuildJoinPassSucceed " + ObjectId.ToString());
          if (PlayerInfomation.Instance.Clan != null)
          {
              PlayerInfomation.Instance.Clan.ApplicantList.Remove(ObjectId);
              PanelManagerCtrl.HideWait();
              PanelManagerCtrl.ShowPopup(StringLoc.Loc("eSuccess"), null);//成功
              MenuObject.Instance.On_ClanApplicant();
          }
      }

      public void On_GuildJoinPassFailed(EServerErrorType errorIndex)
      {
          LogManager.Log_Debug("On_GuildJoinPassFailed " + errorIndex.GetString());
          PanelManagerCtrl.HideWait();
          PanelManagerCtrl.ShowPopup(errorIndex.GetLocalizedString(), null);
      }

      /// <summary>
      /// Same handling for a rejection: the applicant is removed and the list refreshes.
      /// </summary>
      public void On_GuildJoinRejectSucceed(long ObjectId)
      {
          LogManager.Log_Debug("On_GuildJoinRejectSucceed " + ObjectId.ToString());
          PanelManagerCtrl.HideWait();
          if (PlayerInfomation.Instance.Clan != null)
          {
              PlayerInfomation.Instance.Clan.ApplicantList.Remove(ObjectId);
              PanelManagerCtrl.HideWait();
              PanelManagerCtrl.ShowPopup(StringLoc.Loc("eSuccess"), null);
              MenuObject.Instance.On_ClanApplicant();
          }
      }

      public void On_GuildJoinRejectFailed(EServerErrorType errorIndex)
      {
          LogManager.Log_Debug("On_GuildJoinRejectFailed " + errorIndex.GetString());
          PanelManagerCtrl.HideWait();
          PanelManagerCtrl.ShowPopup(errorIndex.GetLocalizedString(), null);
      }

      /// <summary>
      /// Only a known member's job is updated; the menu gets that member's record.
      /// </summary>
      public void On_GuildSetJobSucceed(long MemberId, EGuildJobType JobId)
      {
          LogManager.Log_Debug("On_GuildSetJobSucceed " + MemberId);
          if (PlayerInfomation.Instance.Clan != null )
          {
              if (PlayerInfomation.Instance.Clan.MemberList.ContainsKey(MemberId))
              {
                  PlayerInfomation.Instance.Clan.MemberList[MemberId].MemberJob = JobId;
                  MenuObject.Instance.On_ClanUpdateMember(PlayerInfomation.Instance.Clan.MemberList[MemberId]);
              }
          }
      }

      public void On_GuildSetJobFailed(EServerErrorType errorIndex)
      {
        LogManager.Log_Debug("On_GuildSetJobFailed " + errorIndex.GetString());
        PanelManagerCtrl.HideWait();
        PanelManagerCtrl.ShowPopup(errorIndex.GetLocalizedString(), null);
      }

      /// <summary>
      /// The member record is read before removal, so the menu receives the member that was
      /// removed.
      /// </summary>
      public void On_GuildFireSucceed(long MemberId)
      {
          LogManager.Log_Debug("On_GuildFireSucceed " + MemberId);
          if (PlayerInfomation.Instance.Clan != null)
          {
              if (PlayerInfomation.Instance.Clan.MemberList.ContainsKey(MemberId))
              {
                  GuildMemberInfo a = PlayerInfomation.Instance.Clan.MemberList[MemberId];
                  PlayerInfomation.Instance.Clan.MemberList.Remove(MemberId);
                  MenuObject.Instance.On_ClanRemoveMember(a);
              }
          }
      }

      public void On_GuildFireFailed(EServerErrorType errorIndex)
      {
          LogManager.Log_Debug("On_GuildFireFailed " + errorIndex.GetString());
          PanelManagerCtrl.HideWait();
          PanelManagerCtrl.ShowPopup(errorIndex.GetLocalizedString(), null);
      }

      /// <summary>
      /// Leaving clears Clan, then runs both the quit and the applicant refreshes.
      /// </summary>
      public void On_GuildExitSucceed()
      {
        LogManager.Log_Debug("On_ClanExitSucceed ");
        PanelManagerCtrl.HideWait();
        PlayerInfomation.Instance.Clan = null;
        MenuObject.Instance.On_ClanQuit();
        MenuObject.Instance.On_ClanApplicant();
      }

      public void On_GuildExitFailed(EServerErrorType errorIndex)
      {
          LogManager.Log_Debug("On_GuildExitFailed " + errorIndex.GetString());
          PanelManagerCtrl.HideWait();
          PanelManagerCtrl.ShowPopup(errorIndex.GetLocalizedString(), null);
      }

      /// <summary>
      /// The three member updates here read Clan.MemberList without checking Clan for null, so Clan
      /// must be set. Unknown member ids are ignored.
      /// </summary>
      public void On_GuildMemberUpdate_Lv(long MemberId, uint MemberLv)
      {
          LogManager.Log_Debug("On_GuildMemberUpdate_Lv" + MemberId + "MemberLv" + MemberLv);
          if (PlayerInfomation.Instance.Clan.MemberList.ContainsKey(MemberId))
          {
              PlayerInfomation.Instance.Clan.MemberList[MemberId].MemberLevel = MemberLv;
              MenuObject.Instance.On_ClanMemberInfoUpdate(MemberId);
          }
      }

      public void On_GuildMemberUpdate_Dedicate(long MemberId, uint MemberDedicate)
      {
          LogManager.Log_Debug("On_GuildMemberUpdate_Dedicate" + MemberId + "MemberDedicate" + MemberDedicate);
          if (PlayerInfomation.Instance.Clan.MemberList.ContainsKey(MemberId))
          {
              PlayerInfomation.Instance.Clan.MemberList[MemberId].MemberDedicate = MemberDedicate;
              MenuObject.Instance.On_ClanMemberInfoUpdate(MemberId);
          }
      }
      
      public void On_GuildMemberUpdate_Job(long MemberId, EGuildJobType MemberJob)
      {
          LogManager.Log_Debug("On_GuildMemberUpdate_Job" + MemberId + "MemberJob" + MemberJob);
          if (PlayerInfomation.Instance.Clan.MemberList.ContainsKey(MemberId))
          {
              PlayerInfomation.Instance.Clan.MemberList[MemberId].MemberJob = MemberJob;
              MenuObject.Instance.On_ClanMemberInfoUpdate(MemberId);
          }
      }

      /// <summary>
      /// The indexer inserts or replaces, so a repeated join message overwrites the member.
      /// </summary>
      public void On_GuildNewMemberCame(GuildMemberInfo MemberData)
      {
          LogManager.Log_Debug("On_GuildNewMemberCame" + MemberData.MemberName);
          if (PlayerInfomation.Instance.Clan != null)
          {
              PlayerInfomation.Instance.Clan.MemberList[MemberData.MemberId] = MemberData;
              MenuObject.Instance.On_ClanNewMember(MemberData);
          }
      }

      /// <summary>
      /// A departing member is removed only if known; the menu gets the removed record.
      /// </summary>
      public void On_GuildMemberLeave(long MemberId)
      {
          if (PlayerInfomation.Instance.Clan != null)
          {
              if (PlayerInfomation.Instance.Clan.MemberList.ContainsKey(MemberId))
              {
                  GuildMemberInfo a = PlayerInfomation.Instance.Clan.MemberList[MemberId];
                  PlayerInfomation.Instance.Clan.MemberList.Remove(MemberId);
                  MenuObject.Instance.On_ClanRemoveMember(a);
              }
          }
      }

      /// <summary>
      /// If the fired id is this player's CharacterID from login, a notice is shown and Clan is
      /// cleared. Otherwise the member is removed from the list, like a voluntary leave.
      /// </summary>
      public void On_GuildMemberFire(long MemberId)
      {
          if (PlayerInfomation.Instance.CharacterID == MemberId)
          {
              Notification.Push(NotifyType.Other, new object[] { StringLoc.Loc("tGuildBeFire") });
              PlayerInfomation.Instance.Clan = null;
          
              MenuObject.Instance.On_ClanQuit();
          }
          else if (PlayerInfomation.Instance.Clan != null)
          {
              if (PlayerInfomation.Instance.Clan.MemberList.ContainsKey(MemberId))
              {
                  GuildMemberInfo a = PlayerInfomation.Instance.Clan.MemberList[MemberId];
                  PlayerInfomation.Instance.Clan.MemberList.Remove(MemberId);
                  MenuObject.Instance.On_ClanRemoveMember(a);
              }
          }
      }

      /// <summary>
      /// Applicants are keyed by PlayerId and stored as PlayerInfo; a repeat overwrites the earlier
      /// entry.
      /// </summary>
      public void On_GuildNewApplicantCame(GuildApplicantInfo ApplicantData)
      {
          if (PlayerInfomation.Instance.Clan != null)
          {
              PlayerInfomation.Instance.Clan.ApplicantList[ApplicantData.PlayerId] = new PlayerInfo(ApplicantData);
              MenuObject.Instance.On_ClanApplicant();
          }
      }

      /// <summary>
      /// Only the guild id is logged; Clan is not built here, unlike On_GuildJoinPassed.
      /// </summary>
      public void On_GuildJoinRequestPass(int GuildId, GuildProperty GuildData,vectorGuildMemberInfos ClanMember)
      {
          LogManager.Log_Debug("On_GuildJoinRequestPass"+GuildId);
          MenuObject.Instance.On_ClanRequestPass();
      }


      public void On_GuildApplicantInvalid(long ApplicantId)
      {
          LogManager.Log_Debug("On_GuildApplicantInvalid"+ApplicantId);
          if (PlayerInfomation.Instance.Clan != null)
          {
            PlayerInfomation.Instance.Clan.ApplicantList.Remove(ApplicantId);
            MenuObject.Instance.On_ClanApplicant();
          }
      }

      /// <summary>
      /// If Clan already exists it is rebuilt without a notice and the guild view refreshes. If
      /// not, the player sees the join notice with the guild name, then the request-passed path
      /// runs. Both branches build the same MyClanInfo.
      /// </summary>
      public void On_GuildJoinPassed (GuildProperty SelfGuildInfo , vectorGuildMemberInfos MemberData)
      {
          LogManager.Log_Debug("On_GuildJoinPassed");
          if(PlayerInfomation.Instance.Clan!=null)
          {
              PlayerInfomation.Instance.Clan = new MyClanInfo(SelfGuildInfo, MemberData);
              MenuObject.Instance.On_ClanUpdate(SelfGuildInfo, MemberData);
          }
          else
          {
              string a = string.Format(StringLoc.Loc("tGuildJoinPass"), SelfGuildInfo.GuildName);
              Notification.Push(NotifyType.Other, new object[] { a });
              PlayerInfomation.Instance.Clan = new MyClanInfo(SelfGuildInfo, MemberData);
              MenuObject.Instance.On_ClanRequestPass();
          }
      }
      public void On_GuildSetJoinMinLevelSucceed()
      {
      }
      public void On_GuildSetJoinMinLevelFailed(EServerErrorType errorIndex)
      {
          PanelManagerCtrl.ShowPopup(errorIndex.GetLocalizedString(), null);
      }

      public void On_GuildSetDescriptionSucceed()
      {
        PanelManagerCtrl.HideWait();
      }
      public void On_GuildSetDescriptionFailed(EServerErrorType errorIndex)
      {
          PanelManagerCtrl.ShowPopup(errorIndex.GetLocalizedString(), null);
      }
      /// <summary>
      /// Empty: the minimum join level is not stored.
      /// </summary>
      public void On_GuildJoinMinLevel_Update(uint Level)
      {

      }

      /// <summary>
      /// The description goes to the menu without being stored in Clan.
      /// </summary>
      public void On_GuildDescription_Update(string Desc)
      {
        MenuObject.Instance.On_ClanDesUpdate(Desc);
      }

      public void On_GuildDynamicResults(vectorGuildDynamicInfos Dynamic)
      {
          LogManager.Log_Debug("On_GuildDynamicResults "+Dynamic.Count);
          MenuObject.Instance.On_RequestClanHistory(Dynamic);
      }

      /// <summary>
      /// Adds the returned dedication to MyDedicate when Clan is set. The money and gold donation
      /// handlers below do the same.
      /// </summary>
      public void On_GuildDonationItemSucceed(int GetDedicate)
      {
        LogManager.Log_Error("On_GuildDonationItemSucceed "+GetDedicate);
        if (PlayerInfomation.Instance.Clan != null )
        {
            PlayerInfomation.Instance.Clan.MyDedicate += GetDedicate;
            MenuObject.Instance.On_ClanDonateLevelUp();
        }
      }

      public void On_GuildDonationItemFailed(EServerErrorType errorIndex, int BagId, int SlotPostion)
      {
        PanelManagerCtrl.ShowPopup(errorIndex.GetLocalizedString(), null);
      }

      public void On_GuildDonationMoneySucceed(int Money, int GetDedicate)
      {
        LogManager.Log_Error("On_GuildDonationMoneySucceed "+GetDedicate);
        if (PlayerInfomation.Instance.Clan != null )
        {
            PlayerInfomation.Instance.Clan.MyDedicate += GetDedicate;
            MenuObject.Instance.On_ClanDonateLevelUp();
        } 
      }

      public void On_GuildDonationMoneyFailed(EServerErrorType errorIndex)
      {
          PanelManagerCtrl.ShowPopup(errorIndex.GetLocalizedString(), null);
      }

      public void On_GuildDonationGoldSucceed(int Gold, int GetDedicate)
      {
        LogManager.Log_Error("On_GuildDonationGoldSucceed "+GetDedicate);
        if (PlayerInfomation.Instance.Clan != null)
        {
            PlayerInfomation.Instance.Clan.MyDedicate += GetDedicate;
            MenuObject.Instance.On_ClanDonateLevelUp();
        }
      }

      public void On_GuildDonationGoldFailed(EServerErrorType errorIndex)
      {
          PanelManagerCtrl.ShowPopup(errorIndex.GetLocalizedString(), null);
      }

      public void On_GuildTerminateSucceed()
      {
          PanelManagerCtrl.HideWait();
      }

      public void On_GuildTerminateFailed(EServerErrorType errorIndex)
      {
          PanelManagerCtrl.HideWait();
          PanelManagerCtrl.ShowPopup(errorIndex.GetLocalizedString(), null);
      }

      /// <summary>
      /// A dissolved guild clears Clan and runs the quit path, with no popup.
      /// </summary>
      public void On_GuildTerminateNotify()
      {
          LogManager.Log_Debug("On_GuildTerminateNotify");
            PlayerInfomation.Instance.Clan = null;
            MenuObject.Instance.On_ClanQuit();
      }

      public void On_GuildLeaveUpSucceed()
      {
        PanelManagerCtrl.HideWait();
        PanelManagerCtrl.ShowPopup(StringLoc.Loc("eSuccess"), null);
      }

      public void On_GuildLeaveUpFailed(EServerErrorType errorIndex)
      {
          PanelManagerCtrl.HideWait();
          PanelManagerCtrl.ShowPopup(errorIndex.GetLocalizedString(), null);
      }

      /// <summary>
      /// The level is replaced and the cost is subtracted from Liveness in unsigned arithmetic.
      /// Example: Liveness 100 minus cost 30 gives 70. A cost above Liveness wraps around in the
      /// default unchecked context.
      /// </summary>
      public void On_GuildLeaveUpNotify(int GuildLevel, int CostLiveness)
      {
        if (PlayerInfomation.Instance.Clan != null)
        {
            PlayerInfomation.Instance.Clan.Level = GuildLevel;
            PlayerInfomation.Instance.Clan.Liveness -= (uint)CostLiveness;
            MenuObject.Instance.On_ClanLevelUp();
        }
      }

      /// <summary>
      /// Liveness is updated whenever Clan exists, and the member's dedication only if that member
      /// is known. The donation view refreshes in both cases.
      /// </summary>
      public void On_GuildMemberBehaviorNotify(long MemberId, uint MemberDedicate, uint GuildLiveness)
      {
          if (PlayerInfomation.Instance.Clan != null )
          {
              PlayerInfomation.Instance.Clan.Liveness = GuildLiveness;
              if (PlayerInfomation.Instance.Clan.MemberList.ContainsKey(MemberId))
              {
                  PlayerInfomation.Instance.Clan.MemberList[MemberId].MemberDedicate = MemberDedicate;
                  MenuObject.Instance.On_ClanMemberInfoUpdate(MemberId);
              }
              MenuObject.Instance.On_ClanDonateLevelUp();
          }
      }

      public void On_GuildLeaderTransfeSucceed()
      {
        PanelManagerCtrl.HideWait();
      }

      public void On_GuildLeaderTransfeFailed(EServerErrorType errorIndex)
      {
          PanelManagerCtrl.HideWait();
          PanelManagerCtrl.ShowPopup(errorIndex.GetLocalizedString(), null);
      }

      /// <summary>
      /// Applies a leadership transfer. The former leader's job is set to 0 and the new leader's to
      /// 3, and MyJob follows if either id is this player. Both ids must be in MemberList. If both
      /// ids are this player, the second check wins and MyJob ends at 3.
      /// </summary>
      public void On_GuildLeaderTransfeNotify(long BeforeLeaderId, long NowLeaderId)
      {
          if(PlayerInfomation.Instance.Clan != null)
          {
            PlayerInfomation.Instance.Clan.MemberList[BeforeLeaderId].MemberJob.Set(0);
            PlayerInfomation.Instance.Clan.MemberList[NowLeaderId].MemberJob.Set(3);
            if(BeforeLeaderId == PlayerInfomation.Instance.CharacterID)
            {
                PlayerInfomation.Instance.Clan.MyJob = 0;
            }
            if (NowLeaderId == PlayerInfomation.Instance.CharacterID)
            {
                PlayerInfomation.Instance.Clan.MyJob = 3;
            }
            MenuObject.Instance.On_ClanUpdateMemberJob();
          }
      }

      /// <summary>
      /// Walks the progress rows in order, storing each by MapId. Each row also overwrites
      /// CurrentMapID, so the last row's map becomes current.
      /// </summary>
      public void On_GuildGetPveProgressSucceed(vectorGuildPveProgress DataArray)
      {
          LogManager.Log_Debug("On_GuildGetPveProgressSucceed "+DataArray.Count);
          if(PlayerInfomation.Instance.Clan != null)
          {
              foreach (GuildPveProgress item in DataArray)//这周目的progress表记录
              {
                  PlayerInfomation.Instance.Clan.CurrentMapID = item.MapId;
                  PlayerInfomation.Instance.Clan.PVEProgress[item.MapId] = item;//循环到最后面的数据
              }

              // CurrentMapID is 0 here after an empty list with no earlier value, or when the last
              // row had map 0. In either case it falls back to 650.
              if (PlayerInfomation.Instance.Clan.CurrentMapID == 0)
              {
                  PlayerInfomation.Instance.Clan.CurrentMapID = 650;
              }
              MenuObject.Instance.On_ClanQuestUpdate();
          }
      }

      public void On_GuildGetPveProgressFailed(EServerErrorType errorIndex)
      {
          PanelManagerCtrl.ShowPopup(errorIndex.GetLocalizedString(), null);
      }

      /// <summary>
      /// Guild PvE starts combat with mode 0; GameType is not changed here.
      /// </summary>
      public void On_GuildStartPveSucceed(int MapId)
      {
          LogManager.Log_Debug("On_GuildStartPveSucceed "+MapId);
          MenuObject.Instance.On_OnCombatStart(MapId, 0, null);
      }

      public void On_GuildStartPveFailed(EServerErrorType errorIndex)
      {
          PanelManagerCtrl.HideWait();
          PanelManagerCtrl.ShowPopup(errorIndex.GetLocalizedString(), null);
      }

      public void On_GuildWinPve(vectorGuildPveWinRewards Rewards)
      {
      }

      /// <summary>
      /// The map must already be in PVEProgress; its progress is reset to 0.
      /// </summary>
      public void On_GuildResetPveSucceed(int MapId)
      {
          PanelManagerCtrl.HideWait();
          if(PlayerInfomation.Instance.Clan != null)
          {
              PlayerInfomation.Instance.Clan.PVEProgress[MapId].Progress = 0;
              MenuObject.Instance.On_ClanQuestUpdate();
          }
      }

      public void On_GuildResetPveFailed(EServerErrorType errorIndex)
      {
          PanelManagerCtrl.HideWait();
          PanelManagerCtrl.ShowPopup(errorIndex.GetLocalizedString(), null);
      }

      /// <summary>
      /// Only CurrentMapID changes; MemberId is not read.
      /// </summary>
      public void On_GuildPveCompleteNotify(long MemberId, int MapId)
      {
          if(PlayerInfomation.Instance.Clan != null)
          {
              PlayerInfomation.Instance.Clan.CurrentMapID = MapId;
          }
      }

      public void On_GuildPveResetNotify(long MemberId, int MapId)
      {
      }

      /// <summary>
      /// The auction list goes straight to the menu and is not stored.
      /// </summary>
      public void On_GuildGetAuctionItemListSucceed(vectorGuildAuctionItems ItemArray)
      {
          LogManager.Log_Debug("On_GuildGetAuctionItemListSucceed "+ItemArray.Count);
          MenuObject.Instance.On_RequestClanMarket(ItemArray);
      }

      public void On_GuildGetAuctionItemListFailed(EServerErrorType errorIndex)
      {
          LogManager.Log_Debug("On_GuildGetAuctionItemListFailed " + errorIndex.GetString());
          PanelManagerCtrl.ShowPopup(errorIndex.GetLocalizedString(), null);
      }
      public void On_GuildAuctionPriceSucceed(long ItemId, int Price)
      {
          PanelManagerCtrl.HideWait();
      }

      public void On_GuildAuctionPriceFailed(long ItemId, EServerErrorType errorIndex)
      {
          PanelManagerCtrl.HideWait();
          PanelManagerCtrl.ShowPopup(errorIndex.GetLocalizedString(), null);
      }

      /// <summary>
      /// Liveness is replaced, not added to, and Clan must be set. Non-negative values keep their
      /// value in the cast to uint.
      /// </summary>
      public void On_GuildLivenessUpdateNotify(int NewLiveness)
      {
          LogManager.Log_Error("On_GuildLivenessUpdateNotify"+NewLiveness);
          PlayerInfomation.Instance.Clan.Liveness = (uint)NewLiveness;
          MenuObject.Instance.On_ClanLevelUp();
      }

      /// <summary>
      /// The new price goes to the menu; no local copy is changed.
      /// </summary>
      public void On_GuildAuctionItemNewPriceNotify(long ItemId, int NewPrice)
      {
          LogManager.Log_Error("On_GuildAuctionItemNewPriceNotify" + NewPrice);
          MenuObject.Instance.On_GuildAuctionItemNewPrice(ItemId, NewPrice);
      }

      public void On_GuildRemoveApplicantInfo(long ObjectId)
      {
          LogManager.Log_Debug("On_GuildRemoveApplicantInfo"+ObjectId);
          if(PlayerInfomation.Instance.Clan != null)
          {
              PlayerInfomation.Instance.Clan.ApplicantList.Remove(ObjectId);
              MenuObject.Instance.On_ClanApplicant();
          }
      }

      /// <summary>
      /// Rankings go straight to the menu together with the map id.
      /// </summary>
      public void On_GuildPveRankings_succeed(int PveMapId, vectorGuildPveRankings Rankings)
      {
          LogManager.Log_Debug("On_GuildPveRankings_succeed"+Rankings.Count);
          PanelManagerCtrl.HideWait();
          MenuObject.Instance.On_ClanPveLeaderBoardRequestOk(PveMapId, Rankings);
      }

      public void On_GuildPveRankings_failed(EServerErrorType errorIndex)
      {
          PanelManagerCtrl.HideWait();
          PanelManagerCtrl.ShowPopup(errorIndex.GetLocalizedString(), null);
      }

      /// <summary>
      /// The menu gets every result, success or failure, and decides what to show.
      /// </summary>
      public void On_LevelupEquipResult(EServerErrorType result, byte srcbagID, uint srcslot, int equipslot)
      {
          PanelManagerCtrl.HideWait();
          LogManager.Log_Debug(string.Format("On_LevelupEquipResult{0}", result.GetString()));
          MenuObject.Instance.On_LevelupEquipResult(result, srcbagID, (int)srcslot, equipslot);
      }

      /// <summary>
      /// On success the equipment at EquipmentBagData[equipSlot] is attached to the card at
      /// destSlot in the deck or the card bag.
      /// </summary>
      public void On_PutOnEquipResult(EServerErrorType result, byte destBagID, uint destSlot, EEquipmentPart destEquipPart, int equipSlot)
      {
          PanelManagerCtrl.HideWait();
          if (result.Get() == 0)
          {
              if (destBagID == (int)EBagType.EBT_EQUIP) //卡组
              {
                  CardInfo cardInfo = PlayerInfomation.Instance.DeckData[(int)destSlot];
                  EquipmentInfo equipInfo = PlayerInfomation.Instance.EquipmentBagData[equipSlot];
                  cardInfo.SetEquipment(destEquipPart.Get(), equipInfo);

              }
              else if (destBagID == (int)EBagType.EBT_CARD)//卡包里
              {
                  PlayerInfomation.Instance.BagData[(int)destSlot].SetEquipment(destEquipPart.Get(), PlayerInfomation.Instance.EquipmentBagData[equipSlot]);
              }
              else
              {
                  LogManager.Log_Error("equip bag error: " + destBagID);
              }
              // The menu runs while the equipment is still listed in EquipmentBagData; it is
              // removed right after. Other bag ids are logged, yet the menu call and the removal
              // still happen.
              MenuObject.Instance.On_EquipmentEquipOK(destBagID, (int)destSlot, equipSlot, destEquipPart.Get());
              PlayerInfomation.Instance.EquipmentBagData.Remove(equipSlot);
          }
          else
          {
              PanelManagerCtrl.ShowPopup(result.GetLocalizedString(), null);
          }
      }

      /// <summary>
      /// The raw return code is wrapped in EServerErrorType to reuse its text and Get(); 0 is
      /// success.
      /// </summary>
      public void On_splitComposeAck(byte bagID, uint slot, int returncode)
      {
          PanelManagerCtrl.HideWait();
          EServerErrorType result = new EServerErrorType(returncode);
          LogManager.Log_Debug(string.Format("On_splitComposeAck{0}", result.GetString()));
          if (result.Get() == 0)
          {
              MenuObject.Instance.On_splitComposeAck(bagID, slot);
          }
          else
          {
              PanelManagerCtrl.ShowPopup(result.GetLocalizedString(), null);
              MenuObject.Instance.On_splitComposeAckFail();
          }
      }

      /// <summary>
      /// On success the friend code becomes Friendreferrer locally before the menu and success
      /// sound.
      /// </summary>
      public void On_InviteFriendCodeResult(EServerErrorType result, string friendcode)
      {
          LogManager.Log_Debug("On_InviteFriendCodeResult " + result.GetString());
          PanelManagerCtrl.HideWait();
          if (result.Get() == 0)
          {
              PlayerInfomation.Instance.Friendreferrer = friendcode;    
              MenuObject.Instance.On_InviteOK();
              SoundManager.Instance.uiSounds.Play("UI_Success", SoundManager.Instance.gameObject);
          }
          else
          {
              PanelManagerCtrl.ShowPopup(result.GetLocalizedString(), null);
          }
      }

      /// <summary>
      /// Both unsigned counts are cast to int and stored, then the invite view refreshes.
      /// </summary>
      public void On_UpdateAccountFriendCodeInfo(uint usedfriendcodecount, uint coderewardlvl)
      {
          LogManager.Log_Debug("On_UpdateAccountFriendCodeInfo " + usedfriendcodecount + " " + coderewardlvl);
          PlayerInfomation.Instance.Usedfriendcodecount = (int)usedfriendcodecount;
          PlayerInfomation.Instance.Coderewardlvl = (int)coderewardlvl;
          MenuObject.Instance.On_InviteCountUpdate();
      }

      /// <summary>
      /// On success the new shop list, state, refresh price, unlock value and refresh time go to
      /// the same menu callback the plain VIP shop request uses.
      /// </summary>
      public void On_RefreshVIPShopResult(EServerErrorType reason, vectorInt shoplist, ulong state, int refreshGold, int unlock, ulong freshTime)
      {
          LogManager.Log_Error("On_RefreshVIPShopResult:" + shoplist.Count);
          PanelManagerCtrl.HideWait();
          if (reason.Get() == 0)
          {
              PanelManagerCtrl.ShowPopup(reason.GetLocalizedString(), null);
              MenuObject.Instance.On_RequestVIPShopResult(shoplist, state, refreshGold, unlock, freshTime);
          }
          else if (reason.Get() == EServerErrorType.eGS_LessMoney_Coin)
          {
              MenuObject.Instance.On_NoEnoughCoin();
          }
          else if (reason.Get() == EServerErrorType.eGS_LessMoney_Gold)
          {
              MenuObject.Instance.On_NoEnoughGold();
          }
          else
          {
              PanelManagerCtrl.ShowPopup(reason.GetLocalizedString(), null);
          }
      }

      public void On_RequestVIPShopResult(vectorInt viplist, ulong state, int refreshGold, int unlock, ulong freshTime)
      {
          LogManager.Log_Error("On_RequestVIPShopResult:" + viplist.Count);
          PanelManagerCtrl.HideWait();
          MenuObject.Instance.On_RequestVIPShopResult(viplist, state, refreshGold, unlock, freshTime);
      }

      /// <summary>
      /// The result popup comes first for every outcome, and the success sound plays at the end
      /// whatever the result. The Lost and PvP shop buy handlers follow the same order.
      /// </summary>
      public void On_BuyVIPShopItemResult(EServerErrorType reason)
      {
          LogManager.Log_Error("On_BuyVIPShopItemResult");
          PanelManagerCtrl.HideWait();
          PanelManagerCtrl.ShowPopup(reason.GetLocalizedString(), null);
          if (reason.Get() == 0)
          {
              MenuObject.Instance.On_BuyVIPShopItemResult();
          }
          else if (reason.Get() == EServerErrorType.eGS_LessMoney_Coin)
          {
              MenuObject.Instance.On_NoEnoughCoin();
          }
          else if (reason.Get() == EServerErrorType.eGS_LessMoney_Gold)
          {
              MenuObject.Instance.On_NoEnoughGold();
          }
          SoundManager.Instance.uiSounds.Play("UI_Success", SoundManager.Instance.gameObject);
      }

      /// <summary>
      /// Same routing as the VIP refresh result, with the unlocked ID passed to the menu on
      /// success.
      /// </summary>
      public void On_UnlockVIPShopResult(EServerErrorType reason, int ID)
      {
          PanelManagerCtrl.HideWait();
          LogManager.Log_Error("On_UnlockVIPShopResult");
          if (reason.Get() == 0)
          {
              PanelManagerCtrl.ShowPopup(reason.GetLocalizedString(), null);
              MenuObject.Instance.On_UnlockVIPShopResult(ID);
          }
          else if (reason.Get() == EServerErrorType.eGS_LessMoney_Coin)
          {
              MenuObject.Instance.On_NoEnoughCoin();
          }
          else if (reason.Get() == EServerErrorType.eGS_LessMoney_Gold)
          {
              MenuObject.Instance.On_NoEnoughGold();
          }
          else
          {
              PanelManagerCtrl.ShowPopup(reason.GetLocalizedString(), null);
          }
      }

      /// <summary>
      /// The honor value is stored as LostHonor, then the menu refreshes.
      /// </summary>
      public void On_updateHonor(int money)
      {
          PlayerInfomation.Instance.LostHonor = money;
          MenuObject.Instance.On_updateHonor();
      }

      public void On_RequestLostShopResult(vectorInt shoplist, int honor,  ulong state, int refreshGold, int unlock, ulong freshTime)
      {
          PanelManagerCtrl.HideWait();
          MenuObject.Instance.On_RequestLostShopResult(shoplist, honor, state, refreshGold, unlock, freshTime);
      }

      /// <summary>
      /// Same routing as the VIP shop refresh, with honor passed through on success.
      /// </summary>
      public void On_RefreshLostShopResult(EServerErrorType reason, vectorInt shoplist, int honor, ulong state, int refreshGold, int unlock, ulong freshTime)
      {
          PanelManagerCtrl.HideWait();
          if (reason.Get() == 0)
          {
              PanelManagerCtrl.ShowPopup(reason.GetLocalizedString(), null);
              MenuObject.Instance.On_RequestLostShopResult(shoplist, honor, state, refreshGold, unlock, freshTime);
          }
          else if (reason.Get() == EServerErrorType.eGS_LessMoney_Coin)
          {
              MenuObject.Instance.On_NoEnoughCoin();
          }
          else if (reason.Get() == EServerErrorType.eGS_LessMoney_Gold)
          {
              MenuObject.Instance.On_NoEnoughGold();
          }
          else
          {
              PanelManagerCtrl.ShowPopup(reason.GetLocalizedString(), null);
          }
      }

      public void On_BuyLostShopItemResult(EServerErrorType reason)
      {
          PanelManagerCtrl.HideWait();
          PanelManagerCtrl.ShowPopup(reason.GetLocalizedString(), null);
          if (reason.Get() == 0)
          {
              MenuObject.Instance.On_BuyLostShopItemResult();
          }
          else if (reason.Get() == EServerErrorType.eGS_LessMoney_Coin)
          {
              MenuObject.Instance.On_NoEnoughCoin();
          }
          else if (reason.Get() == EServerErrorType.eGS_LessMoney_Gold)
          {
              MenuObject.Instance.On_NoEnoughGold();
          }
          SoundManager.Instance.uiSounds.Play("UI_Success", SoundManager.Instance.gameObject);
      }

      public void On_UnlockLostShopResult(EServerErrorType reason, int ID)
      {
          PanelManagerCtrl.HideWait();
          if (reason.Get() == 0)
          {
              PanelManagerCtrl.ShowPopup(reason.GetLocalizedString(), null);
              MenuObject.Instance.On_UnlockLostShopResult(ID);
          }
          else if (reason.Get() == EServerErrorType.eGS_LessMoney_Coin)
          {
              MenuObject.Instance.On_NoEnoughCoin();
          }
          else if (reason.Get() == EServerErrorType.eGS_LessMoney_Gold)
          {
              MenuObject.Instance.On_NoEnoughGold();
          }
          else
          {
              PanelManagerCtrl.ShowPopup(reason.GetLocalizedString(), null);
          }
      }

      /// <summary>
      /// The PvP shop reuses the arena shop menu callback, with 0 passed in the unlock position.
      /// </summary>
      public void On_RequestPvpShopResult(EServerErrorType reason, vectorInt pvplist, int pvpMoney, ulong state, int refreshGold, ulong freshTime)
      {
          PanelManagerCtrl.HideWait();
          if (reason.Get() == 0)
          {
              MenuObject.Instance.On_RequestArenaShopResult(pvplist, pvpMoney, state, refreshGold, 0, freshTime);
          }
          else
          {
              PanelManagerCtrl.ShowPopup(reason.GetLocalizedString(), null);
          }
      }

      /// <summary>
      /// Same routing as the other shop refreshes, again passing 0 as the unlock value.
      /// </summary>
      public void On_RefreshPvpShopResult(EServerErrorType reason, vectorInt pvplist, int pvpMoney, ulong state, int refreshGold, ulong freshTime)
      {
          PanelManagerCtrl.HideWait();
          if (reason.Get() == 0)
          {
              PanelManagerCtrl.ShowPopup(reason.GetLocalizedString(), null);
              MenuObject.Instance.On_RequestArenaShopResult(pvplist, pvpMoney, state, refreshGold, 0, freshTime);
          }
              else if(reason.Get() == EServerErrorType.eGS_LessMoney_Coin)
          {
              MenuObject.Instance.On_NoEnoughCoin();
          }
              else if(reason.Get() == EServerErrorType.eGS_LessMoney_Gold)
              {
                  MenuObject.Instance.On_NoEnoughGold();
              }
              else
          {
              PanelManagerCtrl.ShowPopup(reason.GetLocalizedString(), null);
          }
      }

      public void On_BuyPvpShopItemResult(EServerErrorType reason)
      {
          PanelManagerCtrl.HideWait();
          PanelManagerCtrl.ShowPopup(reason.GetLocalizedString(), null);
          if (reason.Get() == 0)
          {
              MenuObject.Instance.On_BuyArenaShopItemResult();
          }
          else if (reason.Get() == EServerErrorType.eGS_LessMoney_Coin)
          {
              MenuObject.Instance.On_NoEnoughCoin();
          }
          else if (reason.Get() == EServerErrorType.eGS_LessMoney_Gold)
          {
              MenuObject.Instance.On_NoEnoughGold();
          }
          SoundManager.Instance.uiSounds.Play("UI_Success", SoundManager.Instance.gameObject);
      }

      public void On_UnlockPvpShopResult(EServerErrorType reason, int ID)
      {
          PanelManagerCtrl.HideWait();
          if (reason.Get() == 0)
          {
              PanelManagerCtrl.ShowPopup(reason.GetLocalizedString(), null);
              MenuObject.Instance.On_UnlockArenaShopResult(ID);
          }
          else if (reason.Get() == EServerErrorType.eGS_LessMoney_Coin)
          {
              MenuObject.Instance.On_NoEnoughCoin();
          }
          else if (reason.Get() == EServerErrorType.eGS_LessMoney_Gold)
          {
              MenuObject.Instance.On_NoEnoughGold();
          }
          else
          {
              PanelManagerCtrl.ShowPopup(reason.GetLocalizedString(), null);
          }
      }

      /// <summary>
      /// On success removes attribute key 14 from every card in the deck and the card bag, then
      /// shows the result and calls the menu. Only each CardInfo's inner Attribute dictionary
      /// changes, so neither enumerated dictionary is modified during the loop.
      /// </summary>
      public void On_ResetLostIslandResult(EServerErrorType result)
      {
          LogManager.Log_Debug("On_ResetLostIslandResult" + result.GetLocalizedString());
          PanelManagerCtrl.HideWait();
          if (result.Get() == 0)
          {
              foreach (var card in PlayerInfomation.Instance.DeckData)
              {
                  CardInfo ci = card.Value;
                  if (ci.Attribute.ContainsKey(14))//島副本復活标记
                  {
                      ci.Attribute.Remove(14);
                  }
              }
              foreach (var card in PlayerInfomation.Instance.BagData)
              {
                  CardInfo ci = card.Value;
                  if (ci.Attribute.ContainsKey(14))
                  {
                      ci.Attribute.Remove(14);
                  }
              }
              PanelManagerCtrl.ShowPopup(result.GetLocalizedString(), null);
              MenuObject.Instance.On_ResetLostIslandResultOK();
          }
          else
          {
              PanelManagerCtrl.ShowPopup(result.GetLocalizedString(), null);
          }
      }

      public void On_SetIslandAttackCardOK(vectorPvPAttackCard vPvp)
      {
          LogManager.Log_Debug("On_SetIslandAttackCardOK");
      }

      /// <summary>
      /// On success the card vector goes to the menu; failure shows the error text.
      /// </summary>
      public void On_CreateIslandGameResult(vectorItemInfos cardVec, EServerErrorType reason)
      {
          LogManager.Log_Debug("On_CreateIslandGameResult");
          PanelManagerCtrl.HideWait();
          if (reason.Get() == 0)
          {
              MenuObject.Instance.On_CreateIslandGameOk(cardVec);
          }
          else
          {
              PanelManagerCtrl.ShowPopup(reason.GetLocalizedString(), null);
          }
      }

      public void On_QuitIslandGameResult(EServerErrorType result)
      {
          LogManager.Log_Debug("On_QuitIslandGameResult");

      }

      /// <summary>
      /// Level and reset count are stored without a menu refresh.
      /// </summary>
      public void On_UpdateLostIslandLevel(int curLevel, int resetNum)
      {
          LogManager.Log_Debug("On_UpdateLostIslandLevel");
          PlayerInfomation.Instance.LostIslandID = curLevel;
          PlayerInfomation.Instance.resetNum = resetNum;
      }

      /// <summary>
      /// A started island game sets GameType 5 and starts combat with map 0 and mode 4. The log
      /// line reuses the PvP start label.
      /// </summary>
      public void On_StartIslandGameResult(EServerErrorType result)
      {
          LogManager.Log_Debug(string.Format("On_StartPvPGameResult {0}", result.GetString()));
          if (result.Get() == 0)
          {
              PlayerInfomation.Instance.GameType = 5;
              MenuObject.Instance.On_OnCombatStart(0, 4, null);
          }
          else
          {
              PanelManagerCtrl.HideWait();
              PanelManagerCtrl.ShowPopup(result.GetLocalizedString(), null);
          }

      }

      public void On_SetIslandAttackCardFailed(EServerErrorType result)
      {
          LogManager.Log_Debug("On_SetIslandAttackCardFailed");
          PanelManagerCtrl.HideWait();
          PanelManagerCtrl.ShowPopup(result.GetLocalizedString(), null);
      }

      public void On_ExchangeSuperRareCardResult(EServerErrorType result, int ID)
      {
          PanelManagerCtrl.HideWait();
          if (result.Get() == 0)
          {
              MenuObject.Instance.On_ExchangeSuperRareCardResult(ID);
          }
          else
          {
              PanelManagerCtrl.ShowPopup(result.GetLocalizedString(), null);
          }
      }

      /// <summary>
      /// Stored, then the menu's energy refresh is called.
      /// </summary>
      public void On_UpdateEnergyStone(int energyStone)
      {
          PlayerInfomation.Instance.energyStone = energyStone;
          MenuObject.Instance.On_UpdateEnergy();
      }

      /// <summary>
      /// The unsigned value is cast to int and stored as ArenaHonor.
      /// </summary>
      public void On_UpdatePvpMoney(uint money)
      {
          PlayerInfomation.Instance.ArenaHonor = (int)money;
          MenuObject.Instance.On_UpdatePvpMoney();
      }

      /// <summary>
      /// DAY is not read; the item vector replaces itemVec.
      /// </summary>
      public void On_UpdateTodayHot(int DAY, vectorInt itemVec)
      {
          PlayerInfomation.Instance.itemVec = itemVec;
          MenuObject.Instance.On_UpdateTodayHot();
      }

      /// <summary>
      /// Counts for the hard mode go to the hard slot; any other mode value goes to the normal
      /// slot.
      /// </summary>
      public void On_GetPveMapCountInfoResult(EMissionMode pveMode, SPveMapCount pveMapCountInfo)
      {
          LogManager.Log_Debug(string.Format("On_GetPveMapCountInfoResult",new object[0]));
          if (pveMode.Get() == (int)EMissionMode.eHardMode)
          {
              PlayerInfomation.Instance.PveHardMapCountInfo = pveMapCountInfo;
          }
          else
          {
              PlayerInfomation.Instance.PveNormalMapCountInfo = pveMapCountInfo;
          }
      }

      /// <summary>
      /// Success and failure both show the result text; only success tells the menu which map was
      /// reset.
      /// </summary>
      public void On_ResetPveMapCountResult(int mapID, EMissionMode mode, EServerErrorType result)
      {
          PanelManagerCtrl.HideWait();
          if (result.Get() == 0)
          {
              PanelManagerCtrl.ShowPopup(result.GetLocalizedString(), null);
              MenuObject.Instance.On_ResetPveMapCountResult(mapID);
          }
          else
          {
              PanelManagerCtrl.ShowPopup(result.GetLocalizedString(), null);
          }
          LogManager.Log_Error(string.Format("On_ResetPveMapCountResult, {0} ", mapID) + result.GetLocalizedString());
      }

      /// <summary>
      /// The server time goes to SyncTime. On_GetSendHopeEveryDayAck reads the clock back through
      /// SyncTime.GetSystemTime.
      /// </summary>
      public void On_ServerSystemTimeNotify(long curTime)
      {
          SyncTime.Sync(curTime);
      }

      /// <summary>
      /// Second half of the recovery exchange: the hook runs only when the server reports that
      /// recovery is needed, a MainGameUnity instance exists and RecoverFightCall is assigned.
      /// errType is only logged.
      /// </summary>
      public void On_UserNeedRecoverFightResult(bool flag, EServerErrorType errType)
      {
          LogManager.Log_Debug(string.Format("On_UserNeedRecoverFightResult, {0} ", flag) + errType.GetString());
          if (flag && MainGameUnity.Instance != null && RecoverFightCall != null)
          {
              RecoverFightCall();
          }
      }

      //inform be pvped in battle
      public void On_UserNotifyInBattle(bool flag)//推送战斗中被pvp
      {
          // When flag is set, asks the server whether the fight needs recovery, passing whether a
          // MainGameUnity instance currently exists. A false flag sends nothing.
          LogManager.Log_Debug(string.Format("On_UserNotifyInBattle, {0}", flag));
          if (flag)
          {
              CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.UserNeedRecoverFight(MainGameUnity.Instance != null));
          }
      }

      /// <summary>
      /// Forwards the pong to CS_Main without touching state here.
      /// </summary>
      public void On_Pong()
      {
          CS_Main.Instance.OnPong();
      }

      public void On_UpdateElementPowerInfo(SElementPowerInfo elementPower)
      {
          PlayerInfomation.Instance.elementPower = elementPower;
      }

      /// <summary>
      /// Same persistence as the login snapshot: the nickname is stored and saved locally before
      /// the menu refresh.
      /// </summary>
      public void On_RenameNicknameOK(string nickname)
      {
          PlayerInfomation.Instance.NickName = nickname;
          PlayerInfomation.Instance.SaveNickNameInLocal();
          MenuObject.Instance.On_NicknameUpdate();
          PanelManagerCtrl.HideWait();
      }

      /// <summary>
      /// A rejected rename shows the error, reopens FirstLogin_Panel in rename mode and hides the
      /// top bar with duration 0.
      /// </summary>
      public void On_RenameNicknameFailed(EServerErrorType errorType)
      {
          PanelManagerCtrl.ShowPopup(errorType.GetLocalizedString(), null);
          PanelManagerCtrl.BringIn("FirstLogin_Panel", SwitchType.Fade);
          PanelManagerCtrl.GetPanelComponent<Panel_FirstLogin>("FirstLogin_Panel").SetRename();
          Panel_TopUI.Instance.Hide(0f);
          PanelManagerCtrl.HideWait();
      }

      /// <summary>
      /// Only known friends are renamed; unknown accounts are ignored.
      /// </summary>
      public void On_UpdateFriendNickname(string friendAccount, string nickname)
      {
          if (PlayerInfomation.Instance.FriendDict.ContainsKey(friendAccount))
          {
              PlayerInfomation.Instance.FriendDict[friendAccount].Name = nickname;
          }
      }

      /// <summary>
      /// On success the reward time for this id is written with the indexer, inserting or
      /// replacing. Failures only push a notice.
      /// </summary>
      public void On_ProcessBrabevikResult(SBrabevik playernomicsData, EServerErrorType result)
      {
          LogManager.Log_Debug("On_ProcessBrabevikResult "+result.GetString());
          if (result.Get() != 0)
          {
              Notification.Push(NotifyType.Other, new object[]{result.GetLocalizedString()});
          }
          else
          {
              Notification.Push(NotifyType.Other, new object[]{StringLoc.Loc("tBrabevikSuccess")});
              PlayerInfomation.Instance.SocialRewardTime[playernomicsData.id] = playernomicsData.time;
          }
      }

      /// <summary>
      /// Clears SocialRewardTime, then rebuilds it from the full map, so ids absent from the map
      /// are dropped.
      /// </summary>
      public void On_SendPlayerBrabevikData(SPlayerBrabevik brabevikData)
      {
          LogManager.Log_Debug("On_SendPlayerBrabevikData " + brabevikData.playernomicsMap.Count);
          PlayerInfomation.Instance.SocialRewardTime.Clear();
          foreach(var pl in brabevikData.playernomicsMap)
          {
              PlayerInfomation.Instance.SocialRewardTime.Add(pl.Key, pl.Value.time);
          }
      }

      public void On_UpdateMonthCardLeftDay(int day)
      {
          PlayerInfomation.Instance.MonthCardLeftDay = day;
          MenuObject.Instance.On_UpdateMonthCardLeftDay();
      }

      /// <summary>
      /// Both values are stored without a menu refresh.
      /// </summary>
      public void On_UpdateCurrentTournament(STournamentData tournamentData, bool isValid)
      {
          PlayerInfomation.Instance.STournamentDataisValid = isValid;
          PlayerInfomation.Instance.mTournamentData = tournamentData;
      }

      public void On_AdvanceCardResult(EServerErrorType result)
      {
          LogManager.Log_Debug("On_AdvanceCardResult:" + result.GetLocalizedString());
          PanelManagerCtrl.HideWait();
          if (result.Get() == 0)
          {
              MenuObject.Instance.On_AdvanceCard();
          }
          else
          {
              PanelManagerCtrl.ShowPopup(result.GetLocalizedString(), null);
          }
      }

      /// <summary>
      /// On success getHopeNum is updated from the hour of the server-synced clock. An hour inside
      /// window 1 sets it to 1. An hour inside window 2 sets it to 2 if it was 1, otherwise to 3.
      /// The result popup shows whatever the result was.
      /// </summary>
      public void On_GetSendHopeEveryDayAck(int timeSection, EServerErrorType reason)
      {
          if (reason.Get() == 0)
          {
              System.DateTime time = SyncTime.GetSystemTime();
              // The windows are half-open: an hour equal to the start counts and one equal to the
              // end does not. Example: a window from 12 to 14 accepts hours 12 and 13.
              if (time.Hour >= HopeBonusItem.StartTime01 && time.Hour < HopeBonusItem.EndTime01)
              {
                  PlayerInfomation.Instance.getHopeNum = 1;
              }
              if (time.Hour >= HopeBonusItem.StartTime02 && time.Hour < HopeBonusItem.EndTime02)
              {
                  // Example: an hour inside window 2 with a stored value of 0 gives 3; with a
                  // stored 1 it gives 2.
                  if (PlayerInfomation.Instance.getHopeNum == 1)
                  {
                      PlayerInfomation.Instance.getHopeNum = 2;
                  }
                  else
                  {
                      PlayerInfomation.Instance.getHopeNum = 3;
                  }
              }

              MenuObject.Instance.On_GetSendHopeEveryDayAck();

          }
          PanelManagerCtrl.ShowPopup(reason.GetLocalizedString(), null);
          LogManager.Log_Error("PlayerInfomation.Instance.getHopeNum:"+PlayerInfomation.Instance.getHopeNum);
      }
  }
}
