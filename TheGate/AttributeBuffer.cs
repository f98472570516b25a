/*
 * Applies up to two stat bonuses to the owner agent and takes them back off when the buffer ends.
 * Each slot pairs a stat kind in attribute with an amount in Bound at the same index.
 * SetBufferBaseParams adds the full amounts on its first call. On later calls it only raises the
 * bonus, and only by the difference, when the new amounts are stronger. BufferEnd subtracts
 * whatever Bound holds and clears alreadyInit, so the next SetBufferBaseParams applies full
 * amounts again. The switches read attribute, which this class only sets to ATT_NOTHING in the
 * constructor, so slot kinds must be assigned before SetBufferBaseParams runs.
 */
using System;
using Foundation;
using UnityEngine;

namespace TheGate
{
    public class AttributeBuffer : GameBuffer
    {
        /// <summary>
        /// Each value except ATT_NOTHING selects one owner field in the switches below;
        /// ATT_NOTHING, and any value with no case, changes nothing in either switch.
        /// </summary>
        public enum AttributeType
        {
            ATT_NOTHING = 0,//无属性
            ATT_WATER_DAMAGE = 1,//水 加伤害
            ATT_FIRE_DAMAGE = 2,//火 加伤害
            ATT_WIND_DAMAGE = 3,//风 加伤害
            ATT_EARTH_DAMAGE = 4,//土 加伤害
            ATT_ALL_DAMAGE = 5,//所有伤害 加伤害
            ATT_HEALTH = 6,// 加血
            ATT_ALL_DEFEND = 7,//防御(小兵和首领没有防御力 所以首领减伤比小兵低 指的其实就是小兵能被减伤多少)
            ATT_MOVE = 8,// 移速
            ATT_BE_HEALED = 9,//被治疗
            ATT_DODGE = 10,//闪避
            ATT_CIRT = 11,//暴击
            ATT_WATER_DEFEND = 12,// 加水防
            ATT_FIRE_DEFEND = 13,//  加火防
            ATT_WIND_DEFEND = 14,// 加风防
            ATT_EARTH_DEFEND = 15,//  加土防
            ATT_DEDAMAGE=16,//减伤
            /// <summary>
            /// With no explicit value, this follows ATT_DEDAMAGE and is 17.
            /// </summary>
            ATT_COOLDOWN,//冷却
        }

        /// <summary>
        /// Chooses between the full-application branch and the stronger-only branch in
        /// SetBufferBaseParams; it is set to true after each application and back to false in
        /// BufferEnd.
        /// </summary>
        public bool alreadyInit = false;    //说明已经算过一次属性了
        public AttributeType[] attribute = new AttributeType[2];
        /// <summary>
        /// Holds the total currently added to the owner for each slot, which is exactly what
        /// BufferEnd subtracts.
        /// </summary>
        public float[] Bound = new float[2];

        public AttributeBuffer()
        {
            Bound[0] = 0;
            Bound[1] = 0;
            attribute[0] = AttributeType.ATT_NOTHING;
            attribute[1] = AttributeType.ATT_NOTHING;
        }

        override public void SetBufferBaseParams(float Param1, float Param2, float _TimeParam)
        {
            // Starts as zeros, so when an already applied buffer is not stronger, the switch below
            // adds 0 and the owner stays unchanged.
            float[] boundchange = new float[2];
            if (!alreadyInit)
            {
                Bound[0] = Param1;
                Bound[1] = Param2;
                boundchange[0] = Bound[0];
                boundchange[1] = Bound[1];
            }
            else if (alreadyInit)
            {
                // The new amounts count as stronger only if neither magnitude is smaller and at
                // least one is strictly larger. Absolute values are compared, so negative amounts
                // compare by size. For example, with Bound {0.1, 0.2}, the params {0.15, 0.2} pass
                // and the change is {0.05, 0}. The params {0.3, 0.1} fail because 0.1 is below
                // 0.2, so nothing changes.
                if (Math.Abs(Param1) > Math.Abs(Bound[0]) && Math.Abs(Param2) >= Math.Abs(Bound[1]) ||
                    Math.Abs(Param2) > Math.Abs(Bound[1]) && Math.Abs(Param1) >= Math.Abs(Bound[0]))
                {
                    // Only the delta is added, so the owner's total stays equal to the new Bound:
                    // 0.1 added first plus 0.05 now gives 0.15.
                    boundchange[0] = Param1 - Bound[0];
                    boundchange[1] = Param2 - Bound[1];
                    Bound[0] = Param1;
                    Bound[1] = Param2;
                }
            }

            // Adds each slot's change to the owner field its attribute selects; the case list must
            // match the one in BufferEnd so that everything added is later removed.
            for (int i = 0; i < 2; ++i)
            {
                switch (attribute[i])
                {
                    case AttributeType.ATT_WATER_DAMAGE:
                        owner.elementBound[(int)MainGame.EMT_TYPE.EMT_WATER] += boundchange[i];
                        break;
                    case AttributeType.ATT_FIRE_DAMAGE:
                        owner.elementBound[(int)MainGame.EMT_TYPE.EMT_FIRE] += boundchange[i];
                        break;
                    case AttributeType.ATT_WIND_DAMAGE:
                        owner.elementBound[(int)MainGame.EMT_TYPE.EMT_WIND] += boundchange[i];
                        break;
                    case AttributeType.ATT_EARTH_DAMAGE:
                        owner.elementBound[(int)MainGame.EMT_TYPE.EMT_EARTH] += boundchange[i];
                        break;
                    case AttributeType.ATT_ALL_DAMAGE:
                        // ATT_ALL_DAMAGE raises both the physical and the magic damage bonus by
                        // the same amount.
                        owner.PhyDamgeBound += boundchange[i];
                        owner.MagDamgeBound += boundchange[i];
                        break;
                    case AttributeType.ATT_HEALTH:
                        owner.HealBound += boundchange[i];
                        break;
                    case AttributeType.ATT_ALL_DEFEND:
                        owner.DefendBound += boundchange[i];
                        break;
                    case AttributeType.ATT_MOVE:
                        owner.SpeedAddBound += boundchange[i];
                        break;
                    case AttributeType.ATT_BE_HEALED:
                        owner.HealCatchBound += boundchange[i];
                        break;
                    case AttributeType.ATT_DODGE:
                        owner.DodgeBound += boundchange[i];
                        break;
                    case AttributeType.ATT_CIRT:
                        owner.CritBound += boundchange[i];
                        break;
                    case AttributeType.ATT_WATER_DEFEND:
                        owner.elementDefendBound[(int)MainGame.EMT_TYPE.EMT_WATER] += boundchange[i];
                        break;
                    case AttributeType.ATT_FIRE_DEFEND:
                        owner.elementDefendBound[(int)MainGame.EMT_TYPE.EMT_FIRE] += boundchange[i];
                        break;
                    case AttributeType.ATT_WIND_DEFEND:
                        owner.elementDefendBound[(int)MainGame.EMT_TYPE.EMT_WIND] += boundchange[i];
                        break;
                    case AttributeType.ATT_EARTH_DEFEND:
                         owner.elementDefendBound[(int)MainGame.EMT_TYPE.EMT_EARTH] += boundchange[i];
                        break;
                    case AttributeType.ATT_DEDAMAGE:
                        owner.DeDamageBound += boundchange[i];
                        break;
                    case AttributeType.ATT_COOLDOWN:
                        owner.CooldownBound += boundchange[i];
                        break;
                }
            }

            // Set only after applying, so the first call always takes the full-application branch.
            alreadyInit = true;
        }

        /// <summary>
        /// Ends the buffer once its caster exists and is no longer active; a null caster never ends
        /// it here.
        /// </summary>
        override public void ForeverUpdate()
        {
            base.ForeverUpdate();
            if (BufferCaster != null && BufferCaster.IsActive() == false)
            {
                BufferEnd();
            }
        }

        override public void BufferEnd()
        {
            base.BufferEnd();
            // Mirrors the apply switch but subtracts Bound. Bound equals the sum of every change
            // added (for example 0.1 + 0.05 = 0.15), so this returns each owner field to its value
            // before the buffer.
            for (int i = 0; i < 2; ++i)
            {
                switch (attribute[i])
                {
                    case AttributeType.ATT_WATER_DAMAGE:
                        owner.elementBound[(int)MainGame.EMT_TYPE.EMT_WATER] -= Bound[i];
                        break;
                    case AttributeType.ATT_FIRE_DAMAGE:
                        owner.elementBound[(int)MainGame.EMT_TYPE.EMT_FIRE] -= Bound[i];
                        break;
                    case AttributeType.ATT_WIND_DAMAGE:
                        owner.elementBound[(int)MainGame.EMT_TYPE.EMT_WIND] -= Bound[i];
                        break;
                    case AttributeType.ATT_EARTH_DAMAGE:
                        owner.elementBound[(int)MainGame.EMT_TYPE.EMT_EARTH] -= Bound[i];
                        break;
                    case AttributeType.ATT_ALL_DAMAGE:
                        owner.PhyDamgeBound -= Bound[i];
                        owner.MagDamgeBound -= Bound[i];
                        break;
                    case AttributeType.ATT_HEALTH:
                        owner.HealBound -= Bound[i];
                        break;
                    case AttributeType.ATT_ALL_DEFEND:
                        owner.DefendBound -= Bound[i];
                        break;
                    case AttributeType.ATT_MOVE:
                        owner.SpeedAddBound -= Bound[i];
                        break;
                    case AttributeType.ATT_BE_HEALED:
                        owner.HealCatchBound -= Bound[i];
                        break;
                    case AttributeType.ATT_DODGE:
                        owner.DodgeBound -= Bound[i];
                        break;
                    case AttributeType.ATT_CIRT:
                        owner.CritBound -= Bound[i];
                        break;
                    case AttributeType.ATT_WATER_DEFEND:
                        owner.elementDefendBound[(int)MainGame.EMT_TYPE.EMT_WATER] -= Bound[i];
                        break;
                    case AttributeType.ATT_FIRE_DEFEND:
                        owner.elementDefendBound[(int)MainGame.EMT_TYPE.EMT_FIRE] -= Bound[i];
                        break;
                    case AttributeType.ATT_WIND_DEFEND:
                        owner.elementDefendBound[(int)MainGame.EMT_TYPE.EMT_WIND] -= Bound[i];
                        break;
                    case AttributeType.ATT_EARTH_DEFEND:
                        owner.elementDefendBound[(int)MainGame.EMT_TYPE.EMT_EARTH] -= Bound[i];
                        break;
                    case AttributeType.ATT_DEDAMAGE:
                        owner.DeDamageBound -= Bound[i];
                        break;
                    case AttributeType.ATT_COOLDOWN:
                        owner.CooldownBound -= Bound[i];
                        break;
                }
            }
            // Resetting this makes a later SetBufferBaseParams overwrite Bound and add the full
            // amounts, rather than compare them against the removed ones.
            alreadyInit = false;
        }
    }
}
