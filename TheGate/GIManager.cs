/*
 * Owns one GameItem per GI_TYPE and runs item use in two stages: UseItem checks and spends element
 * power at once and queues a TriggerItemNode, then Update counts each node's delay down and calls
 * the item's UseItem when it expires. Start must run first so every item caches its values in
 * Init. The element-power checks index game.elementPower by casting an EMT_TYPE to int.
 */
using System.Collections.Generic;
using System;

namespace TheGate
{
	public class GameItemManager
	{
		/// <summary>
		/// A queued use: the item type and its remaining delay in seconds.
		/// </summary>
		public class TriggerItemNode
		{
			public GameItem.GI_TYPE itemType;
			public float delayTimer;

			public TriggerItemNode(GameItem.GI_TYPE _itemType, float _delayTime)
			{
				itemType = _itemType;
				delayTimer = _delayTime;
			}
		}

		public MainGame game;
		List<TriggerItemNode> ItemTriggerList = new List<TriggerItemNode>();
		Dictionary<GameItem.GI_TYPE, GameItem> gameItemTable = new Dictionary<GameItem.GI_TYPE, GameItem>();

		public GameItemManager(MainGame _game)
		{
			game = _game;

			gameItemTable[GameItem.GI_TYPE.GI_TYPE_WATER_SKILL] = new EPWater(this);
			gameItemTable[GameItem.GI_TYPE.GI_TYPE_FIRE_SKILL] = new EPFire(this);
			gameItemTable[GameItem.GI_TYPE.GI_TYPE_WIND_SKILL] = new EPWind(this);
			gameItemTable[GameItem.GI_TYPE.GI_TYPE_EARTH_SKILL] = new EPEarth(this);
			gameItemTable[GameItem.GI_TYPE.GI_TYPE_ELEMENT_ALL_SKILL] = new EPAll(this);
			gameItemTable[GameItem.GI_TYPE.GI_TYPE_REVIVE] = new ReviveItem(this);
		}

		/// <summary>
		/// Returns 0 for a type with no item.
		/// </summary>
		public int GetItemSkillID(GameItem.GI_TYPE itemType)
		{
			if (gameItemTable.ContainsKey(itemType))
			{
				return gameItemTable[itemType].skillID;
			}

			return 0;
		}

		public bool UseItem(GameItem.GI_TYPE itemType, float delayTime)
		{
			// Returns false, spending nothing, before the game starts or for an unregistered type.
			if (game == null || game.bGameStart == false || gameItemTable.ContainsKey(itemType) == false)
				return false;

			switch (itemType)
			{
			case GameItem.GI_TYPE.GI_TYPE_WATER_SKILL:
				// A single-element item needs that element at maxElemenet or above, and using it
				// resets that element to 0.
				if (game.elementPower[(int)MainGame.EMT_TYPE.EMT_WATER] < MainGame.maxElemenet)
					return false;
				game.elementPower[(int)MainGame.EMT_TYPE.EMT_WATER] = 0;
				break;
			case GameItem.GI_TYPE.GI_TYPE_FIRE_SKILL:
				if (game.elementPower[(int)MainGame.EMT_TYPE.EMT_FIRE] < MainGame.maxElemenet)
					return false;
				game.elementPower[(int)MainGame.EMT_TYPE.EMT_FIRE] = 0;
				break;
			case GameItem.GI_TYPE.GI_TYPE_WIND_SKILL:
				if (game.elementPower[(int)MainGame.EMT_TYPE.EMT_WIND] < MainGame.maxElemenet)
					return false;
				game.elementPower[(int)MainGame.EMT_TYPE.EMT_WIND] = 0;
				break;
			case GameItem.GI_TYPE.GI_TYPE_EARTH_SKILL:
				if (game.elementPower[(int)MainGame.EMT_TYPE.EMT_EARTH] < MainGame.maxElemenet)
					return false;
				game.elementPower[(int)MainGame.EMT_TYPE.EMT_EARTH] = 0;
				break;
			case GameItem.GI_TYPE.GI_TYPE_ELEMENT_ALL_SKILL:
				// Checks every element before resetting any, so a failed check spends nothing.
				for (int i = 0; i < game.elementPower.Length; i++)
				{
					if (game.elementPower[i] < MainGame.maxElemenet)
						return false;
				}
				for (int i = 0; i < game.elementPower.Length; i++)
				{
					game.elementPower[i] = 0;
				}

				break;
			// Revive has no power cost; it clears GameEnd at once, before the queued ReviveItem
			// runs.
			case GameItem.GI_TYPE.GI_TYPE_REVIVE:
				game.GameEnd = false;
				break;
			}

			// true means queued, not applied; using the same type twice queues two nodes.
			ItemTriggerList.Add(new TriggerItemNode(itemType, delayTime));

			return true;
		}

		public void Start()
		{
			foreach (KeyValuePair<GameItem.GI_TYPE, GameItem> kvp in gameItemTable)
			{
				//初始化
				kvp.Value.Init();
			}
			// Logs indexes 0 to 3, so elementPower needs at least four entries.
			Log.WriteLine(string.Format("Start element power: Water={0} Fire={1} Wind={2} Earth={3}", game.elementPower[0], game.elementPower[1], game.elementPower[2], game.elementPower[3]));
		}

		public void Update()
		{
			int idx = 0;
			// After RemoveAt, idx is not advanced, so the node that shifts into that slot is
			// checked in the same pass.
			while (idx < ItemTriggerList.Count)
			{
				// A node fires on the first Update after its timer reaches zero or below: delay
				// 0.05 with deltaTime 0.033 goes to 0.017, then -0.016, and fires on the third
				// Update; delay 0 fires on the first.
				if (ItemTriggerList[idx].delayTimer > 0)
				{
					ItemTriggerList[idx].delayTimer -= game.deltaTime;
					idx++;
				}
				else
				{
					gameItemTable[ItemTriggerList[idx].itemType].UseItem();
					Log.WriteLine(string.Format("Use item: {0}", ItemTriggerList[idx].itemType));
					ItemTriggerList.RemoveAt(idx);
				}
			}
		}
	}
}
