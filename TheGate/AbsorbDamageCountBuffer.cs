/*
 * A timed buffer that zeroes a fixed number of health changes, ending itself after the last one.
 */
namespace TheGate
{
    public class AbsorbDamageCountBuffer : GameBuffer
    {
        int m_count;

        public AbsorbDamageCountBuffer()
        {

        }

        public override void SetBufferBaseParams(float Param1, float Param2, float _TimeParam)
        {
            // The count is truncated: Param1 2.9 allows 2 hits.
            m_count = (int)Param1;
            durationTime = _TimeParam;
            HaveDuration = true;
        }

        public float HPChange(float _delta)
        {
            // Every call returns 0, whatever the delta's sign or size, and uses up one charge.
            m_count--;
            if (m_count <= 0)
            {
                BufferEnd();
            }

            return 0;
        }
    }
}
