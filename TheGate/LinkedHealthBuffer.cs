/*
 * Links the owner to its current teammates, so that a damage value passed to TriggerBuffer is
 * scaled and applied to each of them as AG_HURT_TRUTHDAMAGE. The teammate list is gathered once,
 * when the parameters are set, and owner must already be set by then.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

namespace TheGate
{
    public class LinkedHealthBuffer : GameBuffer
    {
        // linked damage percent.
        private float m_damageadjust;

        private List<Agent> m_linkedagens = new List<Agent>();
        public LinkedHealthBuffer()
            : base()
        {

        }

        public override void BufferInit(Agent _owner)
        {
            base.BufferInit(_owner);
        }

        public override void BufferEnd()
        {
            base.BufferEnd();
        }

        public override void SetBufferBaseParams(float Param1, float Param2, float _TimeParam)
        {
            m_damageadjust = Param1;
            durationTime = _TimeParam;
            HaveDuration = true;

            //寻找其它队友，产生链接。
            foreach (Agent _friend in owner.game.CurAgentList)
            {
                if (_friend != owner && _friend.teamID == owner.teamID)
                {
                    m_linkedagens.Add(_friend);
                }
            }
        }

        /// <summary>
        /// Scales by m_damageadjust and truncates toward zero: a delta of 150 with 0.2 gives 30,
        /// and 25 with 0.5 gives 12.
        /// </summary>
        public void TriggerBuffer(float _delta, Agent _sourceagent, MainGame.EMT_TYPE _elementtype)
        {
            //根据伤害参数，施加伤害
            int _adjustdmg = (int)(_delta * m_damageadjust);

            //遍历链接的队友，施加伤害
            foreach (Agent _friend in m_linkedagens)
            {
                // Links are kept after a teammate dies, so each one is checked for null and
                // activity before it takes damage.
                if (_friend != null && _friend.IsActive())
                {
                    _friend.HealthChange(_adjustdmg, _sourceagent, _elementtype, Agent.AG_HURT_TYPE.AG_HURT_TRUTHDAMAGE);
                }
            }
        }
    }
}
