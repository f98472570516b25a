/*
 * Models one combatant on the battlefield: its stats, buffers, skills and AI, plus the per-frame
 * state machine that moves it, lets it act and resolves damage against it. MainGame keeps the
 * agent list in CurAgentList and supplies deltaTime, map bounds and random numbers, and each frame
 * Agent.Update runs for each agent. Update ticks buffers and skills, runs the handler for the
 * current AG_STATES value, pushes stationary agents apart and lets the AIModule act. HealthChange
 * is the single path for damage and healing; a lethal hit only records the killer, and the death
 * itself runs on the next Update through SetState(STATE_DEAD), KillBy, OnDeath and Destroy. Static
 * delegates let an outside layer observe HP, position, state and kill events, and each call is
 * wrapped so a throwing listener is only logged.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace TheGate
{
    /// <summary>
    /// 同屏存在的战斗角色精灵对象
    /// </summary>
    public class Agent
    {
        // 角色AI属性
        public AIModule aiModule;
        // 角色的卡牌索引
        public int cardID;
        // 角色ID
        public int id;
        // 卡牌类型
        public CARD_TYPE cardType = Agent.CARD_TYPE.CARD_NORMAL;
        // 角色类型
        public AG_TYPE agentType = AG_TYPE.AG_TYPE_NPC;
        // AI的类型
        public AG_AI_TYPE AIDefaultType = AG_AI_TYPE.AG_AI_DEFAULT;
        // 卡牌元素类型
        public MainGame.EMT_TYPE element;
        // 游戏环境
        public MainGame game;
        // 角色状态
        public AG_STATES state = AG_STATES.STATE_IDLE;
        // 动作类型：如普通物理攻击，远程法师类攻击，牧师类攻击
        public Action.ACT_TYPE actionType;
        // 创建对象的动作
        public Action myAction;
        /// <summary>
        /// Kind of entry animation; the matching Born object in myBorn is started by
        /// SetState(STATE_BORN) and advanced by Update while the agent stays in that state.
        /// </summary>
        public Born.BN_TYPE bornType;
        // 登场动画
        public Born myBorn;
        // 角色是否激活
        protected bool bActive = true;
        
        // 角色的坐标
        public b2Vec2 Position;
        
        // 角色keng的目标位置
        public b2Vec2 moveTarget;
        public float PhyDamgeBound;
        public float MagDamgeBound;
        // 治愈量加成
        public float HealBound;
        // 治愈量减免
        public float HealCatchBound;
        // 防御力
        public int BaseDefend;
        // 防御力加成
        public float DefendBound;
        // 受到伤害减免比例
        public float DeDamageBound;
        // 角色冷却时间缩短比例
        public float CooldownBound;
        // 角色的暴击率
        public float CritBound;
        // 角色的闪避率
        public float DodgeBound;
        // 角色的移动速度
        public float Speed;
        // 角色速度提升比例
        public float SpeedAddBound;
        // 角色的持有者
        public Agent ownerAgent;
        // 是否是玩家自己的角色
        public bool isPlayerAgent = false;
        // 是否是玩家的竞技场角色
        public bool isAlllieAgent = false;
        // 是否是Boss角色
        public bool isSpecialAgent = false;
        // 是否是召唤角色
        public bool isSummonAgent = false;
        // 角色的行进方向向量
        public b2Vec2 direction;
        // 怪物刷新批次
        public int MonsterQueveID = 0;
        // 是否使用AI
        public bool isAI = false;
        // 是否自动释放技能
        public bool isSkillAuto = false;
        // 私有变量
        private Agent m_Killer;

        /// <summary>
        /// Signature of the event raised from Destroy when game.tryWin() reports true after this
        /// agent is removed.
        /// </summary>
        public delegate void FinalKillDelegate(Agent ag);
        /// <summary>
        /// Signature of the HP event; HealthDelta is the final adjusted value, and resultFlag is a
        /// bitwise OR of AG_HURT_RESULT values.
        /// </summary>
        public delegate void HPChangeDelegate(Agent _ag, int HealthDelta, Agent _fromAg,MainGame.EMT_TYPE _elementType, AG_HURT_TYPE ChangeType,int resultFlag);
        /// <summary>
        /// Signature of the kill event; elementPoint is the element power credited to the killer,
        /// which is 0 when the killer is null or is neither a player nor an allied agent.
        /// </summary>
        public delegate void KillDelegate(Agent killer, Agent ag, int elementPoint);
        /// <summary>
        /// Signature of the position event; teleport is true only when a caller asks for it,
        /// because the push-apart logic in AvoidAnothers always passes false.
        /// </summary>
        public delegate void SetPositionDelegate(Agent ag, b2Vec2 position, bool teleport);
        public delegate void SetStateDelegate(Agent ag, AG_STATES _state);

        /// <summary>
        /// Static hooks shared by every Agent instance, so one listener observes all agents; each
        /// is invoked inside try/catch so an exception is logged and the simulation keeps running.
        /// </summary>
        public static HPChangeDelegate HPChangeCall;
        public static SetPositionDelegate SetPositionCall;
        public static SetStateDelegate SetStateCall;
        public static KillDelegate KillCall;
        public static FinalKillDelegate FinalKillCall;

        /// <summary>
        /// Used only in ToString, so it shows up in every log line about this agent.
        /// </summary>
        public string CardName = string.Empty;
        /// <summary>
        /// Agents with equal teamID ignore each other's damage (except true damage), share healing
        /// threat, and blend headings when pushed apart.
        /// </summary>
        public int teamID = -1; // 0-player 1-npc
        /// <summary>
        /// Compared with the killer's Level in KillBy to scale element power; SetLevel ignores
        /// values of zero or below.
        /// </summary>
        public int Level = 1;
        /// <summary>
        /// Scales the threat a healer draws: a heal for 50 effective points by an agent with
        /// ThreatBound 2 adds 100 animosity on each enemy AI already hostile to the healed target.
        /// </summary>
        public float ThreatBound = 1;
        /// <summary>
        /// Collision radius; two agents overlap in AvoidAnothers when their centres are closer than
        /// the sum of their radii, 1.0 with the defaults.
        /// </summary>
        public float radius = 0.5f;

        /// <summary>
        /// Per-element arrays of five entries indexed by (int)MainGame.EMT_TYPE;
        /// elementDefendBound[e] removes that fraction of incoming non-buffer damage of element e.
        /// </summary>
        public float[] elementBound = new float[5];
        public float[] elementDefendBound = new float[5];
        /// <summary>
        /// Holds at most one buffer per BF_TYPE; Update ticks every entry while alive, and Destroy
        /// ends the working ones and clears the map.
        /// </summary>
        public Dictionary<GameBuffer.BF_TYPE, GameBuffer> buffers = new Dictionary<GameBuffer.BF_TYPE, GameBuffer>();
        /// <summary>
        /// Effects fired once by OnDeath when the agent enters STATE_DEAD, then cleared.
        /// </summary>
        public List<DeathBuffer> deatheffectbuffers = new List<DeathBuffer>();

        /// <summary>
        /// Crit and dodge chances are rolled for the agent taking the hit: with BaseCritRate 0.01
        /// and CritBound 1 the damage is doubled when a roll in [0,1] is at most 0.02.
        /// </summary>
        public float BaseCritRate = 0.01f;
        public float BaseDodgeRate = 0.01f;
        /// <summary>
        /// Passive skills are fired once in InitSkills; all skills tick in Update, and any skill
        /// that is singing or has duration left freezes movement in MoveStep.
        /// </summary>
        public List<GameSkill> skills = new List<GameSkill>();
        public long maxHealth = 100;
        /// <summary>
        /// Kept within [0, maxHealth] by HealthChange; IsActive treats 0 as inactive, and Update
        /// turns 0 or below into death.
        /// </summary>
        public long health = 100;
        public float maxSpeed = 4.0f;
        /// <summary>
        /// Set by Init so that only the first switch to STATE_IDLE initialises AI and passive
        /// skills.
        /// </summary>
        protected bool inited = false;
        /// <summary>
        /// Base element power granted in KillBy, indexed by (int)cardType; it has twelve entries,
        /// one for each CARD_TYPE value 0 to 11.
        /// </summary>
        private int[] elementPoint = { 5, 50, 20, 0, 10, 15, 25, 30, 0, 20, 25, 30 };
        // 角色是否可选，是否可攻击，是否附着在某个角色上，攻击状态
        public bool hidden = false;
        // 静默状态
        public bool slience = false;
        // 缠绕状态
        public bool sackless = false;
        
        // 公共冷却时间
        public float publicCooldownTime;

        /// <summary>
        /// Coarse agent category; isBoss and KillBy treat AG_TYPE_BOSS specially.
        /// </summary>
        public enum AG_TYPE
        {
            AG_TYPE_PLAYER,
            AG_TYPE_NPC,
            AG_TYPE_BOSS,
            AG_TYPE_TARGET
        }

        /// <summary>
        /// Preferred targeting style, turned into an AIModule.AIType by SetAI when the module is
        /// first created.
        /// </summary>
        public enum AG_AI_TYPE
        {
                AG_AI_DEFAULT,
                AG_AI_LOCK_CLOSE_TARGET,
                AG_AI_LOCK_LOW_HEALTH
        }

        /// <summary>
        /// STATE_DONOTHING stops the state handlers, AvoidAnothers and AI in Update after the
        /// buffer, skill and cooldown ticks, and also blocks WalkToTarget and ActionToTarget.
        /// </summary>
        public enum AG_STATES
        {
            STATE_DONOTHING,
            STATE_BORN,
            STATE_IDLE,
            STATE_MOVE,
            STATE_ACTION,
            STATE_DEAD,
            STATE_SLEEP,
            STATE_DISAPPEAR
        }

        /// <summary>
        /// Tells HealthChange which pipeline to use: ELEBUFFER applies only element scaling, BUFFER
        /// and TRUTHDAMAGE skip all adjustment, and every other type gets defence, element, crit,
        /// shield, immunity and dodge.
        /// </summary>
        public enum AG_HURT_TYPE
        {
            AG_HURT_NATURAL,		    //		自然类
            AG_HURT_WEAPON,		        //		普通物理攻击类
            AG_HURT_WEAPON_CIRT,	    //		普通暴击
            AG_HURT_SKILL,			    //		技能
            AG_HURT_BUFFER,			    //      BUFFER
            AG_HURT_ELEBUFFER,			//      五行BUFFER
            AG_HURT_TRUTHDAMAGE			//      真实攻击
        }

        /// <summary>
        /// Bit flags combined into resultFlag, so one hit can report, for example, EMT_ENHANCE |
        /// CRITICAL = 0x28.
        /// </summary>
        public enum AG_HURT_RESULT
        {
            AG_RESULT_DOOGE = 0x01,
            AG_RESULT_ABSORB = 0x02,
            AG_RESULT_IMMUNE = 0x04,
            AG_RESULT_EMT_ENHANCE = 0x08,
            AG_RESULT_EMT_RESIST = 0x10,
            AG_RESULT_CRITICAL = 0x20
        }

        /// <summary>
        /// Numeric values double as indexes into elementPoint, so their order must stay aligned
        /// with that table.
        /// </summary>
        public enum CARD_TYPE
        {
            CARD_NORMAL = 0,
            CARD_WORLD_BOSS = 1,
            CARD_FRIEND_EASY_BOSS = 2,
            CARD_NULL = 3,
            CARD_ELITE = 4,
            CARD_ELITE_BOSS = 5,
            CARD_FRIEND_NORMAL_BOSS = 6,
            CARD_FRIEND_HARD_BOSS = 7,
            CARD_NULL_2 = 8,
            CARD_FRIEND_BOSS_4 = 9,
            CARD_FRIEND_BOSS_5 = 10,
            CARD_FRIEND_BOSS_6 = 11
        }

        // 构造和析构
        private Agent() { }

        /// <summary>
        /// Construction always supplies the game, because movement, collision, damage and death all
        /// read state from it.
        /// </summary>
        public Agent(MainGame _game)
        {
            game = _game;
        }

        // 变更状态的方法
        public virtual void SetState(AG_STATES _state)
        {
            // The new state is stored before the side effects run, so code reached from Init,
            // ActionStart, OnDeath or Destroy already sees the new value.
            state = _state;
            switch (state)
            {
                case AG_STATES.STATE_IDLE:
                    if (!inited)
                    {
                        // Lazy initialisation: AI and passive skills are set up on the first entry
                        // into STATE_IDLE, not at construction.
                        Init();
                    }
                    break;
                case AG_STATES.STATE_MOVE:
                    break;
                case AG_STATES.STATE_ACTION:
                    if (myAction != null)
                    {
                        myAction.ActionStart();
                    }
                    break;
                case AG_STATES.STATE_DEAD:
                    if (isSpecialAgent)
                    {
                        // Records the card of a special agent as the killed special monster,
                        // before the death effects and cleanup run.
                        game.resultData[MainGame.RESULT_TYPE.eResult_KillSpecialMonster] = cardID;
                    }
                    // Death effects fire before Destroy so they run while the agent's buffers
                    // still exist; Destroy then ends those buffers.
                    OnDeath();
                    //all death effect should happen
                    Destroy();
                    break;
                case AG_STATES.STATE_DISAPPEAR:
                    // Disappearing skips OnDeath, so death buffers never fire, but the agent is
                    // deactivated and cleaned up like a dead one.
                    SetActive(false);
                    Destroy();
                    break;
                case AG_STATES.STATE_BORN:
                    if (myBorn != null)
                    {
                        myBorn.BornStart();
                    }
                    break;
            }

            if (SetStateCall != null)
            {
                try
                {
                    // Listeners are told only after the state's own side effects have run.
                    SetStateCall(this, _state);
                }
                catch (Exception ex)
                {
                    Log.LogException(ex);
                }
            }
        }

        /// <summary>
        /// Zero speed marks the agent as stationary, which is what lets AvoidAnothers push it apart
        /// from others.
        /// </summary>
        public virtual void UpdateIdle()
        {
            Speed = 0;
        }

        public virtual void MoveStep()
        {
            // A skill being cast or still lasting pins the agent in place, and zero speed also
            // makes it eligible for separation.
            if (isSkillSinging())
            {
                Speed = 0;
            }
            else
            {
                // Effective speed is maxSpeed scaled by the bonus: 4 × (1 + 0.25) = 5 units per
                // second, so with deltaTime 0.02 the agent moves 0.1 along its current direction.
                Speed = maxSpeed * (1 + SpeedAddBound);
                Position += direction * (Speed * game.deltaTime);
            }
        }

        /// <summary>
        /// True if any non-null skill is still singing or has remaining duration; an empty skill
        /// list returns false.
        /// </summary>
        public bool isSkillSinging()
        {
            foreach (var sk in skills)
            {
                if (sk != null)
                {
                    if (sk.singing || sk.duration > 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public bool isBoss()
        {
            // Boss status comes either from the agent type or from the elite-boss card type,
            // whichever is set.
            return (agentType == AG_TYPE.AG_TYPE_BOSS || cardType == CARD_TYPE.CARD_ELITE_BOSS);
        }

        public virtual void UpdateMove(b2Vec2 _target)
        {
            // Inactive agents neither turn nor move, and they stay in STATE_MOVE.
            if (!IsActive())
                return;
            b2Vec2 dir = _target - Position;
            float len = dir.Length();
            if (len > 0.0f)
            {
                // Direction is only refreshed when the target is not exactly on top of the agent,
                // which avoids dividing by zero.
                direction = dir * (1.0f / len);
            }
            // Arrival threshold is 1.2 frames of travel at base speed: with maxSpeed 4 and
            // deltaTime 0.05 the agent stops within 0.24 units, going idle without snapping onto
            // the target.
            if (len <= maxSpeed * game.deltaTime * 1.2f)
            {
                SetState(AG_STATES.STATE_IDLE);
            }
            else
            {
                MoveStep();
            }
        }

        /// <summary>
        /// Hook for subclasses; the base class does nothing beyond the myAction update in Update.
        /// </summary>
        protected virtual void UpdateAction()
        {

        }

        protected virtual void UpdateDead()
        {
        }

        /// <summary>
        /// Per-frame driver. The order is buffers and skills, then deferred death, cooldown, the
        /// state handler, and finally separation and AI, which are skipped once the agent is dead.
        /// </summary>
        public virtual void Update()
        {
            if (state != AG_STATES.STATE_DEAD)
            {
                // Update buffer
                foreach (KeyValuePair<GameBuffer.BF_TYPE, GameBuffer> pair in buffers)
                {
                    // Buffers are ticked through the dictionary enumerator, so each entry is
                    // visited once per frame.
                    GameBuffer buf = pair.Value;
                    buf.Update();
                }
                // Update skill
                for (int i = 0; i < skills.Count; ++i)
                {
                    skills[i].Update();
                }

                //这里强制调用死亡逻辑是为了处理受到连体伤害无法回调主角死亡的问题
                if (health <= 0)
                {
                    // Death is settled here rather than inside HealthChange, so damage applied
                    // indirectly, such as linked health, still ends in a proper death; the killer
                    // recorded by HealthChange is credited and then cleared.
                    SetState(AG_STATES.STATE_DEAD);
                    KillBy(m_Killer);
                    m_Killer = null;
                }
            }
            if (publicCooldownTime > 0f)
            {
                // The cooldown can dip below zero for one frame: 0.05 with deltaTime 0.033 becomes
                // 0.017, then -0.016, and the next frame resets it to 0.
                publicCooldownTime -= game.deltaTime;
            }
            else
            {
                publicCooldownTime = 0f;
            }
            if (state == AG_STATES.STATE_DONOTHING)
            {
                return;
            }
            switch (state)
            {
                case AG_STATES.STATE_IDLE:
                    if (myAction != null && IsActive())
                    {
                        // Idle and action updates on myAction need the agent to be active, while
                        // the move update runs for inactive agents too.
                        myAction.IdleUpdate();
                    }
                    UpdateIdle();
                    break;
                case AG_STATES.STATE_MOVE:
                    if (myAction != null)
                    {
                        myAction.MoveUpdate();
                    }
                    // The target is the one stored by WalkToTarget, and UpdateMove switches to
                    // STATE_IDLE once it is reached.
                    UpdateMove(moveTarget);
                    break;
                case AG_STATES.STATE_ACTION:
                    if (myAction != null && IsActive())
                    {
                        myAction.ActionUpdate();
                    }
                    UpdateAction();
                    break;
                case AG_STATES.STATE_DEAD:
                    UpdateDead();
                    break;
                case AG_STATES.STATE_BORN:
                    if (myBorn != null)
                    {
                        myBorn.BornUpdate();
                    }
                    break;
            }
            if (state != AG_STATES.STATE_DEAD)
            {
                // Separation and AI run only while alive; the AI also needs isAI, which SetAI
                // sets.
                AvoidAnothers();
                if (IsActive() && isAI)
                {
                    aiModule.Update();
                }
            }
        }

        /// <summary>
        /// Hook for subclasses; empty in the base class.
        /// </summary>
        public virtual void AttackCallBack(Agent target, int delta)
        {

        }

        /// <summary>
        /// Runs after this agent hits a target: it lets proc buffers trigger, breaks the attacker's
        /// own invisibility and informs the AI. A null target does nothing.
        /// </summary>
        public virtual void HitTargetCallBack(Agent _target, int delta)
        {
            if (_target != null)
            {
                // 命中目标的效果
                for (int i = 0; i < 4; ++i)
                {
                    // Checks four consecutive buffer types starting at BF_TYPE_LUCKY_WATER_SKILL
                    // and lets each working one decide whether to trigger on this target with the
                    // dealt delta.
                    GameBuffer bf = GameBuffer.GetBufferFromAgent(this, (GameBuffer.BF_TYPE)((int)(GameBuffer.BF_TYPE.BF_TYPE_LUCKY_WATER_SKILL) + i));
                    DotAttackBuffer dotBuf = (DotAttackBuffer)bf;
                    if (dotBuf != null && dotBuf.IsWork)
                    {
                        dotBuf.JudgmentTrigger(_target, delta);
                    }
                }
                GameBuffer invis = (GameBuffer)GameBuffer.GetBufferFromAgent(this, GameBuffer.BF_TYPE.BF_TYPE_INVISIBILITY);
                if (invis != null && invis.IsWork)
                {
                    // Attacking ends invisibility, in the same way that taking damage does in
                    // HealthChange.
                    invis.BufferEnd();
                }
                if (isAI)
                {
                    aiModule.HitTargetCallBack(_target, delta);
                }
            }
        }

        /// <summary>
        /// Orders a move only when the point lies inside the map rectangle and the agent is active
        /// and not in STATE_DONOTHING; otherwise the call is silently ignored.
        /// </summary>
        public virtual void WalkToTarget(b2Vec2 _Position)
        {
            if (Math.Abs(_Position.x) <= game.mapHalfWidth && Math.Abs(_Position.y) <= game.mapHalfHeight && state != AG_STATES.STATE_DONOTHING && IsActive())
            {
                moveTarget = _Position;
                SetState(AG_STATES.STATE_MOVE);
                Log.WriteLine(" " + ToString() + " WalkToTarget " + _Position.ToString());
            }
        }

        /// <summary>
        /// Forwards the target to myAction; there is no effect without an action, with an inactive
        /// agent, or in STATE_DONOTHING.
        /// </summary>
        public virtual void ActionToTarget(Agent target)
        {
            if (myAction != null && IsActive() && state != AG_STATES.STATE_DONOTHING)
            {
                myAction.OnAction(target);
            }
        }

        /// <summary>
        /// Each axis is clamped to the map, so x ends up in [-mapHalfWidth, mapHalfWidth]; with no
        /// game the call returns without moving the agent.
        /// </summary>
        public virtual void SetPosition(b2Vec2 _Position, bool teleport)
        {
            if (game == null)
                return;
            Position = _Position;
            if (Position.x > game.mapHalfWidth)
            {
                Position.x = game.mapHalfWidth;
            }
            if (Position.y > game.mapHalfHeight)
            {
                Position.y = game.mapHalfHeight;
            }

            if (Position.x < -game.mapHalfWidth)
            {
                Position.x = -game.mapHalfWidth;
            }

            if (Position.y < -game.mapHalfHeight)
            {
                Position.y = -game.mapHalfHeight;
            }

            if (SetPositionCall != null)
            {
                try
                {
                    SetPositionCall(this, _Position, teleport);
                }
                catch (Exception ex)
                {
                    Log.LogException(ex);
                }
            }
        }

        /// <summary>
        /// Resolves overlap only between agents that are all stationary (Speed 0), active and not
        /// being born. Each agent moves only itself, so a pair separates across both agents' Update
        /// calls.
        /// </summary>
        protected void AvoidAnothers()
        {
            if (Speed > 0f || !IsActive() || state == AG_STATES.STATE_BORN)
            {
                return;
            }
            for (int i = 0; i < game.CurAgentList.Count; ++i)
            {
                Agent otherMon = game.CurAgentList[i];
                if (otherMon == this || !otherMon.IsActive() || otherMon.Speed > 0f || otherMon.state == AG_STATES.STATE_BORN)
                {
                    continue;
                }
                float distance = radius + otherMon.radius;
                b2Vec2 toDir = Position - otherMon.Position;
                // A cheap box test on each axis comes first; the exact distance is then taken from
                // Normalize, which returns the length and scales toDir to unit length.
                if (Math.Abs(toDir.x) <= distance && Math.Abs(toDir.y) <= distance)
                {
                    float fDis = toDir.Normalize();
                    if (fDis <= 0)
                    {
                        // Two agents on the same point get a fixed +x push direction, with the
                        // distance treated as 1.
                        fDis = 1f;
                        toDir = new b2Vec2(fDis, 0);
                    }
                    if (fDis > distance)
                    {
                        // Agents inside the box but beyond the circle, such as diagonal
                        // neighbours, are left alone.
                        continue;
                    }
                    if (otherMon.teamID == teamID)
                    {
                        if (direction.x != 0 || direction.y != 0)
                        {
                            // A teammate that has a heading is pushed along a blend of that
                            // heading and the separation direction, so allies slide past each
                            // other instead of bouncing straight back.
                            b2Vec2 dirV = direction + toDir;
                            dirV.Normalize();
                            SetPosition(Position + dirV * (distance - fDis), false);
                            continue;
                        }
                    }
                    // Pushes this agent straight away by the overlap: with radii 0.5 each and
                    // centres 0.6 apart it moves 0.4 along toDir.
                    SetPosition(Position + toDir * (distance - fDis), false);
                }
            }
        }

        /// <summary>
        /// Applies a signed HP change: negative values are damage and positive values are healing.
        /// HealthDelta is rewritten stage by stage, then clamped into health, reported, logged, and
        /// a lethal drop records the killer for Update to process.
        /// </summary>
        public virtual void HealthChange(int HealthDelta, Agent from_ag, MainGame.EMT_TYPE _elementType, AG_HURT_TYPE ChangeType)
        {
            // 检测是否是攻击目标
            Agent fromAgent = from_ag;
            // Collects AG_HURT_RESULT bits that are passed to HPChangeCall so listeners can show
            // dodge, crit, immunity and similar results.
            int resultFlag = 0;
            if (HealthDelta < 0)
            {
                // 扣血的情况下
                if (fromAgent != null && fromAgent.teamID == teamID && fromAgent != this && ChangeType != AG_HURT_TYPE.AG_HURT_TRUTHDAMAGE)
                {
                    // 自身的伤害
                    return;
                }
             }
            else if (HealthDelta > 0)
            {
                // 加血的情况下
                for (int i = 0; i < game.CurAgentList.Count; ++i)
                {
                    // For healing, only active enemy AIs with a module are considered. When the
                    // healed agent is at 0 HP, its threat entry on those AIs is set to 0.
                    Agent ag = game.CurAgentList[i];
                    if (!ag.IsActive() || ag.teamID == teamID || !ag.isAI || ag.aiModule == null)
                        continue;
                    if (health <= 0.0f)
                        ag.aiModule.ChangeAnimosity(this, 0);
                    //如果治愈友军，则攻击自己的ai增加仇恨
                    if (fromAgent != null && fromAgent.teamID == teamID && ag.aiModule.GetThreat(this) > 0)
                    {
                        // Threat counts only the part of the heal that fits under maxHealth:
                        // healing 50 at 90/100 HP counts 10 points.
                        float healPt = HealthDelta;
                        if (health + HealthDelta > maxHealth)
                            healPt = maxHealth - health;
                        ag.aiModule.ChangeAnimosity(fromAgent, (int)(healPt * fromAgent.ThreatBound));
                    }
                }
            }

            if (HealthDelta < 0)
            {
                //汉字Dd_AIComment29=计算伤害衰减和伤害加成  
                if (ChangeType == AG_HURT_TYPE.AG_HURT_ELEBUFFER)
                {
                    float damageAdjust = HealthDelta;
                    float retelt = MainGame.GetElementRelationship(_elementType, element);// 攻击方与被攻击方的元素相克属性

                    if (retelt != 0.0f)
                    {
                        if (retelt > 0.0f)
                        {
                            resultFlag |= (int)AG_HURT_RESULT.AG_RESULT_EMT_ENHANCE;
                        }
                        else
                        {
                            resultFlag |= (int)AG_HURT_RESULT.AG_RESULT_EMT_RESIST;
                        }

                    }

                    // Each unit of element relation changes damage by 30%: -100 with relation 1
                    // becomes -130, and with relation -1 becomes -70.
                    damageAdjust *= 1.0f + retelt * 0.3f;

                    if (retelt > 0.0f)
                    {
                        // On an advantaged hit, the attacker's MakeDamageBound and the defender's
                        // TakeDamageBound both multiply in: -130 with 0.1 and 0.2 gives -171.6.
                        if (from_ag != null && from_ag.buffers.ContainsKey(GameBuffer.BF_TYPE.BF_TYPE_ADJUSTELEMENTEFFECT))
                        {
                            AdjustElementEffectBuffer adjBuf = (AdjustElementEffectBuffer)from_ag.buffers[GameBuffer.BF_TYPE.BF_TYPE_ADJUSTELEMENTEFFECT];
                            damageAdjust *= 1.0f + adjBuf.MakeDamageBound;
                        }
                        if (buffers.ContainsKey(GameBuffer.BF_TYPE.BF_TYPE_ADJUSTELEMENTEFFECT))
                        {
                            AdjustElementEffectBuffer adjBuf = (AdjustElementEffectBuffer)buffers[GameBuffer.BF_TYPE.BF_TYPE_ADJUSTELEMENTEFFECT];
                            damageAdjust *= 1.0f + adjBuf.TakeDamageBound;
                        }
                    }
                    // Ceiling moves negative values toward zero, so -171.6 becomes -171.
                    HealthDelta = (int)Math.Ceiling(damageAdjust);
                }
                else if (ChangeType != AG_HURT_TYPE.AG_HURT_BUFFER && ChangeType != AG_HURT_TYPE.AG_HURT_TRUTHDAMAGE)
                {
                    float damageAdjust = HealthDelta;

                    // Defence subtracts from the damage size at half weight: BaseDefend 40 with
                    // DefendBound 0.5 gives 40 × 1.5 × 0.5 = 30, so -100 becomes -70.
                    float defce = BaseDefend;

                    defce *= (1.0f + DefendBound) * 0.5f;

                    damageAdjust += defce;

                    // Defence can never cancel a hit completely; at least 1 damage remains before
                    // the multipliers.
                    if (damageAdjust > -1.0f)
                    {
                        damageAdjust = -1f;
                    }
                    float retelt = MainGame.GetElementRelationship(_elementType, element);// 攻击方与被攻击方的元素相克属性

                    if (retelt != 0.0f)
                    {
                        if (retelt > 0.0f)
                        {
                            resultFlag |= (int)AG_HURT_RESULT.AG_RESULT_EMT_ENHANCE;
                        }
                        else
                        {
                            resultFlag |= (int)AG_HURT_RESULT.AG_RESULT_EMT_RESIST;
                        }

                    }
                    // The multipliers follow this order: element resistance, then DeDamageBound,
                    // then element relation. For example, -70 × (1 - 0.2) × 1 × 1.3 = -72.8.
                    damageAdjust *= 1.0f - elementDefendBound[(int)_elementType];
                    damageAdjust *= 1.0f + DeDamageBound;
                    damageAdjust *= 1.0f + retelt * 0.3f;
                    if (retelt > 0.0f)
                    {
                        if (from_ag != null && from_ag.buffers.ContainsKey(GameBuffer.BF_TYPE.BF_TYPE_ADJUSTELEMENTEFFECT))
                        {
                            AdjustElementEffectBuffer adjBuf = (AdjustElementEffectBuffer)from_ag.buffers[GameBuffer.BF_TYPE.BF_TYPE_ADJUSTELEMENTEFFECT];
                            damageAdjust *= 1.0f + adjBuf.MakeDamageBound;
                        }
                        if (buffers.ContainsKey(GameBuffer.BF_TYPE.BF_TYPE_ADJUSTELEMENTEFFECT))
                        {
                            AdjustElementEffectBuffer adjBuf = (AdjustElementEffectBuffer)buffers[GameBuffer.BF_TYPE.BF_TYPE_ADJUSTELEMENTEFFECT];
                            damageAdjust *= 1.0f + adjBuf.TakeDamageBound;
                        }
                    }

                    // A critical hit doubles the value after all multipliers, so -72.8 becomes
                    // -145.6.
                    float dice = game.rand.Range(0f, 1f);
                    if (dice <= BaseCritRate * (1.0f + CritBound))
                    {
                        damageAdjust *= 2f;
                        resultFlag |= (int)AG_HURT_RESULT.AG_RESULT_CRITICAL;
                    }
                    if (damageAdjust < 0)
                    {
                        // 伤害返还
                        DamageBackBuffer backBuf = (DamageBackBuffer)GameBuffer.GetBufferFromAgent(this, GameBuffer.BF_TYPE.BF_TYPE_DAMAGEBACK);
                        // Reflection is based on the damage before shields and immunity. It
                        // reaches the attacker as AG_HURT_BUFFER, which skips this whole pipeline,
                        // so reflected damage is not reflected again.
                        if (backBuf != null && backBuf.IsWork && from_ag != null)
                        {
                            from_ag.HealthChange((int)(damageAdjust * backBuf.DamageBackPercent), this, _elementType, AG_HURT_TYPE.AG_HURT_BUFFER);
                        }

                        // 血量联动
                        LinkedHealthBuffer linkHealth = (LinkedHealthBuffer)GameBuffer.GetBufferFromAgent(this, GameBuffer.BF_TYPE.BF_TYPE_HEALTHLINKED);
                        if (linkHealth != null && linkHealth.IsWork)
                        {
                            // The linked-health buffer gets the pre-shield value and the source,
                            // and handles spreading it on its own.
                            linkHealth.TriggerBuffer(damageAdjust, from_ag, _elementType);
                        }

                        // 扣血的话检测减免伤害的效果
                        // 肉盾吸收
                        AbsorbDamageBuffer abdBuf = (AbsorbDamageBuffer)GameBuffer.GetBufferFromAgent(this, GameBuffer.BF_TYPE.BF_TYPE_SHIELD);
                        if (abdBuf != null && abdBuf.IsWork)
                        {
                            // Shields run in this order: the general shield, the skill-only
                            // absorber for AG_HURT_SKILL hits, then the count-based absorber. Each
                            // gets what the previous one left, and ABSORB is flagged when nothing
                            // negative is left.
                            damageAdjust = abdBuf.HPChange(damageAdjust);
                            if (damageAdjust <= 0)
                            {
                                resultFlag |= (int)AG_HURT_RESULT.AG_RESULT_ABSORB;
                            }
                        }

                        if (ChangeType == AG_HURT_TYPE.AG_HURT_SKILL)// 技能攻击
                        {
                            AbsorbDamageSkillBuffer absSkBuf = (AbsorbDamageSkillBuffer)GameBuffer.GetBufferFromAgent(this, GameBuffer.BF_TYPE.BF_TYPE_ABSORBSKILLDAMAGE);
                            if (absSkBuf != null && absSkBuf.IsWork)
                            {
                                damageAdjust = absSkBuf.HPChange(damageAdjust);
                                if (damageAdjust <= 0)
                                {
                                    resultFlag |= (int)AG_HURT_RESULT.AG_RESULT_ABSORB;
                                }
                            }
                        }

                        {
                            AbsorbDamageCountBuffer absCtBuf = (AbsorbDamageCountBuffer)GameBuffer.GetBufferFromAgent(this, GameBuffer.BF_TYPE.BF_TYPE_ABSORBDAMAGECOUNT);
                            if (absCtBuf != null && absCtBuf.IsWork)
                            {
                                damageAdjust = absCtBuf.HPChange(damageAdjust);
                                if (damageAdjust <= 0)
                                {
                                    resultFlag |= (int)AG_HURT_RESULT.AG_RESULT_ABSORB;
                                }
                            }
                        }

                        // 扣血的话检测减免伤害的效果   
                        // 无敌效果
                        GameBuffer invincibleBuf = (GameBuffer)GameBuffer.GetBufferFromAgent(this, GameBuffer.BF_TYPE.BF_TYPE_INVINCIBLE);
                        if (invincibleBuf != null && invincibleBuf.IsWork)
                        {
                            // Invincibility zeroes the damage after the shields, so shield buffers
                            // still consume their charges on this hit.
                            damageAdjust = 0;
                        }

                        // 隐身效果
                        GameBuffer invisibilityBuf = (GameBuffer)GameBuffer.GetBufferFromAgent(this, GameBuffer.BF_TYPE.BF_TYPE_INVISIBILITY);
                        if (invisibilityBuf != null && invisibilityBuf.IsWork)
                        {
                            // Taking any damaging hit ends invisibility, even if the damage is
                            // then cancelled.
                            invisibilityBuf.BufferEnd();
                        }

                        // 扣血的话检测减免伤害的效果   
                        // 吸收属性攻击
                        for (int i = 0; i < 4; ++i)
                        {
                            // Element values 1 to 4 map to four consecutive immunity buffer types
                            // starting at BF_TYPE_WATER_IMMUNITY; only the buffer matching this
                            // agent's own element is checked.
                            if ((int)element == 1 + i)
                            {
                                GameBuffer elemisImmune = (GameBuffer)GameBuffer.GetBufferFromAgent(this, (GameBuffer.BF_TYPE)((int)(GameBuffer.BF_TYPE.BF_TYPE_WATER_IMMUNITY) + i));
                                if (elemisImmune != null && elemisImmune.IsWork)
                                {
                                    damageAdjust = 0.0f;
                                    resultFlag |= (int)AG_HURT_RESULT.AG_RESULT_IMMUNE;
                                }
                            }
                        }

                        // Dodge is rolled only if damage is still left, so a hit that was absorbed
                        // or made immune never reports DOOGE.
                        if (damageAdjust < 0)
                        {
                            // 扣血的话检测减免伤害的效果   
                            // 躲避
                            float dice2 = game.rand.Range(0f, 1f);
                            if (dice2 <= BaseDodgeRate * (1.0f + DodgeBound))
                            {
                                damageAdjust = 0;
                                resultFlag |= (int)AG_HURT_RESULT.AG_RESULT_DOOGE;
                            }
                        }
                    }

                    // The result may be 0, and a 0 delta still goes through the AI, clamp,
                    // callback and log below.
                    HealthDelta = (int)Math.Ceiling(damageAdjust);
                }
            }
            else if (HealthDelta > 0)
            {
                // 检测治疗加成的效果
                float HealDelta = HealthDelta;
                //汉字Dd_AIComment30=友方治愈还需加上治愈量加成和治愈量
                HealDelta *= 1.0f + HealCatchBound;

                if (HealDelta < 1f)
                {
                    HealDelta = 1f;
                }
                HealthDelta = (int)Math.Ceiling(HealDelta);
            }

            if (isAI)
            {
                // The AI sees the final adjusted delta before health is changed.
                aiModule.HealthChange(HealthDelta, from_ag);
            }

            float curHP = health;

            // Health is clamped to [0, maxHealth] after the change, but listeners still receive
            // the unclamped HealthDelta.
            health += HealthDelta;
            if (health > maxHealth)
            {
                health = maxHealth;
            }
            if (health < 0)
            {
                health = 0;
            }
            if (HPChangeCall != null)
            {
                try
                {
                    HPChangeCall(this, HealthDelta, from_ag, _elementType, ChangeType, resultFlag);
                }
                catch (Exception ex)
                {
                    Log.LogException(ex);
                }
            }

            Log.Write(" " + ToString() + " HP ");
            if (HealthDelta < 0)
            {
                Log.Write(HealthDelta.ToString(), System.ConsoleColor.DarkRed);
            }
            else
            {
                Log.Write(HealthDelta.ToString(), System.ConsoleColor.Green);
            }
            Log.WriteLine(" from " + (from_ag == null ? "null" : from_ag.ToString()) + " type " + ChangeType);

            // Only the hit that takes health from positive to zero records the killer; the actual
            // death happens in the next Update.
            if (curHP > 0 && health <= 0)
            {
                Log.WriteLine(" " + ToString() + " kill by " + from_ag, System.ConsoleColor.DarkRed);
                m_Killer = from_ag;
            }

        }

        /// <summary>
        /// Credits element power to the killer's element pool when the killer is a player or allied
        /// agent, then always raises KillCall, with 0 points if the killer is null or not eligible.
        /// </summary>
        protected virtual void KillBy(Agent killer)
        {
            int iElemPoint = 0;
            if (killer != null)
            {
                if (killer.isPlayerAgent || killer.isAlllieAgent)
                {
                    iElemPoint = elementPoint[(int)cardType];
                    // A victim at a lower level reduces the reward by 5% per level. A higher-level
                    // victim or a boss gets no bonus, because strength is reset to 0.
                    int strength = (Level - killer.Level) * 5;
                    if (strength > 0 || agentType == AG_TYPE.AG_TYPE_BOSS)
                    {
                        strength = 0;
                    }
                    // With a base of 20, victim level 10 and killer level 12: strength -10 gives
                    // 20 × 90 / 100 = 18; below 2 it is raised to 2, so a gap of 20 or more levels
                    // still yields 2.
                    iElemPoint = iElemPoint * (strength + 100) / 100;
                    if (iElemPoint < 2)
                    {
                        iElemPoint = 2;
                    }
                    sbyte eleRelation = MainGame.GetElementRelationship(killer.element, element);
                    if (eleRelation == 0)
                    {
                        // Neutral elements give ×1.5, disadvantage gives half, and advantage gives
                        // double, all with integer arithmetic: 18 becomes 27, 9 or 36.
                        iElemPoint = iElemPoint * 150 / 100;
                    }
                    else if (eleRelation < 0) // 被克
                    {
                        iElemPoint = iElemPoint >> 1;
                    }
                    else if (eleRelation > 0) // 克制
                    {
                        iElemPoint = iElemPoint << 1;
                    }
                    // 所有五行能量都乘以2
                    iElemPoint = iElemPoint << 1;
                    if (iElemPoint > 0)
                    {
                        // The pool is indexed by the killer's element minus one and capped at
                        // MainGame.maxElemenet; a pool already at the cap is left unchanged.
                        if (game.elementPower[(int)killer.element - 1] < MainGame.maxElemenet)
                        {
                            game.elementPower[(int)killer.element - 1] += iElemPoint;
                            if (game.elementPower[(int)killer.element - 1] > MainGame.maxElemenet)
                            {
                                game.elementPower[(int)killer.element - 1] = MainGame.maxElemenet;
                            }
                        }

                        Log.WriteLine(" Add " + killer.element.ToString() + " power: " + iElemPoint);
                    }
                }
            }
            if (KillCall != null)
            {
                try
                {
                    KillCall(killer, this, iElemPoint);
                }
                catch (Exception ex)
                {
                    Log.LogException(ex);
                }
            }
        }

        /// <summary>
        /// Sets this agent's threat to 0 on every enemy AI without removing the entry, unlike
        /// Destroy, which removes it.
        /// </summary>
        public virtual void ClearAnimosity()
        {
            for (int i = 0; i < game.CurAgentList.Count; ++i)
            {
                Agent ag = game.CurAgentList[i];
                if (ag.teamID != teamID && ag.aiModule != null)
                {
                    ag.aiModule.SetAnimosity(this, 0);
                }
            }
        }

        /// <summary>
        /// Death buffers fire once each in list order and are then cleared, so repeated death
        /// handling cannot fire them again.
        /// </summary>
        protected virtual void OnDeath()
        {
            if (deatheffectbuffers.Count > 0)
            {
                for (int i = 0; i < deatheffectbuffers.Count; ++i)
                {
                    deatheffectbuffers[i].TriggerBuff();
                }
                deatheffectbuffers.Clear();
            }
        }

        /// <summary>
        /// Cleanup shared by death and disappearance: it ends the working buffers, may spawn the
        /// next monster batch, updates the boss and victory state, and drops this agent from enemy
        /// threat lists.
        /// </summary>
        protected virtual void Destroy()
        {
            foreach (KeyValuePair<GameBuffer.BF_TYPE, GameBuffer> pair in buffers)
            {
                GameBuffer buf = pair.Value;
                if (buf.IsWork)
                {
                    buf.BufferEnd();
                }
            }
            buffers.Clear();
            // Only agents that belong to a spawn batch (MonsterQueveID > 0) ask the game to check
            // for the next batch.
            if (MonsterQueveID > 0)
                game.CheckAndSpawnMonsterQueve(true);

            if (cardID == game.BossCardID)
            {
                game.BossEndHealth = 0;
            }
            // tryWin is evaluated on every destruction; FinalKillCall is raised only when it
            // reports true, with this agent as the last one killed.
            if (game.tryWin() && FinalKillCall != null)
            {
                try
                {
                    FinalKillCall(this);
                }
                catch (Exception ex)
                {
                    Log.LogException(ex);
                }
            }
            for (int i = 0; i < game.CurAgentList.Count; ++i)
            {
                Agent ag = game.CurAgentList[i];
                if (ag.teamID != teamID && ag.aiModule != null)
                {
                    ag.aiModule.RemoveAnimosity(this);
                }
            }
        }

        /// <summary>
        /// The base class accepts every buffer; subclasses override this to reject some buffer
        /// types or sources.
        /// </summary>
        public virtual bool CanIAddThisBuffer(GameBuffer.BF_TYPE bufType, Agent from_id)
        {
            return true;
        }

        public virtual void SetLevel(int _Level)
        {
            if (_Level <= 0)
                return;
            Level = _Level;
        }

        public virtual void Init()
        {
            // Player agents get manual skill use and all others get automatic skills; in both
            // cases SetAI creates the AI module.
            if (!isPlayerAgent)
            {
                SetAI(true);
            }
            else
            {
                SetAI(false);
            }
            // Passive skills are fired once here, so they start only when the agent first goes
            // idle.
            InitSkills();
            inited = true;
        }

        public void InitSkills()
        {
            for (int i = 0; i < skills.Count; ++i)
            {
                // Only SKU_PASSIVE skills are used here; the others wait for an action or the AI.
                if (skills[i].UseType == GameSkill.SKL_USE_TYPE.SKU_PASSIVE)
                {
                    skills[i].UseSkill();
                }
            }
        }

        public virtual void SetAI(bool _isAI)
        {
            // isAI becomes true whatever the argument is, so Update runs aiModule.Update for every
            // agent that went through SetAI; the argument only controls automatic skill use.
            isAI = true;
            isSkillAuto = _isAI;

            // The module is built and typed only on the first call; later calls only switch
            // automatic skill use.
            if (aiModule == null)
            {
                aiModule = new AIModule();
                if (AIDefaultType == AG_AI_TYPE.AG_AI_LOCK_CLOSE_TARGET)
                {
                    // Priest and escape agents do not use the locked targeting styles;
                    // AIDefaultType falls back to default, and the default branch below then picks
                    // their type.
                    if (actionType == Action.ACT_TYPE.ACT_PRIEST || actionType == Action.ACT_TYPE.ACT_ESCAPE)
                    {
                        // 汉字Dd_PLayerSkillTipInfo8=牧师或者卡巴拉不适用近身锁在AI类型上，最后变化为智能AI
                        AIDefaultType = AG_AI_TYPE.AG_AI_DEFAULT;
                    }
                    else
                    {
                        aiModule.aiType = AIModule.AIType.AIType_Attack_CloseLocked;
                    }
                }
                else if (AIDefaultType == AG_AI_TYPE.AG_AI_LOCK_LOW_HEALTH)
                {
                    if (actionType == Action.ACT_TYPE.ACT_PRIEST || actionType == Action.ACT_TYPE.ACT_ESCAPE)
                    {
                        // 牧师或者卡巴拉不适用近身锁在AI类型上，最后变化为智能AI
                        AIDefaultType = AG_AI_TYPE.AG_AI_DEFAULT;
                    }
                    else
                    {
                        aiModule.aiType = AIModule.AIType.AIType_AttackByHealth;
                    }
                }
                // Chooses the AI type from actionType; an action type not listed here leaves
                // aiType at the module's own default.
                if (AIDefaultType == AG_AI_TYPE.AG_AI_DEFAULT)
                {
                    if (actionType == Action.ACT_TYPE.ACT_WARRIOR || actionType == Action.ACT_TYPE.ACT_SKILL_ATTACKER)
                    {
                        aiModule.aiType = AIModule.AIType.AIType_Close_Normal;
                    }
                    else if (actionType == Action.ACT_TYPE.ACT_PRIEST)
                    {
                        aiModule.aiType = AIModule.AIType.AIType_Assistant_Normal;
                    }
                    else if (actionType == Action.ACT_TYPE.ACT_MAGE)
                    {
                        aiModule.aiType = AIModule.AIType.AIType_Range_Normal;
                    }
                    else if (actionType == Action.ACT_TYPE.ACT_ESCAPE)
                    {
                        aiModule.aiType = AIModule.AIType.AIType_Escape;
                    }
                }
                // The module is initialised after its type is set, so Init sees the final type.
                aiModule.Init(this);
            }
            aiModule.SetSkillAuto(_isAI);
        }

        public void SetActive(bool _active)
        {
            bActive = _active;
        }

        public bool IsActive()
        {
            // An agent counts as active only when it is enabled and has health above 0, so a 0 HP
            // agent is inactive even before its death is processed.
            return (health > 0 && bActive);
        }

        public Agent GetTarget()
        {
            if (myAction != null)
            {
                // The current target is the one held by the action, or null when the agent has no
                // action.
                return myAction.target;
            }
            return null;
        }

        public b2Vec2 GetCenterPosition()
        {
            return Position;
        }

        public override string ToString()
        {
            // Produces text such as "Name(7,AG_TYPE_NPC)", which identifies the agent in every log
            // line.
            return CardName + string.Format("({0},{1})", id, agentType.ToString());
        }
    }
}
