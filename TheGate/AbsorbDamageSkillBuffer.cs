/*
 * A timed shield with the same logic as AbsorbDamageBuffer: Param1 is the shield amount and
 * _TimeParam the lifetime.
 */
using UnityEngine;

namespace TheGate
{
	public class AbsorbDamageSkillBuffer : GameBuffer
	{
		float AbsorbDamage;

		public AbsorbDamageSkillBuffer()
		{
			
		}
		
		/// <summary>
		/// Damage beyond the shield is returned as overflow: shield 10 and delta -25 end the buffer
		/// and return -15.
		/// </summary>
		public float HPChange(float delta) {
			float ret = delta;
			if(ret < 0){
				if(AbsorbDamage > 0){
					AbsorbDamage += ret;
					
					if(AbsorbDamage <= 0){
                        BufferEnd();
                        ret = AbsorbDamage;
					}
					else{
						ret = 0;
					}
				}
			}
            
            return ret;
        }

        public override void SetBufferBaseParams(float Param1, float Param2, float _TimeParam)
        {
            AbsorbDamage = Param1;
            durationTime = _TimeParam;
            HaveDuration = true;
        }
	}
}
