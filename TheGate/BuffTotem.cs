/*
 * A totem that, when InitBuffTotem runs, applies one buffer type to each active agent on its
 * owner's team.
 */
namespace TheGate
{
	public class BuffTotem : GObject
	{
		public BuffTotem(MainGame _game)
		{
			game = _game;
		}

		/// <summary>
		/// Reads owner and durationTime, so both must be set first: owner comes from
		/// GObject.CreateGameObject, durationTime from the caller. Agents that join later are not
		/// buffed.
		/// </summary>
		public void InitBuffTotem(GameBuffer.BF_TYPE _bufftype, float _param1, float _param2)
		{
			for (int i = 0; i < game.CurAgentList.Count; i++)
			{
				if (game.CurAgentList[i].IsActive() && game.CurAgentList[i].teamID == owner.teamID)
				{
					GameBuffer tmpBuf = GameBuffer.AddBufferToAgent(game.CurAgentList[i], _bufftype, owner, _param1, _param2, durationTime);
					if (tmpBuf != null)
					{
						tmpBuf.HaveDuration = true;
						tmpBuf.durationTime = durationTime;
					}
				}
			}
		}
	}
}
