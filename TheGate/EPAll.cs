/*
 * Element item with skill id 114301 whose use adds nothing beyond GameItem's base behavior.
 */
namespace TheGate
{
	public class EPAll : GameItem
	{
		public EPAll(GameItemManager _manager)
		{
			manager = _manager;
			skillID = 114301;
		}

		public override void Init()
		{
			base.Init();
		}

		public override void UseItem()
		{
			base.UseItem();
		}
	}
}
