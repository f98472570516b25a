/*
 * Every public Create method ends in CreateAgent and differs only in agent type, player and ally
 * flags, stat buffs and where the position comes from. Player and friend agents share one rotating
 * counter over the player spawn points, opponents have another over the NPC points, NPCs take a
 * random NPC point and the boss the first boss point. CreateAgent scales the card's stats by
 * level, picks an action by job type and an entry behaviour, adds the agent to the game's list,
 * notifies agentCreateCall and only then sets the starting state.
 */
using System;
using System.Collections.Generic;

namespace TheGate
{
	// Builds the battle's agents from the card, model and skill tables and puts them on the map.
	public class PlayerCreator
	{
		public enum PTYPE : int
		{
			PLAYER_POINT = 0,
			NPC_POINT,
			BOSS_POINT,
		}

		public static Action<Agent> agentCreateCall = null;

		private MainGame game;
		/// <summary>
		/// One list per PTYPE, indexed by the enum's int value, so the array order must match the
		/// enum.
		/// </summary>
		private List<b2Vec2>[] spawnPoints = { new List<b2Vec2>(), new List<b2Vec2>(), new List<b2Vec2>() };
		private int playerSpawnIndex = 0;
		/// <summary>
		/// Separate counters: player and friend calls take player points 0, 1, 2 and so on, and
		/// opponent calls take NPC points 0, 1, 2 the same way.
		/// </summary>
		private int opponentSpawnIndex = 0;

		public PlayerCreator(MainGame _game)
		{
			game = _game;
		}

		public void AddSpawnPoint(PTYPE type, b2Vec2 position)
		{
			spawnPoints[(int)type].Add(position);
		}

		/// <summary>
		/// The index wraps: with 3 points, index 4 gives point 1. With no points of that type the
		/// agent is placed at the origin.
		/// </summary>
		private b2Vec2 GetSpawnPoint(PTYPE type, int index)
		{
			List<b2Vec2> points = spawnPoints[(int)type];
			if (points.Count == 0)
			{
				return b2Vec2.zero;
			}
			return points[index % points.Count];
		}

		/// <summary>
		/// Only the map's values are taken as skill IDs, in its enumeration order; a null map gives
		/// null, so CreateAgent falls back to the card's own skills.
		/// </summary>
		private static int[] SkillList(Dictionary<int, int> skillMap)
		{
			if (skillMap == null)
			{
				return null;
			}
			int[] skills = new int[skillMap.Count];
			skillMap.Values.CopyTo(skills, 0);
			return skills;
		}

		public Agent CreatePlayerAgent(int teamID, int cardID, int level, Dictionary<int, int> skillMap, vectorSItemAttributeInfos property, CardEquipMap equipment)
		{
			// playerSpawnIndex++ passes the current index and then advances it; friend agents
			// advance the same counter.
			return CreatePlayerAgent(teamID, cardID, level, skillMap, property, GetSpawnPoint(PTYPE.PLAYER_POINT, playerSpawnIndex++), equipment);
		}

		public Agent CreatePlayerAgent(int teamID, int cardID, int level, Dictionary<int, int> skillMap, vectorSItemAttributeInfos property, b2Vec2 position, CardEquipMap equipment)
		{
			return CreateAgent(teamID, cardID, level, SkillList(skillMap), position, Agent.AG_TYPE.AG_TYPE_PLAYER, true, false, 0, 0, 0);
		}

		public Agent CreateFriendAgent(int teamID, int cardID, int level, Dictionary<int, int> skillMap, vectorSItemAttributeInfos property, CardEquipMap equipment)
		{
			return CreateFriendAgent(teamID, cardID, level, skillMap, property, GetSpawnPoint(PTYPE.PLAYER_POINT, playerSpawnIndex++), equipment);
		}

		public Agent CreateFriendAgent(int teamID, int cardID, int level, Dictionary<int, int> skillMap, vectorSItemAttributeInfos property, b2Vec2 position, CardEquipMap equipment)
		{
			return CreateAgent(teamID, cardID, level, SkillList(skillMap), position, Agent.AG_TYPE.AG_TYPE_PLAYER, false, true, 0, 0, 0);
		}

		public Agent CreateOpponentAgent(int teamID, int cardID, int level, Dictionary<int, int> skillMap, vectorSItemAttributeInfos property, CardEquipMap equipment)
		{
			return CreateOpponentAgent(teamID, cardID, level, skillMap, property, GetSpawnPoint(PTYPE.NPC_POINT, opponentSpawnIndex++), equipment);
		}

		public Agent CreateOpponentAgent(int teamID, int cardID, int level, Dictionary<int, int> skillMap, vectorSItemAttributeInfos property, b2Vec2 position, CardEquipMap equipment)
		{
			// Opponents are player-type agents flagged neither as the player's nor as allies.
			return CreateAgent(teamID, cardID, level, SkillList(skillMap), position, Agent.AG_TYPE.AG_TYPE_PLAYER, false, false, 0, 0, 0);
		}

		public Agent CreateNPC(int teamID, int cardID, int level, int[] skills, float hpBuff, float atkBuff, float defBuff)
		{
			List<b2Vec2> points = spawnPoints[(int)PTYPE.NPC_POINT];
			// With no NPC points GetSpawnPoint returns the origin whatever index is drawn.
			return CreateNPC(teamID, cardID, level, skills, GetSpawnPoint(PTYPE.NPC_POINT, game.rand.Range(0, points.Count)), hpBuff, atkBuff, defBuff);
		}

		public Agent CreateNPC(int teamID, int cardID, int level, int[] skills, b2Vec2 position, float hpBuff, float atkBuff, float defBuff)
		{
			return CreateAgent(teamID, cardID, level, skills, position, Agent.AG_TYPE.AG_TYPE_NPC, false, false, hpBuff, atkBuff, defBuff);
		}

		public Agent CreateBoss(int teamID, int cardID)
		{
			// Bosses are level 1 with the card's own skills, and their attack is multiplied by the
			// game's BossAttackEnhance after creation.
			Agent agent = CreateAgent(teamID, cardID, 1, null, GetSpawnPoint(PTYPE.BOSS_POINT, 0), Agent.AG_TYPE.AG_TYPE_BOSS, false, false, 0, 0, 0);
			agent.myAction.ActionValue *= game.BossAttackEnhance;
			return agent;
		}

		private Agent CreateAgent(int teamID, int cardID, int level, int[] skills, b2Vec2 position, Agent.AG_TYPE type, bool isPlayer, bool isAllie, float hpBuff, float atkBuff, float defBuff)
		{
			CardData card = DataManager.Instance.CardData[cardID];
			Agent agent = new Agent(game);
			agent.id = game.PickNewAgentID();
			agent.cardID = cardID;
			agent.CardName = card.Name;
			agent.teamID = teamID;
			agent.agentType = type;
			agent.isPlayerAgent = isPlayer;
			agent.isAlllieAgent = isAllie;
			agent.cardType = (Agent.CARD_TYPE)card.MonsterType;
			agent.element = (MainGame.EMT_TYPE)card.Element;
			agent.actionType = (Action.ACT_TYPE)card.JobType;
			agent.AIDefaultType = (Agent.AG_AI_TYPE)card.AI_type;
			// The growth below reads agent.Level, so SetLevel has to run first.
			agent.SetLevel(level);

			// level growth as the card screens show it (CardInfo.Hp/Atk/Def)
			float grow = 0.08f * (agent.Level - 1) + 1f;
			// Level 11 gives grow 1.8; a card with 1000 HP and hpBuff 0.5 gets maxHealth 2700,
			// with any fraction truncated.
			agent.maxHealth = (long)(card.HP * grow * (1f + hpBuff));
			agent.health = agent.maxHealth;
			agent.BaseDefend = (int)(card.DEF * grow * (1f + defBuff));
			agent.radius = card.Size;
			agent.maxSpeed = card.MoveSpeed;
			agent.Position = position;

			// Priests, mages, skill attackers and escapers each get their own action; every other
			// job type fights as a warrior.
			switch (agent.actionType)
			{
				case Action.ACT_TYPE.ACT_PRIEST: agent.myAction = new DoctorAction(); break;
				case Action.ACT_TYPE.ACT_MAGE: agent.myAction = new MageAction(); break;
				case Action.ACT_TYPE.ACT_SKILL_ATTACKER: agent.myAction = new SkillAttackerAction(); break;
				case Action.ACT_TYPE.ACT_ESCAPE: agent.myAction = new EscapeAction(); break;
				default: agent.myAction = new WarriorAction(); break;
			}
			agent.myAction.elementType = agent.element;
			// Attack is held on the action rather than the agent, with the same level growth and
			// its own buff.
			agent.myAction.ActionValue = (int)(card.ATK * grow * (1f + atkBuff));
			agent.myAction.ActionTime = card.AttackDuration;
			ModelData model;
			// Without a model entry the action keeps its default animation time, and model stays
			// null for the entry choice below.
			if (DataManager.Instance.ModelData.TryGetValue(card.ModelID, out model))
			{
				agent.myAction.AnimUseTime = model.AtkAnimTime;
			}
			// ActionInit runs only after all action fields are set.
			agent.myAction.ActionInit(agent);

			// A non-null skill list, even an empty one, replaces the card's skills; each skill is
			// told whether the game is PvP.
			int[] skillIDs = skills ?? card.Skill;
			for (int i = 0; i < skillIDs.Length; i++)
			{
				GameSkill.AddSkillToAgent(agent, skillIDs[i], game.GameStyle == MainGame.EGameStyle.eGameStyle_PvP);
			}

			// entering: walk in from outside the map, the model's own born animation, or the boss teleport
			float provoke = agent.isBoss() ? 2.0f : 0.0f;
			// A position outside the map's half extents on either axis means a walk-in, checked
			// before the model's born animation. A boss inside the map with no born animation
			// teleports, and any other agent gets no entry behaviour.
			if (Math.Abs(position.x) > game.mapHalfWidth || Math.Abs(position.y) > game.mapHalfHeight)
			{
				agent.bornType = Born.BN_TYPE.BN_WALK;
				agent.myBorn = new WalkBorn(provoke);
			}
			else if (model != null && model.HaveBornAnim)
			{
				agent.bornType = Born.BN_TYPE.BN_ANIM;
				agent.myBorn = new AnimBorn(model.BornAnimTime, provoke);
			}
			else if (type == Agent.AG_TYPE.AG_TYPE_BOSS)
			{
				agent.bornType = Born.BN_TYPE.BN_TELEPORT;
				agent.myBorn = new TeleportBorn(provoke);
			}
			if (agent.myBorn != null)
			{
				agent.myBorn.BornInit(agent);
			}

			// The agent is in the list before the callback runs, so listeners can find it there; a
			// listener that throws is logged and creation goes on.
			game.CurAgentList.Add(agent);
			if (agentCreateCall != null)
			{
				try
				{
					agentCreateCall(agent);
				}
				catch (Exception e)
				{
					Log.LogException(e);
				}
			}
			// Agents with an entry behaviour start in STATE_BORN, which AIModule skips; the rest
			// start idle.
			agent.SetState(agent.myBorn != null ? Agent.AG_STATES.STATE_BORN : Agent.AG_STATES.STATE_IDLE);
			return agent;
		}
	}
}
