/*
 * Manages status effects ("buffers") attached to game agents: GameBuffer.AddBufferToAgent checks
 * the target, builds or reuses the buffer subclass for a BF_TYPE, and stores it in the agent's
 * buffers dictionary keyed by that type. After storing, it sets caster and type, calls BufferInit
 * (which binds the owner and fires the static add hook) and then SetBufferBaseParams, which
 * subclasses use to read their parameters. Each Update call routes to DurationUpdate, which counts
 * durationTime down by owner.game.deltaTime and ends the buffer, or to ForeverUpdate for untimed
 * behaviour. BufferEnd clears IsWork and fires the static remove hook, while ClearBufferFromAgent
 * also deletes the dictionary entry.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace TheGate
{
    /// <summary>
    /// Base status effect; one instance per type per agent, with virtual hooks that subclasses
    /// override for parameters, ticking, stacking and ending.
    /// </summary>
    public class GameBuffer
    {
        /// <summary>
        /// Values are dictionary keys and are also used in arithmetic when buffers are built:
        /// related groups (1-3, 5-8, 17-20 and each L2-L5 block of four) are laid out in the same
        /// order as AttributeBuffer.AttributeType, so inserting or reordering members shifts which
        /// attribute a buffer changes.
        /// </summary>
        public enum BF_TYPE
        {
            BF_TYPE_EMPTY = 0,
            BF_TYPE_ATT_ALL_DAMAGE_SKILL = 1,
            BF_TYPE_ATT_HEAL_SKILL = 2,
            BF_TYPE_ATT_ALL_DEFEND_SKILL = 3,
            BF_TYPE_ATT_MOVE_SKILL = 4,
            BF_TYPE_ATT_WATER_DAMAGE_AURA = 5,
            BF_TYPE_ATT_FIRE_DAMAGE_AURA = 6,
            BF_TYPE_ATT_WIND_DAMAGE_AURA = 7,
            BF_TYPE_ATT_EARTH_DAMAGE_AURA = 8,
            BF_TYPE_ATT_ALL_DAMAGE_AURA = 9,
            BF_TYPE_ATT_DE_ALL_DAMAGE_AURA = 10,
            BF_TYPE_ATT_HEAL_AURA = 11,
            BF_TYPE_ATT_DE_BE_HEAL_AURA = 12,
            BF_TYPE_ATT_ALL_DEFEND_AURA = 13,
            BF_TYPE_ATT_DE_DEFEND_AURA = 14,
            BF_TYPE_ATT_MOVE_AURA = 15,
            BF_TYPE_ATT_DE_MOVE_AURA = 16,
            BF_TYPE_ATT_WATER_DEFEND_AURA = 17,
            BF_TYPE_ATT_FIRE_DEFEND_AURA = 18,
            BF_TYPE_ATT_WIND_DEFEND_AURA = 19,
            BF_TYPE_ATT_EARTH_DEFEND_AURA = 20,
            BF_TYPE_ATT_DODGE_SKILL = 21,
            BF_TYPE_ATT_LUCKY_SKILL = 22,
            BF_TYPE_ATT_RECOVER_SKILL = 23,
            BF_TYPE_LUCKY_WATER_SKILL = 24,
            BF_TYPE_LUCKY_FIRE_SKILL = 25,
            BF_TYPE_LUCKY_WIND_SKILL = 26,
            BF_TYPE_LUCKY_EARTH_SKILL = 27,
            BF_TYPE_WATER_DOT = 28,
            BF_TYPE_FIRE_DOT = 29,
            BF_TYPE_WIND_DOT = 30,
            BF_TYPE_EARTH_DOT = 31,
            BF_TYPE_SHIELD = 32,
            BF_TYPE_RAGE = 33,
            BF_TYPE_STONE_WALL = 34,
            BF_TYPE_DIZZY_FREEZE = 35,
            BF_TYPE_HEAL_BUFFER = 36,
            BF_TYPE_SLIENCE = 37,
            BF_TYPE_ENEGRY_DOT = 38,
            BF_TYPE_BLEED_DOT = 39,
            BF_TYPE_FEAR = 40,
            BF_TYPE_DEFEND_LOSE = 41,
            BF_TYPE_ENEGRY_POWER = 42,
            BF_TYPE_INVISIBILITY = 43,
            BF_TYPE_INVINCIBLE = 44,
            BF_TYPE_WATER_IMMUNITY = 45,
            BF_TYPE_FLAME_IMMUNITY = 46,
            BF_TYPE_WIND_IMMUNITY = 47,
            BF_TYPE_EARTH_IMMUNITY = 48,
            BF_TYPE_SHEEP = 49,
            BF_TYPE_COOLDOWN_AURA = 50,
            BF_TYPE_DE_COOLDOWN_AURA = 51,
            BF_TYPE_ICE_FREEZE = 52,
            BF_TYPE_EMT_POW_FIRE_DOT = 53,
            BF_TYPE_EMT_POW_WIND_ATK = 54,
            BF_TYPE_EMT_POW_EARTH_DEF = 55,
            BF_TYPE_ENEGRY_EXPLOSION = 56,
            BF_TYPE_ATT_WATER_DAMAGE_AURA_L2 = 57,
            BF_TYPE_ATT_FIRE_DAMAGE_AURA_L2 = 58,
            BF_TYPE_ATT_WIND_DAMAGE_AURA_L2 = 59,
            BF_TYPE_ATT_EARTH_DAMAGE_AURA_L2 = 60,
            BF_TYPE_ATT_WATER_DAMAGE_AURA_L3 = 61,
            BF_TYPE_ATT_FIRE_DAMAGE_AURA_L3 = 62,
            BF_TYPE_ATT_WIND_DAMAGE_AURA_L3 = 63,
            BF_TYPE_ATT_EARTH_DAMAGE_AURA_L3 = 64,
            BF_TYPE_ATT_WATER_DAMAGE_AURA_L4 = 65,
            BF_TYPE_ATT_FIRE_DAMAGE_AURA_L4 = 66,
            BF_TYPE_ATT_WIND_DAMAGE_AURA_L4 = 67,
            BF_TYPE_ATT_EARTH_DAMAGE_AURA_L4 = 68,
            BF_TYPE_ATT_WATER_DAMAGE_AURA_L5 = 69,
            BF_TYPE_ATT_FIRE_DAMAGE_AURA_L5 = 70,
            BF_TYPE_ATT_WIND_DAMAGE_AURA_L5 = 71,
            BF_TYPE_ATT_EARTH_DAMAGE_AURA_L5 = 72,
            BF_TYPE_ATT_ALL_DAMAGE_AURA_L2 = 73,
            BF_TYPE_ATT_ALL_DAMAGE_AURA_L3 = 74,
            BF_TYPE_ATT_ALL_DAMAGE_AURA_L4 = 75,
            BF_TYPE_ATT_ALL_DAMAGE_AURA_L5 = 76,
            BF_TYPE_COOLDOWN_AURA_L2 = 77,
            BF_TYPE_COOLDOWN_AURA_L3 = 78,
            BF_TYPE_COOLDOWN_AURA_L4 = 79,
            BF_TYPE_COOLDOWN_AURA_L5 = 80,
            BF_TYPE_DE_COOLDOWN_AURA_L2 = 81,
            BF_TYPE_DE_COOLDOWN_AURA_L3 = 82,
            BF_TYPE_DE_COOLDOWN_AURA_L4 = 83,
            BF_TYPE_DE_COOLDOWN_AURA_L5 = 84,
            BF_TYPE_ATTACKACTIVESKILL = 85,
            BF_TYPE_DEATHTIME = 86,
            BF_TYPE_ABSORBDAMAGECOUNT = 87,
            BF_TYPE_ABSORBSKILLDAMAGE = 88,
            BF_TYPE_IMMUNITYFROMEFFECT = 89,
            BF_TYPE_ABOVEHPPERCENTATTACKUP = 90,
            BF_TYPE_BELOWHPPERCENTATTACKUP = 91,
            BF_TYPE_DAMAGEBACK = 92,
            BF_TYPE_STEALHEALTH = 93,
            BF_TYPE_BEGOD = 94,
            BF_TYPE_DEATHEFFECT = 95,
            BF_TYPE_DAMAGE_LOSE = 96,
            BF_TYPE_LOSEHPANDADDHEALEFFECT = 97,
            BF_TYPE_LIFETIMER = 98,
            BF_TYPE_ALLMAGE_DAMAGE = 99,
            BF_TYPE_ALLWARRIOR_DEFENCE = 100,
            BF_TYPE_LESSHPMOREATTACK = 101,
            BF_TYPE_ADJUSTELEMENTEFFECT = 102,
            BF_TYPE_HEALTHLINKED = 103,
            BF_TYPE_ATT_DODGE_SKILL_L2 = 104,
            BF_TYPE_ATT_DODGE_SKILL_L3 = 105,
            BF_TYPE_ATT_DODGE_SKILL_L4 = 106,
            BF_TYPE_ATT_DODGE_SKILL_L5 = 107,
            BF_TYPE_ATT_LUCKY_SKILL_L2 = 108,
            BF_TYPE_ATT_LUCKY_SKILL_L3 = 109,
            BF_TYPE_ATT_LUCKY_SKILL_L4 = 110,
            BF_TYPE_ATT_LUCKY_SKILL_L5 = 111,
            BF_TYPE_ATT_ALL_DEFEND_AURA_L2 = 112,
            BF_TYPE_ATT_ALL_DEFEND_AURA_L3 = 113,
            BF_TYPE_ATT_ALL_DEFEND_AURA_L4 = 114,
            BF_TYPE_ATT_ALL_DEFEND_AURA_L5 = 115,
            BF_TYPE_ATT_DE_DEFEND_AURA_L2 = 116,
            BF_TYPE_ATT_DE_DEFEND_AURA_L3 = 117,
            BF_TYPE_ATT_DE_DEFEND_AURA_L4 = 118,
            BF_TYPE_ATT_DE_DEFEND_AURA_L5 = 119,
            BF_TYPE_BOSS_RAGETIMER = 999
        }

        /// <summary>
        /// Signatures of the static hooks fired when any buffer starts or ends; both receive the
        /// owning agent and the buffer itself.
        /// </summary>
        public delegate void AddBufferDelegate(Agent _owner, GameBuffer _buffer);
        public delegate void RemoveBufferDelegate(Agent _owner, GameBuffer _buffer);


        /// <summary>
        /// Set by BufferInit; a null owner makes Update mark the buffer as not working.
        /// </summary>
        public Agent owner;        	
        public GameBuffer.BF_TYPE type;

        /// <summary>
        /// True after BufferInit, false after BufferEnd or when Update finds no owner; a stored
        /// buffer with IsWork false is dormant but still occupies its type slot.
        /// </summary>
        public bool IsWork;
        public bool IsNegative;       
        /// <summary>
        /// When true and the stored buffer is still working, re-adding the same type calls
        /// StackBuffer before re-initialising.
        /// </summary>
        public bool IsStack;
        public int level = 1;   
        /// <summary>
        /// Chooses the path in Update: true counts durationTime down, false runs ForeverUpdate.
        /// </summary>
        public bool HaveDuration;
        /// <summary>
        /// Remaining time, in the same units as owner.game.deltaTime; only read when HaveDuration
        /// is true.
        /// </summary>
        public float durationTime;
        /// <summary>
        /// The fromAgent given to AddBufferToAgent, which may be null; HPChangeBuffer passes it to
        /// HealthChange as the source of each tick.
        /// </summary>
        public Agent BufferCaster;

        /// <summary>
        /// Shared by every buffer instance; BufferInit and BufferEnd invoke them, logging and
        /// swallowing any exception so a failing listener cannot stop a buffer from starting or
        /// ending.
        /// </summary>
        static public AddBufferDelegate addBufferCall;
        static public RemoveBufferDelegate removeBufferCall;

        /// <summary>
        /// Runs after BufferInit, so owner is already set when overrides use it; the base version
        /// ignores all three parameters.
        /// </summary>
        public virtual void SetBufferBaseParams(float Param1, float Param2, float _TimeParam)
        {
        }

        /// <summary>
        /// Decrements while time remains and ends once durationTime is zero or below. Example: 0.15
        /// left with deltaTime 0.1 gives 0.05, then -0.05, and only the following call ends it, so
        /// the end lands one call after time runs out.
        /// </summary>
        public virtual void DurationUpdate()
        {
            if (durationTime > 0 && owner != null)
            {
                durationTime -= owner.game.deltaTime;
            }
            else
            {
                BufferEnd();
            }
        }

        /// <summary>
        /// Per-update behaviour for buffers without a running duration; empty in the base class.
        /// </summary>
        public virtual void ForeverUpdate()
        {

        }

        /// <summary>
        /// An inactive owner sends even a timed buffer to ForeverUpdate, so its duration stops
        /// counting while the owner is inactive.
        /// </summary>
        public virtual void Update()
        {
            if (owner == null || IsWork == false)
            {
                // Keeps IsWork false once the owner is gone, so later calls return here without
                // ticking.
                IsWork = false;
                return;
            }
            if (HaveDuration == true && owner.IsActive() == true)
            {
                DurationUpdate();

            }
            else
            {
                ForeverUpdate();
            }
        }

        /// <summary>
        /// Called on every successful AddBufferToAgent, including when an existing buffer is
        /// reused, so the add hook fires again on each reapplication.
        /// </summary>
        public virtual void BufferInit(Agent _owner)
        {
            owner = _owner;
            IsWork = true;
            if (addBufferCall != null)
            {
                try
                {
                    addBufferCall(owner,this);
                }
                catch (Exception e)
                {
                    Log.LogException(e);
                }
            }
        }

        /// <summary>
        /// Called only for a stored buffer with IsStack set that is still working; the base version
        /// does nothing.
        /// </summary>
        public virtual void StackBuffer()
        {

        }

        /// <summary>
        /// Does not remove the buffer from owner.buffers; the entry stays until
        /// ClearBufferFromAgent, and a later add of the same type reuses and re-initialises it.
        /// </summary>
        public virtual void BufferEnd()
        {
            IsWork = false;
            if (removeBufferCall != null)
            {
                try
                {
                    removeBufferCall(owner,this);
                }
                catch (Exception e)
                {
                    Log.LogException(e);
                }
            }
        }

        /// <summary>
        /// Returns the applied buffer, or null when the target is null or inactive, the type is
        /// negative, the agent's CanIAddThisBuffer refuses it, or an active immunity blocks a sheep
        /// or dizzy effect.
        /// </summary>
        static public GameBuffer AddBufferToAgent(Agent ag, GameBuffer.BF_TYPE bufType,Agent fromAgent, float _Param1, float _Param2, float _TimeParam)
        {
            if (ag == null || (int)bufType < 0 || ag.IsActive() == false)
            {
                return null;
            }

            // The target agent can veto the type based on who is casting it.
            if (ag.CanIAddThisBuffer(bufType,fromAgent) == false)
            {
                return null;
            }

            //由于冰霜外圈的buff与黑暗buff的效果都是一样，为了解决这个问题，添加BF_TYPE_IMMUNITYFROMEFFECT 他来避免叠加效果。
            if (bufType == BF_TYPE.BF_TYPE_SHEEP || bufType == BF_TYPE.BF_TYPE_DIZZY_FREEZE)
            {
                ImmunityFromEffectBuffer iteImm = GetBufferFromAgent(ag, GameBuffer.BF_TYPE.BF_TYPE_IMMUNITYFROMEFFECT) as ImmunityFromEffectBuffer;
                // Only a working immunity buffer blocks; one that has ended but is still stored
                // lets the effect through.
                if (iteImm != null && iteImm.IsWork == true)
                {
                    return null;
                }
            }

            // At most one buffer per type is kept, so a repeat application updates the existing
            // instance instead of adding another.
            GameBuffer buf = GetBufferFromAgent(ag, bufType);
            if (buf != null)
            {
                // An ended buffer is not stacked; it is simply re-initialised and given new
                // parameters below.
                if (buf.IsStack && buf.IsWork == true)
                {
                    buf.StackBuffer();
                }

                switch (bufType)
                {
                    case BF_TYPE.BF_TYPE_HEAL_BUFFER:
                    case BF_TYPE.BF_TYPE_ATT_RECOVER_SKILL:
                        // Param1 arrives as a fraction of max health; for example 0.1 on an agent
                        // with 500 max health becomes 50 before SetBufferBaseParams, which
                        // HPChangeBuffer then turns into ticks of 10.
                        _Param1 *= ag.maxHealth;
                        break;
                    case BF_TYPE.BF_TYPE_BLEED_DOT:
                    case BF_TYPE.BF_TYPE_ENEGRY_DOT:
                        // Reapplying these damage-over-time types restores their duration to the
                        // new _TimeParam, whatever time was left.
                        buf.HaveDuration = true;
                        buf.durationTime = _TimeParam;
                        break;
                    case BF_TYPE.BF_TYPE_SLIENCE:
                        break;
                    default:
                        break;
                }
            } else {
                // First application of this type on the agent: the subclass and the attribute it
                // changes are chosen from the type.
                switch (bufType)
                {
                    case BF_TYPE.BF_TYPE_ATT_ALL_DAMAGE_SKILL:
                    case BF_TYPE.BF_TYPE_ATT_HEAL_SKILL:
                    case BF_TYPE.BF_TYPE_ATT_ALL_DEFEND_SKILL:            
                        buf = new AttributeBuffer();
                        (buf as AttributeBuffer).attribute[0] = (AttributeBuffer.AttributeType)((int)AttributeBuffer.AttributeType.ATT_ALL_DAMAGE + ((int)bufType - 1));
                        break;
                    case BF_TYPE.BF_TYPE_ATT_WATER_DAMAGE_AURA:
                    case BF_TYPE.BF_TYPE_ATT_FIRE_DAMAGE_AURA:
                    case BF_TYPE.BF_TYPE_ATT_WIND_DAMAGE_AURA:
                    case BF_TYPE.BF_TYPE_ATT_EARTH_DAMAGE_AURA:
                        buf = new AttributeBuffer();
                        (buf as AttributeBuffer).attribute[0] = (AttributeBuffer.AttributeType)((int)AttributeBuffer.AttributeType.ATT_WATER_DAMAGE + (int)(bufType - 5));
                        break;
                    case BF_TYPE.BF_TYPE_ATT_WATER_DAMAGE_AURA_L2:
                    case BF_TYPE.BF_TYPE_ATT_FIRE_DAMAGE_AURA_L2:
                    case BF_TYPE.BF_TYPE_ATT_WIND_DAMAGE_AURA_L2:
                    case BF_TYPE.BF_TYPE_ATT_EARTH_DAMAGE_AURA_L2:
                        buf = new AttributeBuffer();
                        (buf as AttributeBuffer).attribute[0] = (AttributeBuffer.AttributeType)((int)AttributeBuffer.AttributeType.ATT_WATER_DAMAGE + (int)(bufType - BF_TYPE.BF_TYPE_ATT_WATER_DAMAGE_AURA_L2));
                        break;
                    case BF_TYPE.BF_TYPE_ATT_WATER_DAMAGE_AURA_L3:
                    case BF_TYPE.BF_TYPE_ATT_FIRE_DAMAGE_AURA_L3:
                    case BF_TYPE.BF_TYPE_ATT_WIND_DAMAGE_AURA_L3:
                    case BF_TYPE.BF_TYPE_ATT_EARTH_DAMAGE_AURA_L3:
                        buf = new AttributeBuffer();
                        (buf as AttributeBuffer).attribute[0] = (AttributeBuffer.AttributeType)((int)AttributeBuffer.AttributeType.ATT_WATER_DAMAGE + (int)(bufType - BF_TYPE.BF_TYPE_ATT_WATER_DAMAGE_AURA_L3));
                        break;
                    case BF_TYPE.BF_TYPE_ATT_WATER_DAMAGE_AURA_L4:
                    case BF_TYPE.BF_TYPE_ATT_FIRE_DAMAGE_AURA_L4:
                    case BF_TYPE.BF_TYPE_ATT_WIND_DAMAGE_AURA_L4:
                    case BF_TYPE.BF_TYPE_ATT_EARTH_DAMAGE_AURA_L4:
                        buf = new AttributeBuffer();
                        (buf as AttributeBuffer).attribute[0] = (AttributeBuffer.AttributeType)((int)AttributeBuffer.AttributeType.ATT_WATER_DAMAGE + (int)(bufType - BF_TYPE.BF_TYPE_ATT_WATER_DAMAGE_AURA_L4));
                        break;
                    case BF_TYPE.BF_TYPE_ATT_WATER_DAMAGE_AURA_L5:
                    case BF_TYPE.BF_TYPE_ATT_FIRE_DAMAGE_AURA_L5:
                    case BF_TYPE.BF_TYPE_ATT_WIND_DAMAGE_AURA_L5:
                    case BF_TYPE.BF_TYPE_ATT_EARTH_DAMAGE_AURA_L5:
                        buf = new AttributeBuffer();
                        (buf as AttributeBuffer).attribute[0] = (AttributeBuffer.AttributeType)((int)AttributeBuffer.AttributeType.ATT_WATER_DAMAGE + (int)(bufType - BF_TYPE.BF_TYPE_ATT_WATER_DAMAGE_AURA_L5));
                        break;
                    // All these types change the same attribute; what sets them apart is their
                    // separate dictionary key and the parameters passed in.
                    case BF_TYPE.BF_TYPE_ATT_ALL_DAMAGE_AURA:
                    case BF_TYPE.BF_TYPE_ATT_DE_ALL_DAMAGE_AURA:
                    case BF_TYPE.BF_TYPE_ENEGRY_POWER:
                    case BF_TYPE.BF_TYPE_EMT_POW_WIND_ATK:
                    case BF_TYPE.BF_TYPE_ATT_ALL_DAMAGE_AURA_L2:
                    case BF_TYPE.BF_TYPE_ATT_ALL_DAMAGE_AURA_L3:
                    case BF_TYPE.BF_TYPE_ATT_ALL_DAMAGE_AURA_L4:
                    case BF_TYPE.BF_TYPE_ATT_ALL_DAMAGE_AURA_L5:
                    case BF_TYPE.BF_TYPE_DAMAGE_LOSE:
                        buf = new AttributeBuffer();
                        (buf as AttributeBuffer).attribute[0] = AttributeBuffer.AttributeType.ATT_ALL_DAMAGE;
                        break;
                    case BF_TYPE.BF_TYPE_ATT_HEAL_AURA:
                        buf = new AttributeBuffer();
                        (buf as AttributeBuffer).attribute[0] = AttributeBuffer.AttributeType.ATT_HEALTH;
                        break;
                    case BF_TYPE.BF_TYPE_ATT_DE_BE_HEAL_AURA:
                        buf = new AttributeBuffer();
                        (buf as AttributeBuffer).attribute[0] = AttributeBuffer.AttributeType.ATT_BE_HEALED;
                        break;
                    case BF_TYPE.BF_TYPE_ATT_ALL_DEFEND_AURA:
                    case BF_TYPE.BF_TYPE_ATT_DE_DEFEND_AURA:
                    case BF_TYPE.BF_TYPE_DEFEND_LOSE:
                    case BF_TYPE.BF_TYPE_EMT_POW_EARTH_DEF:
                        buf = new AttributeBuffer();
                        (buf as AttributeBuffer).attribute[0] = AttributeBuffer.AttributeType.ATT_ALL_DEFEND;
                        break;
                    case BF_TYPE.BF_TYPE_ATT_MOVE_SKILL:
                    case BF_TYPE.BF_TYPE_ATT_MOVE_AURA:
                    case BF_TYPE.BF_TYPE_ATT_DE_MOVE_AURA:
                        buf = new AttributeBuffer();
                        (buf as AttributeBuffer).attribute[0] = AttributeBuffer.AttributeType.ATT_MOVE;
                        break;
                    case BF_TYPE.BF_TYPE_ATT_WATER_DEFEND_AURA:
                    case BF_TYPE.BF_TYPE_ATT_FIRE_DEFEND_AURA:
                    case BF_TYPE.BF_TYPE_ATT_WIND_DEFEND_AURA:
                    case BF_TYPE.BF_TYPE_ATT_EARTH_DEFEND_AURA:
                        buf = new AttributeBuffer();
                        (buf as AttributeBuffer).attribute[0] = (AttributeBuffer.AttributeType)((int)AttributeBuffer.AttributeType.ATT_WATER_DEFEND + (int)(bufType - BF_TYPE.BF_TYPE_ATT_WATER_DEFEND_AURA));
                        break;
                    case BF_TYPE.BF_TYPE_ATT_DODGE_SKILL:
                    case BF_TYPE.BF_TYPE_ATT_DODGE_SKILL_L2:
                    case BF_TYPE.BF_TYPE_ATT_DODGE_SKILL_L3:
                    case BF_TYPE.BF_TYPE_ATT_DODGE_SKILL_L4:
                    case BF_TYPE.BF_TYPE_ATT_DODGE_SKILL_L5:
                        buf = new AttributeBuffer();
                        (buf as AttributeBuffer).attribute[0] = AttributeBuffer.AttributeType.ATT_DODGE;
                        break;
                    case BF_TYPE.BF_TYPE_ATT_LUCKY_SKILL:
                    case BF_TYPE.BF_TYPE_ATT_LUCKY_SKILL_L2:
                    case BF_TYPE.BF_TYPE_ATT_LUCKY_SKILL_L3:
                    case BF_TYPE.BF_TYPE_ATT_LUCKY_SKILL_L4:
                    case BF_TYPE.BF_TYPE_ATT_LUCKY_SKILL_L5:
                        buf = new AttributeBuffer();
                        (buf as AttributeBuffer).attribute[0] = AttributeBuffer.AttributeType.ATT_CIRT;
                        break;
                    case BF_TYPE.BF_TYPE_ENEGRY_DOT:
                    case BF_TYPE.BF_TYPE_BLEED_DOT:
                        // Timed types: HaveDuration is set here because HPChangeBuffer's own
                        // parameter setup does not set it.
                        buf = new HPChangeBuffer();
                        buf.HaveDuration = true;
                        buf.durationTime = _TimeParam;
                        break;
                    case BF_TYPE.BF_TYPE_HEAL_BUFFER:
                    case BF_TYPE.BF_TYPE_ATT_RECOVER_SKILL:
                        buf = new HPChangeBuffer();
                        // Same max-health scaling as on reapplication, so the first and later
                        // applications read Param1 the same way.
                        _Param1 *= ag.maxHealth;
                        break;
                    case BF_TYPE.BF_TYPE_LUCKY_WATER_SKILL:
                    case BF_TYPE.BF_TYPE_LUCKY_FIRE_SKILL:
                    case BF_TYPE.BF_TYPE_LUCKY_WIND_SKILL:
                    case BF_TYPE.BF_TYPE_LUCKY_EARTH_SKILL:
                        buf = new DotAttackBuffer();
                        break;
                    case BF_TYPE.BF_TYPE_WATER_DOT:
                    case BF_TYPE.BF_TYPE_FIRE_DOT:
                    case BF_TYPE.BF_TYPE_WIND_DOT:
                    case BF_TYPE.BF_TYPE_EARTH_DOT:
                    case BF_TYPE.BF_TYPE_EMT_POW_FIRE_DOT:
                        // No duration is set for these, so they tick through ForeverUpdate until
                        // ended or cleared.
                        buf = new HPChangeBuffer();
                        break;
                    case BF_TYPE.BF_TYPE_SHIELD:
                        buf = new AbsorbDamageBuffer();
                        break;
                    case BF_TYPE.BF_TYPE_STONE_WALL:
                        buf = new AttributeBuffer();
                        (buf as AttributeBuffer).attribute[0] = AttributeBuffer.AttributeType.ATT_DEDAMAGE;
                        break;
                    case BF_TYPE.BF_TYPE_RAGE:
                        // The only case here that fills two attribute slots.
                        buf = new AttributeBuffer();
                        (buf as AttributeBuffer).attribute[0] = AttributeBuffer.AttributeType.ATT_ALL_DAMAGE;
                        (buf as AttributeBuffer).attribute[1] = AttributeBuffer.AttributeType.ATT_ALL_DEFEND;
                        break;
                    case BF_TYPE.BF_TYPE_DIZZY_FREEZE:
                    case BF_TYPE.BF_TYPE_ICE_FREEZE:
                        buf = new DizzyBuffer();
                        break;
                    case BF_TYPE.BF_TYPE_SLIENCE:
                        buf = new SlienceBuffer();
                        break;
                    case BF_TYPE.BF_TYPE_FEAR:
                        buf = new FearBuffer();
                        break;
                    case BF_TYPE.BF_TYPE_SHEEP:
                        buf = new SheepBuffer();
                        break;
                    case BF_TYPE.BF_TYPE_INVISIBILITY:
                        buf = new InvisbilityBuffer();
                        break;
                    case BF_TYPE.BF_TYPE_COOLDOWN_AURA:
                    case BF_TYPE.BF_TYPE_COOLDOWN_AURA_L2:
                    case BF_TYPE.BF_TYPE_COOLDOWN_AURA_L3:
                    case BF_TYPE.BF_TYPE_COOLDOWN_AURA_L4:
                    case BF_TYPE.BF_TYPE_COOLDOWN_AURA_L5:
                        buf = new AttributeBuffer();
                        (buf as AttributeBuffer).attribute[0] = AttributeBuffer.AttributeType.ATT_COOLDOWN;
                        break;
                    case BF_TYPE.BF_TYPE_DE_COOLDOWN_AURA:
                    case BF_TYPE.BF_TYPE_DE_COOLDOWN_AURA_L2:
                    case BF_TYPE.BF_TYPE_DE_COOLDOWN_AURA_L3:
                    case BF_TYPE.BF_TYPE_DE_COOLDOWN_AURA_L4:
                    case BF_TYPE.BF_TYPE_DE_COOLDOWN_AURA_L5:
                        // Uses the same attribute as the cooldown auras above; only the type key
                        // differs.
                        buf = new AttributeBuffer();
                        (buf as AttributeBuffer).attribute[0] = AttributeBuffer.AttributeType.ATT_COOLDOWN;
                        break;
                    case BF_TYPE.BF_TYPE_ENEGRY_EXPLOSION:
                        buf = new EnegryExplosion();  
                        break;
                    case BF_TYPE.BF_TYPE_BOSS_RAGETIMER:
                        buf = new BossTimerBuffer();
                        break;
                    case BF_TYPE.BF_TYPE_ATTACKACTIVESKILL:
                        buf = new SkillAttackBuffer();
                        break;
                    case BF_TYPE.BF_TYPE_ABSORBDAMAGECOUNT:
                        buf = new AbsorbDamageCountBuffer();
                        break;
                    case BF_TYPE.BF_TYPE_ABSORBSKILLDAMAGE:
                        buf = new AbsorbDamageSkillBuffer();
                        break;
                    case BF_TYPE.BF_TYPE_IMMUNITYFROMEFFECT:
                        buf = new ImmunityFromEffectBuffer();
                        break;
                    case BF_TYPE.BF_TYPE_ABOVEHPPERCENTATTACKUP:
                    case BF_TYPE.BF_TYPE_BELOWHPPERCENTATTACKUP:
                        buf = new HPPercentAttackUpBuffer();
                        break;
                    case BF_TYPE.BF_TYPE_BEGOD:
                        buf = new BeGodBuffer();
                        break;
                    case BF_TYPE.BF_TYPE_DAMAGEBACK:
                        buf = new DamageBackBuffer();
                        break;
                    case BF_TYPE.BF_TYPE_STEALHEALTH:
                        buf = new StealHealthBuffer();
                        break;
                    case BF_TYPE.BF_TYPE_DEATHEFFECT:
                        buf = new DeathBuffer();
                        // Also recorded in the agent's deatheffectbuffers list; this runs only on
                        // creation, so reapplying the type does not add it to the list twice.
                        ag.deatheffectbuffers.Add(buf as DeathBuffer);
                        break;
                    case BF_TYPE.BF_TYPE_LIFETIMER:
                        buf = new LifeTimerBuffer();
                        break;
                    case BF_TYPE.BF_TYPE_LESSHPMOREATTACK:
                        // Shares its class with the HP-percent attack types, which read their
                        // threshold and bound from the parameters.
                        buf = new HPPercentAttackUpBuffer();
                        break;
                    case BF_TYPE.BF_TYPE_ADJUSTELEMENTEFFECT:
                        buf = new AdjustElementEffectBuffer();
                        break;
                    case BF_TYPE.BF_TYPE_HEALTHLINKED:
                        buf = new LinkedHealthBuffer();
                        break;
                    default:
                        // Types without a case, such as the immunities or BF_TYPE_INVINCIBLE, get
                        // a plain buffer with no behaviour of its own; its presence and IsWork
                        // flag are what the rest of the game can check.
                        buf = new GameBuffer();
                        break;
                }
                // Only new buffers are stored; a reused one is already in the dictionary under
                // this key.
                ag.buffers[bufType] = buf;
            }

            // Caster and type are set before BufferInit so the add hook sees them, and parameters
            // come after it so overrides can use owner.
            buf.BufferCaster = fromAgent;
            buf.type = bufType;
            buf.BufferInit(ag);
            buf.SetBufferBaseParams(_Param1, _Param2, _TimeParam);
            // Logs the target, the type and the caster's id, or -1 when there is no caster.
            Log.WriteLine(" " + ag.ToString() + " Add buffer " + bufType.ToString() + " from " + (fromAgent == null? -1 : fromAgent.id));
            return buf;
        }

        /// <summary>
        /// Returns the stored buffer even if it has ended, so callers that care check IsWork, as
        /// AddBufferToAgent does for immunity.
        /// </summary>
        static public GameBuffer GetBufferFromAgent(Agent ag, GameBuffer.BF_TYPE bufType)
        {
            if (ag == null || (int)bufType < 0)
            {
                return null;
            }

            if (ag.buffers.ContainsKey(bufType))
            {
                return ag.buffers[bufType];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns true when an entry for the type existed and was removed, false for a null agent,
        /// a negative type or no entry.
        /// </summary>
        static public bool ClearBufferFromAgent(Agent ag, GameBuffer.BF_TYPE bufType)
        {
            if (ag == null || (int)bufType < 0)
            {
                return false;
            }
            if (ag.buffers.ContainsKey(bufType))
            {
                GameBuffer buf = ag.buffers[bufType];
                // Ending only a working buffer keeps the remove hook from firing a second time for
                // one that already ended.
                if (buf.IsWork)
                {
                    buf.BufferEnd();
                }
                ag.buffers.Remove(bufType);
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Changes the owner's health by a fixed amount at a fixed interval, either for a set time or
    /// until it ends.
    /// </summary>
    public class HPChangeBuffer : GameBuffer
    {
        /// <summary>
        /// Amount passed to HealthChange per tick, derived from Param1.
        /// </summary>
        public int delta;
        public MainGame.EMT_TYPE elementType;

        /// <summary>
        /// Interval between ticks, and time left until the next tick; both hold placeholders until
        /// SetBufferBaseParams runs.
        /// </summary>
        private float dTime = 100.0f;
        private float curTime = 100.0f;

        public override void SetBufferBaseParams(float Param1, float Param2, float _TimeParam)
        {
			// Both the amount and the interval are one fifth of the totals, giving five ticks over
			// _TimeParam. Example: Param1 50 and _TimeParam 5 give ticks of 10 every 1 time unit;
			// the int cast truncates, so Param1 12 gives ticks of 2.
			delta = (int)(Param1*0.2f) ;
			dTime = _TimeParam*0.2f;
            // Param2 carries the element as a number and is cast to MainGame.EMT_TYPE.
            elementType = (MainGame.EMT_TYPE)((int)(Param2));
            // The first tick comes only after one full interval, not at once.
            curTime = dTime;
        }

        public override void ForeverUpdate()
        {
            base.ForeverUpdate();
            // When the countdown reaches zero it resets to the full interval and ticks once; any
            // overshoot is discarded, so with large frame steps ticks drift later.
            if (curTime > 0)
            {
                curTime -= owner.game.deltaTime;
            }
            else
            {
                curTime = dTime;
                // Passes the caster as source and the hurt type AG_HURT_TRUTHDAMAGE with each
                // tick's amount and element.
                owner.HealthChange(delta, BufferCaster, elementType, Agent.AG_HURT_TYPE.AG_HURT_TRUTHDAMAGE);
            }


        }
        

        /// <summary>
        /// Same tick logic as ForeverUpdate, run before the base countdown, so the update in which
        /// the duration ends can still apply one last tick.
        /// </summary>
        public override void DurationUpdate()
        {
            if (curTime > 0)
            {
                curTime -= owner.game.deltaTime;
            }
            else
            {
                curTime = dTime;
                owner.HealthChange(delta, BufferCaster, elementType, Agent.AG_HURT_TYPE.AG_HURT_TRUTHDAMAGE);
            }
            base.DurationUpdate();
        }
    }

    /// <summary>
    /// Holds an HP-percentage threshold and a damage bound, read from Param1 and Param2, for the
    /// HP-based attack-up buffer types.
    /// </summary>
    public class HPPercentAttackUpBuffer : GameBuffer
    {
        public float PercentThresold = 0.5f;

        public float DamageBound = 1.0f;

        public override void SetBufferBaseParams(float Param1, float Param2, float _TimeParam)
        {
            PercentThresold = Param1;
            DamageBound = Param2;
            // Only durationTime is set; HaveDuration keeps its value, and Update consults that
            // flag to decide whether the time is counted down.
            durationTime = _TimeParam;
        }

    }

    /// <summary>
    /// Timed marker; while it is working, AddBufferToAgent turns away BF_TYPE_SHEEP and
    /// BF_TYPE_DIZZY_FREEZE on the same agent.
    /// </summary>
    public class ImmunityFromEffectBuffer : GameBuffer
    {
        public override void SetBufferBaseParams(float Param1, float Param2, float _TimeParam)
        {
            durationTime = _TimeParam;
            HaveDuration = true;
        }
    }
    /// <summary>
    /// Timed effect that hides its owner and clears enemy AI animosity toward it, then undoes both
    /// when it ends.
    /// </summary>
    class InvisbilityBuffer: GameBuffer
    {
        public override void SetBufferBaseParams(float Param1, float Param2, float _TimeParam)
        {
            durationTime = _TimeParam;
            HaveDuration = true;
            // Sets both owner flags on start; BufferEnd clears both, so they stay paired.
            owner.hidden = true;
            owner.sackless = true;
            // Only agents on another team that have an AI module are changed; allies and agents
            // without AI are left alone.
            for (int i = 0; i < owner.game.CurAgentList.Count; i++)
            {
                Agent ag = owner.game.CurAgentList[i];
                if (ag.teamID != owner.teamID && ag.aiModule != null)
                {
                    ag.aiModule.RemoveAnimosity(owner);
                }
            }
        }

        /// <summary>
        /// The base call runs first, so the remove hook fires while the owner is still flagged
        /// hidden.
        /// </summary>
        public override void BufferEnd()
        {
            base.BufferEnd();
            owner.hidden = false;
            owner.sackless = false;
            for (int i = 0; i < owner.game.CurAgentList.Count; i++)
            {
                Agent ag = owner.game.CurAgentList[i];
                if (ag.teamID != owner.teamID && ag.aiModule != null)
                {
                    // Restores each enemy AI's animosity toward the owner with a value of 0.
                    ag.aiModule.ChangeAnimosity(owner, 0);
                }
            }
        }

    }
}
