/*
 * GObject is the base for spawned world objects: CreateGameObject builds the subclass for a
 * GO_TYPE, sets owner and type, then calls Init, which registers the object in game.ObjList, gives
 * it an id and fires the static create hook. Each frame, Update routes to DurationUpdate for timed
 * objects or to ForeverUpdate otherwise. Destroy only sets needDestroy and fires the destroy hook;
 * the object stays in ObjList. Subclasses add their own Init* method, which the caller runs after
 * CreateGameObject returns.
 */
using System;

namespace TheGate
{
	public class GObject
	{
		public enum eDestroyStyle
		{
			eDestroyStyle_TimeOut,
			eDestroyStyle_Hit,
			eDestroyStyle_OutOfBound,
		}

		public enum GO_TYPE
		{
			GO_TYPE_FIRETBALL_01,
			GO_TYPE_DIZZYTRAP,
			GO_TYPE_DELAYBOMB,
			GO_TYPE_DAMAGETRAP,
			GO_TYPE_LAUNCHPAD,
			GO_TYPE_FIRETOTEM,
			GO_TYPE_WATERTOTEM,
			GO_TYPE_EARTHTOTEM,
			GO_TYPE_WINDTOTEM,
		};

		public MainGame game;
		public Agent owner;
		public uint id;
		public b2Vec2 position = b2Vec2.zero;
		public b2Vec2 dir = new b2Vec2(1, 0);
		public float radius;
		/// <summary>
		/// Once set, Update does nothing more for this object.
		/// </summary>
		public bool needDestroy;
		/// <summary>
		/// Picks which update path runs; it is false by default, so objects without a timed Init*
		/// use ForeverUpdate.
		/// </summary>
		public bool HaveDuration;
		public float durationTime;
		public GO_TYPE objectType;
		public MainGame.EMT_TYPE element;

		//About Delegate
		public static GObjectCreateDelegate gameObjectCreateCall;
		public static GObjectDestroyDelegate gameObjectDestroyCall;

		public GObject()
		{

		}

        public GObject(MainGame _game)
		{
			game = _game;
		}

		public virtual void Update()
		{
			// Objects built without a game never update.
			if (game == null || needDestroy)
				return;

			if (HaveDuration)
			{
				DurationUpdate();
			}
			else
			{
				ForeverUpdate();
			}
		}

		public virtual void DurationUpdate()
		{
			// Destroys on the call after the timer reaches zero or below: 0.5 seconds at deltaTime
			// 0.2 goes 0.3, 0.1, -0.1 and destroys on the fourth call.
			if (durationTime <= 0)
			{
				Destroy(eDestroyStyle.eDestroyStyle_TimeOut);
			}
			else
			{
				durationTime -= game.deltaTime;
			}
		}

		public virtual void ForeverUpdate()
		{
			//需要重写
		}

		public virtual void Init(b2Vec2 _position, float _radius)
		{
            if (game == null)
                return;

			// With no game, Init returns early: the object is not registered, gets no id and the
			// create hook is not called.
			game.ObjList.Add(this);
			position = _position;
			radius = _radius;
			id = game.PickNewGroundObjID();

            if (gameObjectCreateCall != null)
            {
                try
                {
                    // The hook runs inside CreateGameObject, before the subclass Init* call, so it
                    // sees default damage, speed and duration values.
                    gameObjectCreateCall(this);
                }
                catch (System.Exception e)
                {
                    Log.LogException(e);
                }
            }
		}

		public virtual void Destroy(eDestroyStyle DestroyStyle)
		{
			needDestroy = true;
            if (gameObjectDestroyCall != null)
            {
                try
                {
                    gameObjectDestroyCall(this, DestroyStyle);
                }
                catch (System.Exception e)
                {
                    Log.LogException(e);
                }
            }
		}

		public static GObject CreateGameObject(Agent owner, GO_TYPE objType, b2Vec2 _position, float _radius)
		{
            // Returns null when there is no owner or the owner has no game.
            if (owner == null || owner.game == null)
                return null;

			GObject go = null;
			switch (objType)
			{
			case GO_TYPE.GO_TYPE_FIRETBALL_01:
				go = new SpellObject(owner.game);
				break;
			case GO_TYPE.GO_TYPE_DIZZYTRAP:
				go = new TouchTrap(owner.game);
				break;
			case GO_TYPE.GO_TYPE_DELAYBOMB:
				go = new DelayBomb(owner.game);
				break;
			case GO_TYPE.GO_TYPE_DAMAGETRAP:
				go = new TouchDamageOnlyTrap(owner.game);
				break;
			case GO_TYPE.GO_TYPE_LAUNCHPAD:
				go = new TouchTrap_KnockDown(owner.game);
				break;
			case GO_TYPE.GO_TYPE_FIRETOTEM:
				go = new FireTotem(owner.game);
				break;
			case GO_TYPE.GO_TYPE_WATERTOTEM:
				go = new WaterTotem(owner.game);
				break;
			// Earth and wind totems share BuffTotem; objectType tells them apart.
			case GO_TYPE.GO_TYPE_EARTHTOTEM:
			case GO_TYPE.GO_TYPE_WINDTOTEM:
				go = new BuffTotem(owner.game);
				break;
			default:
				go = new GObject(owner.game);
				break;
			}

			// Owner and type are set before Init so the create hook can read them.
			go.owner = owner;
			go.objectType = objType;
			go.Init(_position, _radius);
			return go;
		}

        //About Delegate
        public delegate void GObjectCreateDelegate(GObject _newObject);
        public delegate void GObjectDestroyDelegate(GObject _destroyObject, eDestroyStyle _dstyle);
	}
}
