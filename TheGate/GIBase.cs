/*
 * Base class for usable items: each subclass sets manager and skillID in its constructor, caches
 * values in Init and applies its effect in UseItem, which GameItemManager calls after a delay.
 */
using System;
namespace TheGate
{
	public class GameItem
	{
		protected GameItemManager manager;
		public int skillID;

		public static OnInitDelegate OnInitCall;

		//About Delegate
		public delegate void OnInitDelegate(GameItem _gi);

		public GameItem()
		{
			
		}

        public virtual void Init()
		{
			// The static OnInitCall hook sees every item at Init; an exception from it is logged
			// and Init still completes.
			if (OnInitCall != null)
            {
                try
                {
				    OnInitCall(this);
                }
                catch(Exception e)
                {
                    Log.LogException(e);
                }
            }
		}

		public virtual void UseItem()
		{
			
		}

        /// <summary>
        /// Each value keys one entry in GameItemManager's item table.
        /// </summary>
        public enum GI_TYPE
        {
            GI_TYPE_WATER_SKILL,
            GI_TYPE_FIRE_SKILL,
            GI_TYPE_WIND_SKILL,
            GI_TYPE_EARTH_SKILL,
            GI_TYPE_ELEMENT_ALL_SKILL,
            GI_TYPE_REVIVE,
        };
	}
}
