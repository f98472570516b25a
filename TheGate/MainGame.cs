/*
 * Runs one fixed-step battle, from setup through waves to a result. A create method sets
 * GameStyle, lays out spawn points, creates the team 0 agents through pc, records the setup in
 * replay, and queues a begin event. UpdateGame turns real time into ticks of deltaTime. Each tick
 * applies replay input for curkeyframe, fires due delayed events (begin, spawn, clean-spawn),
 * updates agents and objects, and counts down LeftTime. PvE waves are BattleData ids in
 * currentMonsterQueve; each cleared id gives way to its NextData. tryWin or the timeout calls End,
 * which fills resultData and calls the static endCall that all instances share.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace TheGate 
{
	public class MainGame
	{
		/// <summary>
		/// LoadMap pairs Tutorial with PvE and Boss with PvP for spawn layout. Tutorial is excluded
		/// from both tryWin branches and from the timeout, so a tutorial game never ends from this
		/// class.
		/// </summary>
		public enum EGameStyle : int
		{
			eGameStyle_PvE = 0,
			eGameStyle_PvP,
			eGameStyle_Boss,
			eGameStyle_Tutorial,
		}

		public enum EGameResult : int
		{
			eGameResult_ATK_Win = 0,
			eGameResult_DEF_Win,
		}

		public enum ReplayVerFlag : int
		{
			HeaderVer = 1,
		}

		/// <summary>
		/// Kinds of DelayEvent; UpdateDelayEvent runs the action for each kind when its timer runs
		/// out.
		/// </summary>
		public enum DEVENT : int
		{
			DELAY_EVENT_BEGIN = 0,
			DELAY_EVENT_SPAWN,
			DELAY_EVENT_CLEAN_SPAWN,
		}

		/// <summary>
		/// GetElementRelationship relies on the four elements being numbered 1 to 4 in cycle order,
		/// with NORMAL as 0.
		/// </summary>
		public enum EMT_TYPE : int
		{
			EMT_NORMAL = 0,
			EMT_WATER,
			EMT_FIRE,
			EMT_WIND,
			EMT_EARTH
		}

		/// <summary>
		/// Keys of resultData. eResult_Invalid is the sentinel UseItem uses for items that have no
		/// usage counter.
		/// </summary>
		public enum RESULT_TYPE : int
		{
			eResult_WinTeam = 0,
			eResult_MyDeadCount,
			eResult_EnemyDeadCount,
			eResult_StartBossHealth,
			eResult_EndBossHealth,
			eResult_KillSpecialMonster,
			
			eResult_UseReviveTime,
			eResult_UseWaterTime,
			eResult_UseFireTime,
			eResult_UseWindTime,
			eResult_UseEarthTime,
				
			eResult_Invalid			
		}
		
		/// <summary>
		/// Called from End after resultData is filled; exceptions are logged and swallowed, so
		/// GameEnd stays set either way.
		/// </summary>
		public delegate void EndDelegate(int WinTeam);
		public static EndDelegate endCall = null;
		/// <summary>
		/// Flag is the cleared BattleData.Flag. start is false when the next wave is delayed and
		/// true when it spawns at once.
		/// </summary>
		public delegate void NextWaveDelegate(int Flag, bool start);
		public static NextWaveDelegate nextWaveCall = null;
		public delegate void UseItemDelegate(GameItem.GI_TYPE itemType);
		public static UseItemDelegate useItemCall = null;
		
		/// <summary>
		/// deltaTime is read from FPS when each instance is built, so changing FPS later affects
		/// only games created afterwards.
		/// </summary>
		public static int FPS = 25;
		public static readonly int maxElemenet = 100;

		public static int hashVersion = 51;

		/// <summary>
		/// Bit masks tested against BattleData.Flag; they are distinct powers of two, so one entry
		/// can carry several.
		/// </summary>
		public static int Flag_NeedClean = 1;
		public static int Flag_LastWave = 2;
		public static int Flag_BossWave = 4;
		public static int Flag_BigWave = 8;
		
		//replay common 
		public uint curkeyframe = 0;
		/// <summary>
		/// Seeded from rndSeed. The special monster queue choice and GetRandomPosition draw from
		/// it, so an equal seed gives an equal sequence.
		/// </summary>
		public Random rand = null;
		public int rndSeed;
		
		public PlayerCreator pc = null;
		public ReplayManager replay = null;
		public GameItemManager itemManager = null;

		public bool bGameStart = false;
		public bool GameEnd = false;
		/// <summary>
		/// tryWin does nothing while this is false, so the empty enemy side before the spawn event
		/// cannot end the game.
		/// </summary>
		protected bool bSpawnFinished = false;
		public bool IsAutoFinish = false;
		
		//style of this game ,PvE or PvP, ......
		public EGameStyle GameStyle = EGameStyle.eGameStyle_PvE;
		public int cur_mapID;
		public int cur_difficult;
		/// <summary>
		/// Set by CreatePvEGame; SpawnMonster adds it once, when the queue id equal to
		/// specialMonsterQueveID spawns.
		/// </summary>
		public SAgentInfo specialMonsterCard = null;
		public int specialMonsterQueveID = 0;
		/// <summary>
		/// Holds either vectorAgentInfos or vectorItemInfos until StartPvPMatch creates the team 1
		/// agents from it.
		/// </summary>
		public ArrayList OpponentCards = null;
		public int BossCardID = 0;
		/// <summary>
		/// Given to the boss agent when it is created; GameResultCheck later fills BossEndHealth.
		/// </summary>
		public long	BossStartHealth = 0;
		public long BossEndHealth = 0;
		public int BossAttackEnhance = 1;
		/// <summary>
		/// Seconds left. Each create method overwrites it: 0 for tutorial, 180 for boss, 600 for
		/// PvE and PvP.
		/// </summary>
		public float LeftTime = 180;
		
		/// <summary>
		/// Post-incremented by PickNewAgentID, so the first id handed out is 1; ids are unique only
		/// within one instance.
		/// </summary>
		private int newAgentID = 1;
		private uint newGroundObjID = 1;

		public List<DelayEvent> delayEvents = new List<DelayEvent>();
		public float deltaTime = 1.0f/FPS;
		public List<Agent> CurAgentList = new List<Agent>();
		/// <summary>
		/// Ids of active BattleData entries, which are keys of the table GetBattleData returns.
		/// </summary>
		public List<int> currentMonsterQueve = new List<int>();
		public List<GObject> ObjList = new List<GObject>();
		public Dictionary<RESULT_TYPE, int> 	resultData = new Dictionary<RESULT_TYPE, int>();

		public int[] elementPower = new int[4];
		
		/// <summary>
		/// Real time not yet consumed by ticks, carried between UpdateGame calls.
		/// </summary>
		private float accumulateTime = 0;

		/// <summary>
		/// Half extents of the play area; LoadMap and GetRandomPosition derive positions from them.
		/// </summary>
		public float mapHalfWidth = 24.0f;
		public float mapHalfHeight = 10.0f;
		
		public void ResetRandomSeed(int seed)
		{
			rndSeed = seed;
			rand = new Random(seed);
		}
		
		/// <summary>
		/// A countdown in seconds, lowered by deltaTime once per tick in UpdateDelayEvent.
		/// </summary>
		public class DelayEvent
		{
			public DEVENT	eventID;
			public float	delayTimer;
			public float	param;
			
			public DelayEvent()
			{
				eventID = DEVENT.DELAY_EVENT_BEGIN;
				delayTimer = 0.0f;
			}			
			
			public DelayEvent(DEVENT _eventID, float _time, float _param)
			{
				eventID = _eventID;
				delayTimer = _time;
				param = _param;
			}
		}
		
		/// <summary>
		/// Uses the fixed seed 10000. The helpers receive this instance while it is still being
		/// constructed.
		/// </summary>
		public MainGame()
		{
			pc = new PlayerCreator(this);
			replay = new ReplayManager(this);
			
			rndSeed = 10000;
			rand = new Random(rndSeed);
			itemManager = new GameItemManager(this);
		}
		
		public MainGame(int seed)
		{
			pc = new PlayerCreator(this);
			replay = new ReplayManager(this);
			
			rndSeed = seed;
			rand = new Random(rndSeed);
			itemManager = new GameItemManager(this);
		}

		public void StartRecord()
		{
			replay.CreateNewReplay();
		}
		
		/// <summary>
		/// Post-increment: returns the current value and advances the counter.
		/// </summary>
		public int PickNewAgentID()
		{
			return newAgentID++;
		}
		
		public uint PickNewGroundObjID()
		{
			return newGroundObjID++;
		}

		/// <summary>
		/// Linear scan of CurAgentList. Returns null when no agent matches, and can return dead
		/// agents that are still in the list.
		/// </summary>
		public Agent GetAgentFromID(int _id)
		{
			for (int i = 0; i < CurAgentList.Count; i++)
			{
				Agent agent = CurAgentList[i];
				
				if (agent.id == _id)
				{
					return agent;
				}
			}
			
			return null;
		}
		
		public int GetAgentCount()
		{
			return CurAgentList.Count;
		}

		/// <summary>
		/// Keeps one unit inside each edge; with the default extents x is drawn between -23 and 23
		/// and y between -9 and 9.
		/// </summary>
		public b2Vec2 GetRandomPosition()
		{
			b2Vec2 pos;
			pos.x = rand.Range(-mapHalfWidth+1, mapHalfWidth-1);
			pos.y = rand.Range(-mapHalfHeight+1, mapHalfHeight-1);
			return pos;
		}
		/// <summary>
		/// Always false, so the pause test in UpdateGame never stops agent updates.
		/// </summary>
		private bool IsGamePaused()
		{
			return false;		
		}

        /// <summary>
        /// Asks itemManager to use the item with 0.5f. On success it notifies useItemCall, then
        /// counts the use under the matching result key; using the water skill twice leaves
        /// eResult_UseWaterTime at 2. Other item types map to eResult_Invalid and are not counted.
        /// </summary>
        public bool UseItem(GameItem.GI_TYPE itemType)
        {
            bool success = itemManager.UseItem(itemType, 0.5f);

            if (success)
            {
                if (useItemCall != null)
                {
                    try
                    {
                        useItemCall(itemType);
                    }
                    catch (Exception e)
                    {
                        Log.LogException(e);
                    }
                }

                RESULT_TYPE type = RESULT_TYPE.eResult_Invalid;
                switch (itemType)
                {
                    case GameItem.GI_TYPE.GI_TYPE_REVIVE:
                        { type = RESULT_TYPE.eResult_UseReviveTime; }
                        break;
                    case GameItem.GI_TYPE.GI_TYPE_WATER_SKILL:
                        { type = RESULT_TYPE.eResult_UseWaterTime; }
                        break;
                    case GameItem.GI_TYPE.GI_TYPE_FIRE_SKILL:
                        { type = RESULT_TYPE.eResult_UseFireTime; }
                        break;
                    case GameItem.GI_TYPE.GI_TYPE_WIND_SKILL:
                        { type = RESULT_TYPE.eResult_UseWindTime; }
                        break;
                    case GameItem.GI_TYPE.GI_TYPE_EARTH_SKILL:
                        { type = RESULT_TYPE.eResult_UseEarthTime; }
                        break;
                }
                if (type != RESULT_TYPE.eResult_Invalid)
                {
                    // The Dictionary indexer throws on a missing key, so the counter is created at
                    // 0 before it is read.
                    if (!resultData.ContainsKey(type))
                    {
                        resultData[type] = 0;
                    }
                    resultData[type] = resultData[type] + 1;
                }
            }

            return success;
        }
        public int GetItemSkillID(GameItem.GI_TYPE itemType)
        {
            return itemManager.GetItemSkillID(itemType);
        }
        /// <summary>
        /// Agents with health at or below 0 are skipped. A living agent blocks the clear if it
        /// belongs to this queue. When the queue has Flag_NeedClean, a living agent with any
        /// positive MonsterQueveID also blocks it, so such a wave waits for every queued monster.
        /// </summary>
        private bool CheckMonsterClean(BattleData _BattleData)
		{
			for (int i = 0; i < CurAgentList.Count; i++)
			{
				Agent agent = CurAgentList[i];
				if (agent.health <= 0) continue;
				//check whether agent belongs to _BattleData
				if ((_BattleData.Flag & Flag_NeedClean) != 0 && agent.MonsterQueveID > 0)
				{
					return false;
				}
				if (agent.MonsterQueveID == _BattleData.Id)
				{
					return false;
				}
			}
			
			return true;
		}
		
		/// <summary>
		/// Unknown ids return silently. Each of the three slots spawns MonsterCount[i] copies of
		/// MonsterID[i] on team 1; counts {2,0,1} give three agents. Slots with id 0 or missing
		/// monster data spawn nothing. A monster whose card equals BossCardID becomes a boss with
		/// BossStartHealth.
		/// </summary>
		private void SpawnMonster(int BattleDataID)
		{
			Dictionary<int, BattleData> BattleDatas = GetBattleData();
			if (BattleDatas.ContainsKey(BattleDataID) == false) return;
			BattleData data = BattleDatas[BattleDataID];
			Agent agent;
			for (int i = 0; i < 3; i++)
			{
				for (int j = 0; j < data.MonsterCount[i]; j++)
				{
					if (data.MonsterID[i] > 0 && DataManager.Instance.MonsterData.ContainsKey(data.MonsterID[i]))
					{
						MonsterData monster = DataManager.Instance.MonsterData[data.MonsterID[i]];
						
						if (monster.CardID == BossCardID)
						{
							agent = pc.CreateBoss(1, monster.CardID);
							agent.health = BossStartHealth;
							agent.MonsterQueveID = BattleDataID;
						}
						else
						{
							agent = pc.CreateNPC(1, monster.CardID, monster.CardLevel, monster.AbilityID, monster.HpBuff, monster.AtkBuff, monster.DefBuff);
							agent.MonsterQueveID = BattleDataID;
						}
					}
				}
			}
			// The special monster is added after the regular ones. Its skill ids are the
			// curSkillMap values in dictionary enumeration order, or null when the map is empty.
			if (specialMonsterCard != null && specialMonsterQueveID == BattleDataID)
			{
				int[] skillIDs = null;
				if (specialMonsterCard.curSkillMap != null && specialMonsterCard.curSkillMap.Count > 0)
				{
					skillIDs = new int[specialMonsterCard.curSkillMap.Count];
					int index = 0;
					foreach(KeyValuePair<int, int> 	kv in specialMonsterCard.curSkillMap)
					{
						skillIDs[index] = kv.Value;
						index++;
					}
				}
				agent = pc.CreateNPC(1, specialMonsterCard.cardID, specialMonsterCard.level, skillIDs, 0.0f, 0.0f, 0.0f);
				agent.isSpecialAgent = true;
			}
		}

		/// <summary>
		/// Walks the queue in place. A cleared entry with Flag_NeedClean, when _delay is true,
		/// notifies with start false and schedules a clean-spawn event, 3 s or 6 s for a big wave.
		/// The entry stays until that event calls back with _delay false. Otherwise the entry is
		/// removed and its NextData ids are appended and spawned. Appended ids are visited in the
		/// same pass, so an id that spawns no monsters clears at once and chains on.
		/// </summary>
		public void CheckAndSpawnMonsterQueve(bool _delay)
		{
			Dictionary<int, BattleData> BattleDatas = GetBattleData();
			int index = 0;
			while (index < currentMonsterQueve.Count)
			{
				int dataid = currentMonsterQueve[index];
				// Throws KeyNotFoundException if a queued id is not in the current difficulty
				// table.
				BattleData data = BattleDatas[dataid];
				if (CheckMonsterClean(data))
				{
					Log.WriteLine("Queve: " + data.Id + " Cleaned!");
					if ((data.Flag & Flag_NeedClean) != 0 && _delay == true)
					{
						if (nextWaveCall != null)
						{
							try
							{
								nextWaveCall(data.Flag, false);
							}
							catch (Exception e)
							{
								Log.LogException(e);
							}
						}
						float delaytime = 3.0f;
						if ((data.Flag & Flag_BigWave) != 0)
						{
							delaytime = 6.0f;
						}
						SetDelayEvent(DEVENT.DELAY_EVENT_CLEAN_SPAWN, delaytime, 0.0f);
						index++;
					}
					else
					{
						if ((data.Flag & Flag_NeedClean) != 0 && nextWaveCall != null)
						{
							try
							{
								nextWaveCall(data.Flag, true);
							}
							catch (Exception e)
							{
								Log.LogException(e);
							}
						}
						//remove and spawn new queve
						currentMonsterQueve.RemoveAt(index);
						for (int i = 0; i < data.NextData.Length; i++)
						{
							if (data.NextData[i] > 0)
							{
								currentMonsterQueve.Add(data.NextData[i]);
								SpawnMonster(data.NextData[i]);
								
								Log.WriteLine("Spawn Queve: " + data.NextData[i] + " !");
							}
						}
					}
					
				}
				else
				{
					index++;
				}
			}
		}

		/// <summary>
		/// Style is read here, so every create method sets GameStyle first. PvE and Tutorial get
		/// player points at (±3, ±3) and twelve NPC points at x = ±36, y = ±3, ±6, ±9, beyond the
		/// half width. PvP and Boss put players at x = -22 and NPCs at x = 26, with y at ±2.5 and
		/// ±5. Every style gets a boss point at the origin.
		/// </summary>
		private bool LoadMap()
		{
			if (GameStyle == MainGame.EGameStyle.eGameStyle_PvE ||
				GameStyle == MainGame.EGameStyle.eGameStyle_Tutorial)
			{
				//spawn persons
				pc.AddSpawnPoint(PlayerCreator.PTYPE.PLAYER_POINT, new b2Vec2(-3.0f, -3.0f));
				pc.AddSpawnPoint(PlayerCreator.PTYPE.PLAYER_POINT, new b2Vec2(3.0f, -3.0f));
				pc.AddSpawnPoint(PlayerCreator.PTYPE.PLAYER_POINT, new b2Vec2(-3.0f, 3.0f));
				pc.AddSpawnPoint(PlayerCreator.PTYPE.PLAYER_POINT, new b2Vec2(3.0f, 3.0f));
				//spawn monsters
				for (int i = 1; i <= 3; i++)
				{
					pc.AddSpawnPoint(PlayerCreator.PTYPE.NPC_POINT, new b2Vec2(-mapHalfWidth * 1.5f, mapHalfHeight * i * 0.3f));
					pc.AddSpawnPoint(PlayerCreator.PTYPE.NPC_POINT, new b2Vec2(-mapHalfWidth * 1.5f, -mapHalfHeight * i * 0.3f));
					pc.AddSpawnPoint(PlayerCreator.PTYPE.NPC_POINT, new b2Vec2(mapHalfWidth * 1.5f, mapHalfHeight * i * 0.3f));
					pc.AddSpawnPoint(PlayerCreator.PTYPE.NPC_POINT, new b2Vec2(mapHalfWidth * 1.5f, -mapHalfHeight * i * 0.3f));
				}
			}
			else if (GameStyle == MainGame.EGameStyle.eGameStyle_PvP ||
				GameStyle == MainGame.EGameStyle.eGameStyle_Boss)
			{
				pc.AddSpawnPoint(PlayerCreator.PTYPE.PLAYER_POINT, new b2Vec2(-mapHalfWidth + 2.0f, -mapHalfHeight * 0.25f));
				pc.AddSpawnPoint(PlayerCreator.PTYPE.PLAYER_POINT, new b2Vec2(-mapHalfWidth + 2.0f, -mapHalfHeight * 0.50f));
				pc.AddSpawnPoint(PlayerCreator.PTYPE.PLAYER_POINT, new b2Vec2(-mapHalfWidth + 2.0f, mapHalfHeight * 0.50f));
				pc.AddSpawnPoint(PlayerCreator.PTYPE.PLAYER_POINT, new b2Vec2(-mapHalfWidth + 2.0f, mapHalfHeight * 0.25f));
				
				pc.AddSpawnPoint(PlayerCreator.PTYPE.NPC_POINT, new b2Vec2(mapHalfWidth + 2.0f, -mapHalfHeight * 0.25f));
				pc.AddSpawnPoint(PlayerCreator.PTYPE.NPC_POINT, new b2Vec2(mapHalfWidth + 2.0f, -mapHalfHeight * 0.50f));
				pc.AddSpawnPoint(PlayerCreator.PTYPE.NPC_POINT, new b2Vec2(mapHalfWidth + 2.0f, mapHalfHeight * 0.50f));
				pc.AddSpawnPoint(PlayerCreator.PTYPE.NPC_POINT, new b2Vec2(mapHalfWidth + 2.0f, mapHalfHeight * 0.25f));
			}
			pc.AddSpawnPoint(PlayerCreator.PTYPE.BOSS_POINT, new b2Vec2(0.0f, 0.0f));
			return true;
		}
		
		/// <summary>
		/// Sets bGameStart directly and queues no begin event, so Begin, spawning and
		/// itemManager.Start never run. LeftTime 0 has no effect because tutorials skip the
		/// timeout.
		/// </summary>
		public bool CreateEmptyGame()
		{
			GameStyle = EGameStyle.eGameStyle_Tutorial;
			
			LoadMap();
			
			bGameStart = true;
			LeftTime = 0;
			
			return true;
		}
		
		/// <summary>
		/// Team 0 players and the optional friend are created before SetHealerDebuff(0), so they
		/// can be counted. The setup is then recorded, and ClientStartGame queues the begin event.
		/// </summary>
		public bool CreateBossGame(ArrayList playerCards, SAgentInfo friendCard, int _BossCardID, long BossHealth, int BossEnhance)
		{
			GameStyle = EGameStyle.eGameStyle_Boss;
			
			LoadMap();
			
			BossCardID = _BossCardID;
			BossStartHealth = BossHealth;
			BossAttackEnhance = BossEnhance;
			foreach (SAgentInfo info in playerCards)
			{
				pc.CreatePlayerAgent(0, info.cardID, info.level, info.curSkillMap, info.property, info.equipmentMap);
			}
			if (friendCard != null && friendCard.cardID != 0)
			{
				pc.CreateFriendAgent(0, friendCard.cardID, friendCard.level, friendCard.curSkillMap, friendCard.property, friendCard.equipmentMap);
			}
            SetHealerDebuff(0);
			
			replay.CreateBossGame(playerCards, friendCard, _BossCardID, BossHealth, BossEnhance);
			
			ClientStartGame();
			LeftTime = 180;
			
			return true;
		}
		
		public bool CreatePvEGame(ArrayList playerCards, SAgentInfo friendCard, int	mapID, SAgentInfo specialMonster, int difficult)
		{
			GameStyle = EGameStyle.eGameStyle_PvE;
			cur_mapID = mapID;
			// Set before LoadMap and GetBattleData, because GetBattleData picks its table by
			// difficulty.
			cur_difficult = difficult;

			LoadMap();
			foreach (SAgentInfo info in playerCards)
			{
				pc.CreatePlayerAgent(0, info.cardID, info.level, info.curSkillMap, info.property, info.equipmentMap);
			}
			if (friendCard != null && friendCard.cardID != 0)
			{
				pc.CreateFriendAgent(0, friendCard.cardID, friendCard.level, friendCard.curSkillMap, friendCard.property, friendCard.equipmentMap);
			}
            SetHealerDebuff(0);
			if (specialMonster != null && specialMonster.cardID != 0)
			{
				specialMonsterCard = specialMonster;
				//random a queve
				List<int> candidateQueve = new List<int>();
				Dictionary<int, BattleData> BattleDatas = GetBattleData();
				foreach (KeyValuePair<int, BattleData> kv in BattleDatas)
				{
					if (kv.Value.CombatID == mapID)
					{
						candidateQueve.Add(kv.Value.Id);
					}
				}
				specialMonsterQueveID = candidateQueve[rand.Range(0, candidateQueve.Count-1)];
				candidateQueve = null;
			}
			
			replay.CreatePvEGame(playerCards, friendCard, mapID, specialMonster, cur_difficult);
			
			ClientStartGame();
			LeftTime = 600;
			return true;
		}
		
		/// <summary>
		/// Players come from SAgentInfo or SItemInfo depending on the list type; any other
		/// ArrayList type creates no player agents.
		/// </summary>
		public bool CreatePvPGame(ArrayList playerCards, ArrayList OpponentItems)
		{
			GameStyle = EGameStyle.eGameStyle_PvP;

			LoadMap();

			if (playerCards is vectorAgentInfos)
			{
				foreach (SAgentInfo info in playerCards)
				{
					pc.CreatePlayerAgent(0, info.cardID, info.level, info.curSkillMap, info.property, info.equipmentMap);
				}
			}
			else if (playerCards is vectorItemInfos)
			{
				foreach (SItemInfo info in playerCards)
				{
					pc.CreatePlayerAgent(0, info.ID, info.level, info.curSkillMap, info.property, info.equipmentMap);
				}
			}

            SetHealerDebuff(0);

			OpponentCards = OpponentItems;
			
			replay.CreatePvPGame(playerCards, OpponentItems);
			
			ClientStartGame();
			LeftTime = 600;
			return true;
		}
		
		/// <summary>
		/// A zero delay makes Begin run on the first tick UpdateDelayEvent processes.
		/// </summary>
		public void ClientStartGame()
		{
			SetDelayEvent(DEVENT.DELAY_EVENT_BEGIN, 0, 0);
		}
        //have 2,3 or 4 healers, need decrease healing power
        private void SetHealerDebuff(int teamID)
        {
            int count = 0;
            for(int i = 0; i < CurAgentList.Count; i++)
            {
				Agent agent = CurAgentList[i];
				if (agent.teamID == teamID && agent.actionType == Action.ACT_TYPE.ACT_PRIEST)
				{
					if (agent.isAlllieAgent == true && agent.isPlayerAgent == false)
						continue;
					count++;
				}
			}

			float debuff = 0;
			if (count == 2)
				debuff = 0.30f;
			else if (count >= 3)
				debuff = 0.40f;
				
			for(int i = 0; i < CurAgentList.Count; i++)
			{
				Agent agent = CurAgentList[i];
				if (agent.teamID == teamID && agent.actionType == Action.ACT_TYPE.ACT_PRIEST)
				{
					if (agent.isAlllieAgent == true && agent.isPlayerAgent == false)
						continue;
					agent.HealBound -= debuff;
				}
			}
        }
		/// <summary>
		/// Runs from the begin event. It schedules the spawn event 5 s later for boss games and 2 s
		/// later otherwise, then starts the item manager.
		/// </summary>
		private bool Begin()
		{
			bGameStart = true;
			
			if (GameStyle == EGameStyle.eGameStyle_Boss)
			{
				SetDelayEvent(DEVENT.DELAY_EVENT_SPAWN, 5.0f, 0);
				bSpawnFinished = false;
			}
			else
			{
				SetDelayEvent(DEVENT.DELAY_EVENT_SPAWN, 2.0f, 0);
				bSpawnFinished = false;
			}
			
			itemManager.Start();
			
			Log.WriteLine("Game begin!");
			return true;
		}
		
		/// <summary>
		/// Boss style creates one team 1 boss and leaves currentMonsterQueve empty. Otherwise every
		/// starting entry of cur_mapID is queued and spawned; _matchId is used only in the log. A
		/// false return is ignored by the caller. bSpawnFinished is still set, and tryWin then sees
		/// an empty queue and gives PvE to team 0.
		/// </summary>
		private bool StartPvEMatch(int _matchId)
		{
			Agent agent;
			if (GameStyle == EGameStyle.eGameStyle_Boss)
			{
				agent = pc.CreateBoss(1, BossCardID);
				agent.health = BossStartHealth;
				return true;
			}

			//from _matchId find MatchData
			List<int> matchData = GetMatchData();
			if (matchData != null && matchData.Count > 0)
			{
				Log.WriteLine("MatchData Begin Size:" + matchData.Count);
				currentMonsterQueve.Clear();
				for(int i = 0; i < matchData.Count; i++)
				{
					int queveID = matchData[i]; 
					currentMonsterQueve.Add(queveID);
					SpawnMonster(queveID);
				}
				return true;
			}
			Log.WriteLine("Empty match: " + _matchId);
			return false;
		}
		
		/// <summary>
		/// Opponents go to team 1, then the healer debuff is applied to that team.
		/// </summary>
		private bool StartPvPMatch()
		{
			Agent agent = null;
			if (OpponentCards is vectorAgentInfos)
			{
				foreach (SAgentInfo info in OpponentCards)
				{
					agent = pc.CreateOpponentAgent(1, info.cardID, info.level, info.curSkillMap, info.property, info.equipmentMap);
				}
			}
			else if (OpponentCards is vectorItemInfos)
			{
				foreach (SItemInfo info in OpponentCards)
				{
					agent = pc.CreateOpponentAgent(1, info.ID, info.level, info.curSkillMap, info.property, info.equipmentMap);
				}
			}
            SetHealerDebuff(1);
			return true;
		}

		/// <summary>
		/// The GameEnd guard keeps End from running twice. In PvE an empty queue means team 0 wins,
		/// and no living non-priest on team 0 means team 1 wins. In PvP and Boss, liveTeamID keeps
		/// the only team with living non-priests and resets to -1 once two teams are found. When no
		/// team has survivors, team 1 wins. Priests never keep a side alive. Returns true only when
		/// End was called.
		/// </summary>
		public bool tryWin()
		{
			if (!GameEnd && bSpawnFinished)
			{
				if (GameStyle == EGameStyle.eGameStyle_PvE)
				{
					if (currentMonsterQueve.Count <= 0)
					{
                        End(0);
						return true;
					}
					//check alive player
					bool playerDie = true;
					for (int i = 0; i < CurAgentList.Count; i++)
					{
						Agent agent = CurAgentList[i];
						
						if (agent.teamID == 0 && agent.health > 0 && agent.actionType != Action.ACT_TYPE.ACT_PRIEST)
						{
							playerDie = false;
							break;
						}
					}

					if (playerDie)
					{
						//player die
                        End(1);
						return true;
					}
				}
				else if (GameStyle == EGameStyle.eGameStyle_PvP || GameStyle == EGameStyle.eGameStyle_Boss)
				{
					//check alive team
					int liveTeamID = -1;
					bool noLiveTeam = true;
					for (int i = 0; i < CurAgentList.Count; i++)
					{
						Agent agent = CurAgentList[i];
						
						if (agent.health > 0 && agent.actionType != Action.ACT_TYPE.ACT_PRIEST)
						{
							noLiveTeam = false;
							
							if (liveTeamID == -1) 
							{
								liveTeamID = agent.teamID;
							}
							else if (liveTeamID != agent.teamID) 
							{
								liveTeamID = -1;
								break;
							}
						}
					}
					
					if (liveTeamID != -1)
					{
                        End(liveTeamID);

						return true;
					}
					
					if (noLiveTeam)
					{
                        End(1);
						return true;
					}
				}
			}
			return false;
		}

		private void ClearAlivePlayerAnimosity()
		{
			for (int i = 0; i < CurAgentList.Count; i++)
			{
				Agent agent = CurAgentList[i];
				
				if (agent.teamID == 0 && agent.health > 0)
				{
					agent.ClearAnimosity();
				}
			}
		}
		
		/// <summary>
		/// GameEnd is set first so later ticks stop updating agents. resultData is filled before
		/// endCall, so the handler can read it.
		/// </summary>
		void End(int WinTeam)
		{
			GameEnd = true;
			ClearAlivePlayerAnimosity();
			GameResultCheck(WinTeam);
			if (endCall != null)
			{
				try
				{
					endCall(WinTeam);
				}
				catch (Exception e)
				{
					Log.LogException(e);
				}
			}
			Log.WriteLine("Game end! win team: " + WinTeam);
		}
		/// <summary>
		/// PvE stores the health of the first agent whose cardID equals BossCardID. PvP counts
		/// agents that are not active on each side; dead agents stay in the list in PvP because
		/// UpdateGame keeps them. In boss games, if no boss agent is left in the list,
		/// BossEndHealth keeps its earlier value.
		/// </summary>
		private void GameResultCheck(int WinTeamID)
		{
			resultData[RESULT_TYPE.eResult_WinTeam] = WinTeamID;
			
			if (GameStyle == EGameStyle.eGameStyle_PvE)
			{
				for (int i = 0; i < CurAgentList.Count; i++)
				{
					if (CurAgentList[i].cardID == BossCardID)
					{
						BossEndHealth = CurAgentList[i].health;
						break;
					}
				}
			}
			else if (GameStyle == EGameStyle.eGameStyle_PvP)
			{
				int	myDeadCount = 0;
				int	enemyDeadCount = 0;
				for (int i = 0; i < CurAgentList.Count; i++)
				{
					Agent agent = CurAgentList[i];
					if (agent.IsActive()) continue;
					if (agent.teamID == 0)
					{
						myDeadCount++;
					}
					else
					{
						enemyDeadCount++;
					}
				}
				
				resultData[RESULT_TYPE.eResult_MyDeadCount] = myDeadCount;
				resultData[RESULT_TYPE.eResult_EnemyDeadCount] = enemyDeadCount;
			}
			else if (GameStyle == EGameStyle.eGameStyle_Boss)
			{
				for (int i = 0; i < CurAgentList.Count; i++)
				{
					if (CurAgentList[i].agentType == Agent.AG_TYPE.AG_TYPE_BOSS)
					{
						BossEndHealth = CurAgentList[i].health;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Fixed-step loop. A backlog of 1 s or more collapses to one tick, so a 2.5 s stall runs
		/// one tick, not 62; a 40 ms frame at 25 FPS runs one. Replay input and delayed events run
		/// on every tick, even before start and after the end, and curkeyframe advances each time.
		/// </summary>
		public void UpdateGame(float realDeltaTime)
		{
			accumulateTime += realDeltaTime;			
			if (accumulateTime >= 1.0f)
			{
				accumulateTime = deltaTime;		//cut off
			}
			
			while (accumulateTime >= deltaTime)
			{
				accumulateTime -= deltaTime;				
				replay.Apply(curkeyframe);
				
				UpdateDelayEvent();
				
				if (bGameStart && !GameEnd && !IsGamePaused())
				{
					LeftTime -= deltaTime;
					itemManager.Update();

					for(int i = 0; i < CurAgentList.Count;)
					{
						Agent agent = CurAgentList[i];
						agent.Update();
						
						// Removed: agents that disappeared, dead summons, and dead non-player
						// agents outside PvP. Dead players stay, and in PvP so does every dead
						// non-summon agent.
						if (agent.state == Agent.AG_STATES.STATE_DISAPPEAR ||
							(agent.state == Agent.AG_STATES.STATE_DEAD 
							&& ((agent.agentType != Agent.AG_TYPE.AG_TYPE_PLAYER
							&& GameStyle != EGameStyle.eGameStyle_PvP)
							|| agent.isSummonAgent == true ) ) )
						{
							CurAgentList.RemoveAt(i);
						}
						else
						{
							i++;
						}
					}

					//for Obj
					for(int i = 0; i < ObjList.Count;)
					{
						ObjList[i].Update();
						
						if (ObjList[i].needDestroy)
						{
							ObjList.RemoveAt(i);
						}
						else
						{
							i++;
						}
					}

					// On timeout replay.reviveTime is zeroed and team 1 wins.
					if (LeftTime <= 0 && GameStyle != EGameStyle.eGameStyle_Tutorial)
					{
                        replay.reviveTime = 0;
						End(1);
					}
				}
				
				curkeyframe++;
			}
		}

		private void SetDelayEvent(DEVENT _eventID, float _delayTime, float _delayParam)
		{
			delayEvents.Add(new DelayEvent(_eventID, _delayTime, _delayParam));
		}
		
		/// <summary>
		/// An event with a positive timer is lowered by deltaTime and fires on a later tick, once
		/// the timer is at or below 0. A 2.0 s delay at 25 FPS takes about 50 decrements. Events
		/// added while the loop runs, such as the spawn event from Begin, are visited in the same
		/// pass.
		/// </summary>
		private void UpdateDelayEvent()
		{
			int index = 0;
			while (index < delayEvents.Count)
			{
				DelayEvent _event = delayEvents[index];
				if (_event.delayTimer > 0.0f)
				{
					_event.delayTimer -= deltaTime;
					index++;
				}
				else
				{
					if (_event.eventID == DEVENT.DELAY_EVENT_BEGIN)
					{
						Begin();
					}
					else if (_event.eventID == DEVENT.DELAY_EVENT_SPAWN)
					{
						// Boss games also go through StartPvEMatch, which takes its boss branch.
						if (GameStyle == EGameStyle.eGameStyle_PvE  || GameStyle == EGameStyle.eGameStyle_Boss )
						{
							StartPvEMatch(cur_mapID);
						}
						else
						{
							StartPvPMatch();
						}
						
						// Set after spawning so tryWin can judge at once; a match that spawns
						// nothing can end on this tick.
						bSpawnFinished = true;
						tryWin();
					}
					else if (_event.eventID == DEVENT.DELAY_EVENT_CLEAN_SPAWN)
					{
						CheckAndSpawnMonsterQueve(false);
					}
					
					delayEvents.RemoveAt(index);
				}
			}
		}
		
		/// <summary>
		/// Water 1, Fire 2, Wind 3, Earth 4; diff is defender minus attacker. Water on Fire gives
		/// +1 and Fire on Water gives -1. The wrap pair differs by 3: Water on Earth gives -1 and
		/// Earth on Water +1. Pairs two apart, equal elements and NORMAL give 0.
		/// </summary>
		public static sbyte GetElementRelationship(EMT_TYPE _attack, EMT_TYPE _defend)
		{
			if (_attack == EMT_TYPE.EMT_NORMAL || _defend == EMT_TYPE.EMT_NORMAL)
			{
				return 0;
			}
				
			sbyte diff = (sbyte)((int)_defend - (int)_attack);
			sbyte diffAbs = (sbyte)Math.Abs(diff);
			
			if (diffAbs == 1)
			{
				//gen or restrain
				return diff;
			}
			else if (diffAbs == 3)
			{
				//gen or restrain diff is -3 or 3, so (diff > 0) is restrain;
				return (diff > 0 ? (sbyte)-1 : (sbyte)1);
			}
			
			return 0;
		}
		/// <summary>
		/// Difficulty 0 selects the normal table and 1 the hard table. Any other value returns
		/// null, and callers that enumerate or query the result then throw.
		/// </summary>
		public Dictionary<int, BattleData>	GetBattleData()
		{
			Dictionary<int, BattleData> BattleDatas = null;
			switch(cur_difficult)
			{
			case 0:
				BattleDatas = DataManager.Instance.BattleData;
				break;
			case 1:
				BattleDatas = DataManager.Instance.BattleHardData;
				break;
			}
			return BattleDatas;
		}
		/// <summary>
		/// Always returns a list, possibly empty: the starting entries of cur_mapID.
		/// </summary>
		public List<int>	GetMatchData()
		{
			List<int> MatchData = new List<int>();
			Dictionary<int, BattleData> BattleDatas = GetBattleData();
			foreach (KeyValuePair<int, BattleData> kv in BattleDatas)
			{
				if (kv.Value.CombatID == cur_mapID && kv.Value.Begin == true)
				{
					MatchData.Add(kv.Value.Id);
				}
			}
			return MatchData;
		}
		/// <summary>
		/// Counts the entries of the current map whose flag includes Flag_NeedClean.
		/// </summary>
		public int 	GetWaveCount()
		{
			int count = 0;
			Dictionary<int, BattleData> BattleDatas = GetBattleData();
			foreach (KeyValuePair<int, BattleData> kv in BattleDatas)
			{
				if (kv.Value.CombatID == cur_mapID)
				{
					if ((kv.Value.Flag & Flag_NeedClean) != 0)
					{
						count++;
					}
				}
			}
			return count;
		}
		/// <summary>
		/// An entry is counted once even when it carries several of the three flags; Flag 10, Last
		/// plus Big, adds 1.
		/// </summary>
		public int	GetBigWaveCount()
		{
			int count = 0;
			Dictionary<int, BattleData> BattleDatas = GetBattleData();
			foreach (KeyValuePair<int, BattleData> kv in BattleDatas)
			{
				if (kv.Value.CombatID == cur_mapID)
				{
					if ((kv.Value.Flag & Flag_BigWave) != 0 || 
						(kv.Value.Flag & Flag_BossWave) != 0 ||
						(kv.Value.Flag & Flag_LastWave) != 0)
					{
						count++;
					}
				}
			}
			return count;
		}		
	}
}
