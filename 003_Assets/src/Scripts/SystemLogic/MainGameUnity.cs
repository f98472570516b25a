/*
 * Connects the MainGame simulation held in `game` to the Unity scene, the input and the UI.
 * GameInit creates `game` and points the simulation's static callbacks at handlers here; OnDestroy
 * clears them again. Each handler turns a simulation Agent or GObject id into its view through
 * agentList or gobjecttList and passes the event on. GameInit has to run before the On_Start
 * methods and GameBegin, because they read `game`. One On_Start method builds the match and sets
 * bGameReadyUnity. GameBegin sets the start flag, and from then on Update advances the simulation
 * each frame, handles mouse and key input, drops rewards between waves and positions the halo and
 * arrow helpers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TheGate;
using UnityEngine;
using Action = TheGate.Action;

public partial class MainGameUnity : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so the most recent MainGameUnity to wake is the one the static callbacks and
	/// other scripts reach.
	/// </summary>
	public static MainGameUnity Instance;
	/// <summary>
	/// The agent whose halo Update draws and whose skills the Q–T keys fire. Set when an agent is
	/// clicked, and cleared after an aim order.
	/// </summary>
	[HideInInspector]
    public AgentUnity curSelectAgent;
	/// <summary>
	/// The player agent being dragged from while Fire1 is held. It is null when no drag is active,
	/// and a new press is only handled while it is null.
	/// </summary>
	[HideInInspector]
    public AgentUnity curTouchAgent;
    /// <summary>
    /// The enemy chosen in controlState 2. The halo follows it only when nothing is selected, and
    /// it is cleared on every Fire1 release.
    /// </summary>
    protected AgentUnity aimAgent;
    public GameCamera gameCamera;
    /// <summary>
    /// Created in Start from prefabs. When there is nothing to show, Update parks it at
    /// (1000,1000,1000) instead of disabling it.
    /// </summary>
    protected Transform bottomHalo;
    /// <summary>
    /// Shows the target area during skill placement (controlState 1). Its scale comes from the
    /// skill diameter.
    /// </summary>
    protected Transform rangeHalo;
    /// <summary>
    /// The non-ground object under the cursor during a drag, set by UpdateTouch. ConfirmTouch uses
    /// it to choose between a target order and a walk order.
    /// </summary>
    protected Transform touchObject;
    protected ArrowLine3D arrow;
    /// <summary>
    /// The world plane's collider bounds in the XZ plane, with world z stored as the rect's y.
    /// UpdateTouch tests hit positions against it.
    /// </summary>
    public Rect WorldBound;
    public Transform worldPlane;

    /// <summary>
    /// Maps simulation Agent.id to its view. Every simulation callback finds its agent through
    /// GetAgentFromID on this map.
    /// </summary>
    public Dictionary<int, AgentUnity> agentList = new Dictionary<int, AgentUnity>();
    /// <summary>
    /// Filled by ObjectEnter under GObject.id. End empties it after sending the time-out destroy to
    /// every entry.
    /// </summary>
    public Dictionary<uint, GObjectUnity> gobjecttList = new Dictionary<uint, GObjectUnity>();

    /// <summary>
    /// Offset between the simulation's origin and the scene. Without a worldPlane the two coincide.
    /// </summary>
    public Vector3 GetWorldCenter()
    {
        if (worldPlane)
        {
            return worldPlane.position;
        }
        else
        {
            return Vector3.zero;
        }
    }

    /// <summary>
    /// The half-width applies along the client z axis and the half-height along x, as limitPosition
    /// and NextWave use them.
    /// </summary>
    public float GetWorldHalfWidth()
    {
        return game.mapHalfWidth;
    }

    public float GetWorldHalfHeight()
    {
        return game.mapHalfHeight;
    }

    /// <summary>
    /// Starts at 2. AllocAgentID hands out the current value and then increments it, so the calls
    /// return 2, 3, 4 and so on.
    /// </summary>
    protected int spawnID = 2;

    /// <summary>
    /// In UpdateControl, 0 is normal drag control, 1 is ground placement of curSkill, and 2 waits
    /// for a click on an enemy to aim at.
    /// </summary>
    public int controlState = 0;
    public GameSkill curSkill = null;
    public int AllocAgentID()
    {
        return spawnID++;
    }

    /// <summary>
    /// Runs before Start. Start and every raycast dereference gameCamera, so it falls back to the
    /// GameCamera component on the main camera.
    /// </summary>
    protected void Awake()
    {
        Instance = this;

        if (gameCamera == null)
        {
            gameCamera = Camera.main.GetComponent<GameCamera>();
        }
    }

    /// <summary>
    /// Reads the flag through the static Instance rather than this object, so it reports on
    /// whichever instance Awake registered last.
    /// </summary>
    public bool isGameStart()
    {
        return Instance.bGameStartUnity;
    }

    // Use this for initialization
    protected void Start()
    {
        // Start spawns the arrow line, selection halo and range halo once; Update then moves them
        // every frame.
        Transform arrowObj = Instantiate(GamePrefabs.Instance.m_3DLine) as Transform;
        arrow = arrowObj.GetComponent<ArrowLine3D>() as ArrowLine3D;
        bottomHalo = Instantiate(GamePrefabs.Instance.m_BottomHalo) as Transform;
        rangeHalo = Instantiate(GamePrefabs.Instance.m_RangeHalo) as Transform;

        if (worldPlane)
        {
            // Rect.Set takes x, y, width and height. The bounds' min x and min z become the
            // corner, and the x and z sizes become the width and height.
            WorldBound.Set(worldPlane.collider.bounds.min.x, worldPlane.collider.bounds.min.z, worldPlane.collider.bounds.size.x, worldPlane.collider.bounds.size.z);
            Debug.Log(WorldBound);
        }
        else
        {
            // A zero-size rect's Contains returns false for every point, so UpdateTouch never
            // treats a hit object as a target without a worldPlane.
            WorldBound.Set(0, 0, 0, 0);
        }
        // The tutorial mode is decided only by whether a Tutorial component sits on the same
        // GameObject.
        inTutorial = this.GetComponent<Tutorial>() != null;
    }

    public int LevelMusicID;
    public bool bGameReadyUnity = false;
    private bool bGameStartUnity = false;

    /// <summary>
    /// Casts from the mouse through gameCamera.mCamera, up to 200 units, and reports only the first
    /// hit in layerMask.
    /// </summary>
    public bool GetMoustPick(int layerMask, out RaycastHit hit)
    {
        Ray ray = gameCamera.mCamera.ScreenPointToRay(Input.mousePosition);
        return (Physics.Raycast(ray, out hit, 200.0f, layerMask));
    }

    /// <summary>
    /// Returns every hit along the same 200-unit ray. UpdateControl uses this to pick up all
    /// overlapping pick objects in one click.
    /// </summary>
    public RaycastHit[] GetMoustPick(int layerMask)
    {
        Ray ray = gameCamera.mCamera.ScreenPointToRay(Input.mousePosition);
        return (Physics.RaycastAll(ray, 200.0f, layerMask));
    }

    /// <summary>
    /// Prefers any non-Ground hit over a Ground hit. Among hits with the same tag as the current
    /// best, it keeps the one whose screen position lies closest to the cursor. For example, two
    /// Agent hits 10 and 4 pixels from the mouse give squared distances of 100 and 16, so the
    /// second wins. A hit whose non-Ground tag differs from the current best's tag is ignored.
    /// </summary>
    public bool GetBestPick(int layerMask, out RaycastHit hit)
    {
        // Starts as a default RaycastHit with a null transform, so the first hit in the loop
        // always becomes the best.
        hit = new RaycastHit();
        Ray ray = gameCamera.mCamera.ScreenPointToRay(Input.mousePosition);

        RaycastHit[] hits = Physics.RaycastAll(ray, 200.0f, layerMask);
        if(hits.Length <= 0)
        {
            return false;
        }

        foreach(RaycastHit h in hits)
        {
            Transform currentObj = h.transform;
            Transform bestTarget = hit.transform;
            if (bestTarget == null ||
                (bestTarget.tag == "Ground" && currentObj.tag != "Ground"))
            {
                hit = h;
            }
            else if(currentObj.tag == bestTarget.tag)
            {
                Vector3 currentPos = currentObj.position;
                Vector3 bestPos = bestTarget.position;

                float s_current = ((Vector2)gameCamera.mCamera.WorldToScreenPoint(currentPos) - (Vector2)Input.mousePosition).sqrMagnitude;
                float s_best = ((Vector2)gameCamera.mCamera.WorldToScreenPoint(bestPos) - (Vector2)Input.mousePosition).sqrMagnitude;
                if(s_current < s_best)
                {
                    hit = h;
                }
            }
        }

        return (true);
    }

    /// <summary>
    /// Server vectors are (x, y) on a plane. The client puts server y on world x and server x on
    /// world z, with height 0, so b2Vec2(3,5) becomes (5,0,3).
    /// </summary>
    public Vector3 clientNormal(b2Vec2 _serverVector)
    {
        Vector3 newVec = new Vector3(_serverVector.y, 0, _serverVector.x);
        return newVec;
    }

    /// <summary>
    /// The axis swap from clientNormal plus the world plane's position. Used for positions;
    /// clientNormal alone is for directions.
    /// </summary>
    public Vector3 clientPosition(b2Vec2 _serverVector)
    {
        Vector3 newVec = clientNormal(_serverVector);
        
        if (worldPlane)
        {
            newVec += worldPlane.position;
        }
            
        return newVec;
    }

    /// <summary>
    /// The inverse of clientPosition. World z becomes server x, world x becomes server y, height is
    /// dropped, and then the plane offset is removed. With the plane at the origin, (5,2,3) maps to
    /// b2Vec2(3,5).
    /// </summary>
    public b2Vec2 serverPosition(Vector3 _clientVector)
    {
        b2Vec2 newVec = new b2Vec2(_clientVector.z, _clientVector.x);
        
        if (worldPlane)
        {
            newVec -= new b2Vec2(worldPlane.position.z, worldPlane.position.x);
        }
            
        return newVec;
    }

    /// <summary>
    /// Returns null for an unknown id. Most callback handlers check for that and skip the event.
    /// </summary>
    public AgentUnity GetAgentFromID(int id)
    {
        if (agentList.ContainsKey(id))
        {
            return agentList[id];
        }

        return null;
    }

    bool gamePause = false;
    /// <summary>
    /// Update stops calling game.UpdateGame while gamePause is true. PauseAnim also pauses each
    /// agent's animation.
    /// </summary>
    public void PauseGame(bool PauseAnim)
    {
        gamePause = true;
        if (PauseAnim)
        {
            foreach (KeyValuePair<int, AgentUnity> ag in agentList)
            {
                AgentUnity agent = ag.Value;
                if (agent.agAnim != null)
                {
                    agent.agAnim.Pause();
                }
            }
        }
    }

    /// <summary>
    /// Resumes every agent animation, whether or not PauseGame paused them.
    /// </summary>
    public void ResumeGame()
    {
        gamePause = false;
        foreach (KeyValuePair<int, AgentUnity> ag in agentList)
        {
            AgentUnity agent = ag.Value;
            if (agent.agAnim != null)
            {
                agent.agAnim.Resume();
            }
        }
    }

    public bool IsGamePaused()
    {
        return gamePause;
    }
    public bool PlayingReplay = false;
    public SBattlefieldReplyInfo ReplayInfo = null;

    /// <summary>
    /// Does nothing once the simulation has ended. Otherwise it hands player agents to AI and
    /// reports a finished battle at once.
    /// </summary>
    public void FastEndGame()
    {
        if (game.GameEnd)
        {
            return;
        }
        foreach (KeyValuePair<int, AgentUnity> ag in agentList)
        {
            if (ag.Value.IsPlayerAgent())
            {
                ag.Value.SetPlayerAI(true);
            }
        }

        // Adds the counts of every dropList entry, dropped or not, into a single reward item.
        vectorRewardItems rewards = new vectorRewardItems();
        SRewardItem item = new SRewardItem();
        item.itemID = 99999;
        item.count = 0;
        foreach (sDropObject s in dropList)
        {
            item.count += s.count;
        }
        rewards.Add(item);

        // The auto-finish is recorded before the replay is encoded, so the uploaded replay
        // includes it.
        game.replay.recordAutoFinish();
        // The timestamp is whole seconds since the Unix epoch, taken from SyncTime. The last
        // argument is true here and false in End.
        CS_Main.Instance.g_commModule.SendVIPMessageByBattleProtocol(ProtocolBattle_SendRequest.FinishBattle(true, 0, rewards, game.replay.GetReplayServerBase64(), (long)(SyncTime.GetSystemTime() - new DateTime(1970, 1, 1)).TotalSeconds, true));
    }

    /// <summary>
    /// Fades the ambient light and the light named "Directional light" to black over delayTime real
    /// seconds. It then freezes time for 0.1 real seconds and restores the lighting and the saved
    /// time scale.
    /// </summary>
    IEnumerator SkillSlowDownCoroutine(float delayTime)
    {
        LogManager.Log_Warn("skill slow down " + delayTime);
        float curTimescale = Time.timeScale;
        Color curAmb = RenderSettings.ambientLight;
        float timer = delayTime;

        GameObject lightObj = GameObject.Find("Directional light");
        Light light = null;
        if (lightObj) light = lightObj.light;
        float curIntensity = 0;
        if (light) curIntensity = light.intensity;

        // Real time is used because Time.timeScale may differ from 1, and the fade must last
        // delayTime wall-clock seconds. For example, with delayTime 0.5, after 0.25 s p is 0.5 and
        // the light is at half its starting brightness.
        float lastTime = Time.realtimeSinceStartup;

        while (timer >= 0)
        {
            float p = timer / delayTime;
            RenderSettings.ambientLight = Color.Lerp(Color.black, curAmb, p);
            if (light) light.intensity = Mathf.Lerp(0, curIntensity, p);
            timer -= (Time.realtimeSinceStartup - lastTime);
            lastTime = Time.realtimeSinceStartup;
            yield return null;
        }
        LogManager.Log_Warn("skill slow down finish " + delayTime);
        // A time scale of 0 stops scaled time, so the wait loop below measures
        // realtimeSinceStartup instead.
        Time.timeScale = 0;
        lastTime = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup - lastTime < 0.1f)
        {
            yield return null;
        }

        Time.timeScale = curTimescale;
        RenderSettings.ambientLight = curAmb;
        if (light) light.intensity = curIntensity;

        gameCamera.animation.Play();
        // Clears the guard that SkillSlowDown checks, which allows the next slowdown.
        inSkillSlowdown = false;
    }

    bool inSkillSlowdown = false;

    /// <summary>
    /// Ignores requests while one is running, so two coroutines never fight over the time scale and
    /// lighting.
    /// </summary>
    public void SkillSlowDown(float time)
    {
        if (inSkillSlowdown) return;
        inSkillSlowdown = true;
        StartCoroutine(SkillSlowDownCoroutine(time));
    }

    /// <summary>
    /// prefabID indexes GamePrefabs.Instance.PickObjectPrefabs, and count is passed to
    /// PickObject.Init.
    /// </summary>
    public struct sDropObject
    {
        public int prefabID;
        public int count;
    }

    /// <summary>
    /// Built by GenDropsList, three slots per wave. DropFrom consumes it one entry at a time
    /// through DropObjectIndex.
    /// </summary>
    private sDropObject[] dropList;
    /// <summary>
    /// Built by InitItemDropList with one entry per PvE reward. DropItemRewardList consumes it
    /// through DropObjectItemCount.
    /// </summary>
    private sDropObject[] ItemdropList;
    /// <summary>
    /// Built in On_StartPvE from the special monster's rewards. DropSpecialReward drops all of it
    /// at once.
    /// </summary>
    private MainGameUnity.sDropObject[] specailMonsterDropList;
    private int DropObjectIndex = 0;
    private int DropObjectItemCount = 0;

    /// <summary>
    /// Copies the player's water, fire, wind and earth values into indices 0 to 3. Without player
    /// data, game.elementPower is left as it was.
    /// </summary>
    public void InitElementPower()
    {
        if (PlayerInfomation.Instance.elementPower != null)
        {
            game.elementPower[0] = PlayerInfomation.Instance.elementPower.elementWater;
            game.elementPower[1] = PlayerInfomation.Instance.elementPower.elementFire;
            game.elementPower[2] = PlayerInfomation.Instance.elementPower.elementWind;
            game.elementPower[3] = PlayerInfomation.Instance.elementPower.elementEarth;
        }
    }

    /// <summary>
    /// Builds the drop data, creates the PvE game and marks it ready. GenDropsList and
    /// InitItemDropList run after CreatePvEGame because they read the created game's wave count,
    /// map and difficulty.
    /// </summary>
    public void On_StartPvE(vectorAgentInfos MyItems, SAgentInfo FriendItem, int MatchID, int SpecialMonster, int SpecialMonsterLevel, vectorRewardItems SpecialMonsterReward, int difficult)
    {
        SAgentInfo newSpecialMonster = null;
        // A special monster is only passed to the simulation when its card id is positive;
        // otherwise null is passed.
        if (SpecialMonster > 0)
        {
            newSpecialMonster = new SAgentInfo();
            newSpecialMonster.cardID = SpecialMonster;
            newSpecialMonster.level = SpecialMonsterLevel;
            newSpecialMonster.flag = 0u;
        }

        if (SpecialMonsterReward != null)
        {
            specailMonsterDropList = new MainGameUnity.sDropObject[SpecialMonsterReward.Count];
            for (int i = 0; i < SpecialMonsterReward.Count;i++ )
            {
                SRewardItem curReward = (SRewardItem)SpecialMonsterReward[i];
                // Finds the pick-object prefab whose PickObject.itemId matches the reward. If none
                // matches, the entry keeps its default prefabID 0 and count 0.
                for (int j = 0; j < GamePrefabs.Instance.PickObjectPrefabs.Length; j++)
                {
                    if (GamePrefabs.Instance.PickObjectPrefabs[j].GetComponent<PickObject>().itemId == curReward.itemID)
                    {
                        specailMonsterDropList[i].prefabID = j;
                        specailMonsterDropList[i].count = curReward.count;
                        break;
                    }
                }
            }
        }
        InitElementPower();
        game.CreatePvEGame(MyItems, FriendItem, MatchID, newSpecialMonster, difficult);
        GenDropsList();
        InitItemDropList();
        bGameReadyUnity = true;
    }

    public void On_StartPvP(vectorAgentInfos MyItems, vectorAgentInfos OpponentItems)
    {
        InitElementPower();
        game.CreatePvPGame(MyItems, OpponentItems);
        bGameReadyUnity = true;
    }

    /// <summary>
    /// Maps the attack type to a duration type: 1 to 1, 2 to 3, 3 to 7. Any other value keeps 1.
    /// </summary>
    public void On_StartBoss(vectorAgentInfos MyItems, SAgentInfo FriendItem, long BossDBID, int BossCardID, long BossStartHealth, EBossAttackType bossAttackType)
    {
        InitElementPower();
        int dur_type = 1;
        switch (bossAttackType.Get())
        {
            case 1:
                dur_type = 1;
                break;
            case 2:
                dur_type = 3;
                break;
            case 3:
                dur_type = 7;
                break;
        }

        game.CreateBossGame(MyItems, FriendItem, BossCardID, BossStartHealth, dur_type);
        // Kept for code that needs the boss's database id after the match is created; exposed
        // read-only through BossDBId.
        BossDBId = BossDBID;
        bGameReadyUnity = true;
    }

    /// <summary>
    /// Handles the GameBuffer.addBufferCall callback. It adds the buffer's visual to the owner's
    /// view and skips owners with no view.
    /// </summary>
    private void AgentAddBuffer(Agent _owner, GameBuffer _buffer)
    {
        AgentUnity buffAgent = GetAgentFromID(_owner.id);
        if (buffAgent)
        {
            GameBufferUnity.AddBufferToAgent(buffAgent, _buffer.type, 0);
        }
    }

    /// <summary>
    /// Handles the removal callback and clears the visual for that buffer type.
    /// </summary>
    private void AgentRemoveBuffer(Agent _owner, GameBuffer _buffer)
    {
        AgentUnity buffAgent = GetAgentFromID(_owner.id);
        if (buffAgent)
        {
            GameBufferUnity.ClearBufferFromAgent(buffAgent, _buffer.type);
        }
    }
    /// <summary>
    /// Spawns the prefab indexed by the object type at the converted position. It is registered in
    /// gobjecttList only if the prefab carries a GObjectUnity. The owner is resolved by id and may
    /// be null.
    /// </summary>
    private void ObjectEnter(GObject _obj)
    {
        Transform obj = Instantiate(GamePrefabs.Instance.GObjectPrefabs[(int)_obj.objectType], clientPosition(_obj.position), Quaternion.identity) as Transform;
        GObjectUnity obj_unity = obj.GetComponent<GObjectUnity>();
        if (obj_unity)
        {
            obj_unity.gobject = _obj;
            obj_unity.owner = Instance.GetAgentFromID(_obj.owner.id);
            gobjecttList[_obj.id] = obj_unity;
        }
    }

    /// <summary>
    /// Scans every SpellObjectUnity in the scene and flags the first one whose simulation object is
    /// _spellobj.
    /// </summary>
    private void SetSpellObjectNoOwner(SpellObject _spellobj)
    {
        SpellObjectUnity[] objects = GameObject.FindObjectsOfType<SpellObjectUnity>();
        foreach (SpellObjectUnity obj in objects)
        {
            if ((SpellObject)obj.gobject == _spellobj)
            {
                obj.m_isnoowner = true;
                break;
            }
        }
    }

    /// <summary>
    /// Forwards the destroy style to the view. The entry stays in gobjecttList until End clears the
    /// map.
    /// </summary>
    private void ObjectDestroy(GObject _obj, GObject.eDestroyStyle dstyle)
    {
        if (gobjecttList.ContainsKey(_obj.id))
        {
            gobjecttList[_obj.id].DestroyEvent(dstyle);
        }
    }

    /// <summary>
    /// Calling DoAttack with null is how the simulation's reset-animation event reaches the view.
    /// </summary>
    private void ResetAnim(Agent _ag)
    {
        AgentUnity unityAG = GetAgentFromID(_ag.id);
        if (unityAG)
        {
            unityAG.agAnim.DoAttack(null);
        }
    }

    private void SetAgentState(Agent _ag, Agent.AG_STATES _state)
    {
        AgentUnity unityAG = GetAgentFromID(_ag.id);
        if (unityAG)
        {
            unityAG.SetStateCallBack(_state);
        }
    }

    /// <summary>
    /// Only teleports move the view here. Ordinary movement from the simulation is ignored by this
    /// handler.
    /// </summary>
    private void SetAgentPosition(Agent _ag, b2Vec2 _position, bool teleport)
    {
        if (!teleport)
            return;
        AgentUnity unityAG = GetAgentFromID(_ag.id);
        if (unityAG)
        {
            unityAG.mTran.position = clientPosition(_position);
        }
    }

    /// <summary>
    /// The source view is null when the simulation gives no source or its id is unknown. Nothing
    /// happens if the damaged agent has no view.
    /// </summary>
    private void HPChange(Agent _ag, int HealthDelta, Agent _fromAg, MainGame.EMT_TYPE _elementType, Agent.AG_HURT_TYPE ChangeType,int resultFalg)
    {
        AgentUnity unityAG = GetAgentFromID(_ag.id);
        AgentUnity from = _fromAg == null ? null : GetAgentFromID(_fromAg.id);

        if (unityAG)
        {
            unityAG.HPChange(HealthDelta, from, _elementType, ChangeType);
            
            MenuObject.Instance.On_AgentHPChange(unityAG, HealthDelta, from, _elementType, ChangeType,resultFalg);
        }
    }

    /// <summary>
    /// Handles both the start and the end of a wave. The flags choose the UI message, in order of
    /// priority: boss wave, last wave, then a big wave that needs clearing, and that last one only
    /// at its end.
    /// </summary>
    private void NextWave(int Flag,bool start)
    {
        Debug.Log("On_NextWave " + start);
        if((Flag & MainGame.Flag_BossWave) != 0)
        {
            if(start)
            {
                GameUI.Instance.On_LastWave(true);
            }
        }
        else if ((Flag & MainGame.Flag_LastWave) != 0)
        {
            if (start)
            {
                GameUI.Instance.On_LastWave(false);
            }
        }
        else if((Flag & MainGame.Flag_NeedClean) != 0)
        {
            if((Flag & MainGame.Flag_BigWave) != 0 && !start)
            {
                GameUI.Instance.On_NewWave();
            }
        }


        // At the end of a wave that needs clearing, three gold drops are made, which matches the
        // three slots per wave in GenDropsList. Each DropFrom call uses one slot.
        if((Flag & MainGame.Flag_NeedClean) != 0)
        {
            if (!start)
            {
                for (int i = 0; i < 3; i++)
                {
                    // A random point within one unit of the map edges: x spans the half-height and
                    // z spans the half-width. It is offset by the world center when dropped.
                    Vector3 pos = new Vector3(UnityEngine.Random.Range(-GetWorldHalfHeight() + 1, GetWorldHalfHeight() - 1), 0, UnityEngine.Random.Range(-GetWorldHalfWidth() + 1, GetWorldHalfWidth() - 1));
                    // Drops toward the left when z is negative, but within the outer 20% of either
                    // side the direction is forced inward. With half-width 10, z = -9 gives bLeft
                    // false.
                    bool bLeft = pos.z < 0;

                    if (pos.z < -GetWorldHalfWidth() * 0.8f)
                        bLeft = false;
                    if (pos.z > GetWorldHalfWidth() * 0.8f)
                        bLeft = true;
                    Instance.DropFrom(pos + GetWorldCenter(), bLeft, true);
                }

                if (ItemdropList!=null && ItemdropList.Length>0)
                {
                    int wavecount = game.GetWaveCount();
                    // Item drops per wave is the number of items divided by the wave count,
                    // rounded up. For example, 7 items over 3 waves gives 3 per wave, so the list
                    // runs out during the last wave.
                    int avgd = ItemdropList.Length / wavecount + ((ItemdropList.Length%wavecount)==0?0:1);
                    int maxI = 0;
                    maxI = avgd;
                    for (int i = 0; i < maxI; i++)
                    {
                        Vector3 pos = new Vector3(UnityEngine.Random.Range(-GetWorldHalfHeight() + 1, GetWorldHalfHeight() - 1), 0, UnityEngine.Random.Range(-GetWorldHalfWidth() + 1, GetWorldHalfWidth() - 1));
                        bool bLeft = pos.z < 0;

                        if (pos.z < -GetWorldHalfWidth() * 0.8f)
                            bLeft = false;
                        if (pos.z > GetWorldHalfWidth() * 0.8f)
                            bLeft = true;
                        Instance.DropItemRewardList(pos + GetWorldCenter(), bLeft, true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Becomes true once the revive prompt is shown, so the next End call skips the prompt. Cleared
    /// again when a revive is requested.
    /// </summary>
    bool showRevived = false;
    public void SetShowRevived(bool _ShowRevived)
    {
        showRevived = _ShowRevived;
    }

    /// <summary>
    /// On OK, it shows a wait panel and asks the server for a revive. Otherwise it calls End with a
    /// defender win, which now goes on to finish because showRevived is still true.
    /// </summary>
    void reviveDialog(PopupEndResult result)
    {
        if (result == PopupEndResult.OK)
        {
            PanelManagerCtrl.ShowWait(StringLoc.Loc("tLoginConnect"));
            CS_Main.Instance.g_commModule.SendVIPMessageByBattleProtocol(ProtocolBattle_SendRequest.ReviveInBattle());
            showRevived = false;
        }
        else
        {
            End((int)MainGame.EGameResult.eGameResult_DEF_Win);
        }
    }

    /// <summary>
    /// A replay only reports the result to the menu. A live match may stop to offer a revive;
    /// otherwise it sends FinishBattle. In both of those cases, every tracked world object is then
    /// destroyed.
    /// </summary>
    public void End(int winTeam)
    {
        if (PlayingReplay)
        {
            MenuObject.Instance.On_MatchEnd(winTeam == (int)MainGame.EGameResult.eGameResult_ATK_Win, new Dictionary<int, int>(), null, null, 0);
        }
        else
        {
            if (CS_Main.Instance)
            {
                if (!showRevived)
                {
                    if (PlayerInfomation.Instance.GameType == (int)ETowerType.ETOWERTYPE_ENDLESS ||
                        PlayerInfomation.Instance.GameType == (int)ETowerType.ETOWERTYPE_DOJO)
                    {
                        // A revive is offered only in the endless and dojo modes, only on a
                        // defender win with time left, and only while the revive count is under
                        // ReviveTimeLimit. The early return skips the object cleanup below.
                        if (winTeam == (int)(MainGame.EGameResult.eGameResult_DEF_Win) && game.LeftTime > 0 && GetReviveTime() < GameEnum.ReviveTimeLimit)
                        {
                            showRevived = true;
                            string reviveMessage;
                            if (PlayerInfomation.Instance.BankBagData.GetNum(GameEnum.TicketID_Revive) > 0)
                            {
                                reviveMessage = string.Format(StringLoc.Loc("tReviveTicket"), PlayerInfomation.Instance.BankBagData.GetNum(GameEnum.TicketID_Revive));
                            }
                            else
                            {
                                // ReviveCost is indexed by the number of revives already used.
                                reviveMessage = string.Format(StringLoc.Loc("tRevive"), GameEnum.ReviveCost[GetReviveTime()], PlayerInfomation.Instance.Gold.ToString());
                            }
                            PanelManagerCtrl.ShowConfirm(reviveMessage, reviveDialog);
                            return;
                        }
                    }
                }

                // Converts the collected getitems map of item id to count into the reward list
                // sent to the server.
                vectorRewardItems rewards = new vectorRewardItems();
                foreach (KeyValuePair<int, int> item in getitems)
                {
                    SRewardItem reward = new SRewardItem();
                    reward.itemID = item.Key;
                    reward.count = item.Value;
                    rewards.Add(reward);
                    Debug.Log("Get Reward: " + reward.itemID + " " + reward.count);
                }

                PanelManagerCtrl.ShowWait(StringLoc.Loc("tWaiting"));
                // The first argument tells the server whether the attacking side won.
                CS_Main.Instance.g_commModule.SendVIPMessageByBattleProtocol(ProtocolBattle_SendRequest.FinishBattle(winTeam == (int)(MainGame.EGameResult.eGameResult_ATK_Win),0, rewards, game.replay.GetReplayServerBase64(), (long)(SyncTime.GetSystemTime() - new DateTime(1970, 1, 1)).TotalSeconds, false));
            }
        }

        foreach ( KeyValuePair<uint,GObjectUnity> gobj in gobjecttList)
        {
            if (gobj.Value != null)
            {
                gobj.Value.DestroyEvent(GObject.eDestroyStyle.eDestroyStyle_TimeOut);
            }
        }
        gobjecttList.Clear();
    }

    /// <summary>
    /// State 0 is the birth: agents born by walking move to the "Born" layer before playing the
    /// birth animation. State 1 plays the provoke animation. Other states are ignored.
    /// </summary>
    private void AgentBornAnimCall(Agent _ag, int state)
    {
        AgentUnity ag = GetAgentFromID(_ag.id);

        if (state == 0)
        {
            if (_ag.bornType == Born.BN_TYPE.BN_WALK)
            {
                ag.gameObject.layer = LayerMask.NameToLayer("Born");
            }
            ag.agAnim.OnBorn();
        }
        else if (state == 1)
        {
            ag.agAnim.OnProvoke();
        }
    }

    /// <summary>
    /// Assigned to SummonSkill.useSummonSkillCall and does nothing.
    /// </summary>
    private void SummonAgentCall(Agent _ag,Agent _newAg,SummonSkill _skill)
    {
    }

    /// <summary>
    /// The killer is optional. The menu is told about the kill only when it earns element points,
    /// but the victim's death animation always runs.
    /// </summary>
    private void KillEvent(Agent killer, Agent ag, int elementPoint)
    {
        AgentUnity agKiller = null;
        if (killer != null)
        {
            agKiller = GetAgentFromID(killer.id);
        }

        AgentUnity agVictim = GetAgentFromID(ag.id);

        if (elementPoint > 0)
        {
            MenuObject.Instance.On_AgentKill(agKiller, agVictim, elementPoint);
        }

        agVictim.OnDeath();
    }

    /// <summary>
    /// Acts only on agents of team 1 in PvE. It focuses the camera on the victim, halves the time
    /// scale and hides the auto, config, forward and fast-end buttons.
    /// </summary>
    private void FinalKillEvent(Agent ag)
    {
        if (ag.teamID == 1)
        {
            if (game.GameStyle == MainGame.EGameStyle.eGameStyle_PvE)
            {
                AgentUnity agVictim = GetAgentFromID(ag.id);
                if (agVictim != null)
                {
                    gameCamera.SetFinalTarget(agVictim);
                    Time.timeScale = 0.5f;
                    GameUI.Instance.ShowAuto(false);
                    GameUI.Instance.ShowConfig(false);
                    GameUI.Instance.ShowForward(false);
                    GameUI.Instance.ShowFastEnd(false);
                }
            }
        }
    }
    /// <summary>
    /// Drops every special monster reward at once from one point. Each reward gets a 50% chance of
    /// going left.
    /// </summary>
    public void DropSpecialReward(Vector3 startPosition, bool autoPick)
    {
        if (specailMonsterDropList != null)
        {

            for (int i = 0; i < specailMonsterDropList.Length; i++)
            {
                int prefabID = specailMonsterDropList[i].prefabID;

                Transform pickItem = Instantiate(GamePrefabs.Instance.PickObjectPrefabs[prefabID], startPosition, Quaternion.identity) as Transform;

                bool dropLeft = UnityEngine.Random.value < 0.5 ? true : false;
                pickItem.GetComponent<PickObject>().Init(dropLeft, specailMonsterDropList[i].count, autoPick);
            }
        }
    }

    /// <summary>
    /// Drops the next unused gold slot and moves the index on. Once all slots are used, further
    /// calls do nothing.
    /// </summary>
    public void DropFrom(Vector3 startPosition, bool left, bool autoPick)
    {
        if (dropList != null && DropObjectIndex < dropList.Length)
        {
            int prefabID = dropList[DropObjectIndex].prefabID;

            Transform pickItem = Instantiate(GamePrefabs.Instance.PickObjectPrefabs[prefabID], startPosition, Quaternion.identity) as Transform;

            pickItem.GetComponent<PickObject>().Init(left, dropList[DropObjectIndex].count, autoPick);
            DropObjectIndex++;
        }
    }

    /// <summary>
    /// Same pattern as DropFrom, but for the item reward list and its own index.
    /// </summary>
    public void DropItemRewardList(Vector3 startPosition, bool left, bool autoPick)
    {
        if (ItemdropList != null && DropObjectItemCount < ItemdropList.Length)
        {
            int prefabID = ItemdropList[DropObjectItemCount].prefabID;

            Transform pickItem = Instantiate(GamePrefabs.Instance.PickObjectPrefabs[prefabID], startPosition, Quaternion.identity) as Transform;

            pickItem.GetComponent<PickObject>().Init(left, ItemdropList[DropObjectItemCount].count, autoPick);
            DropObjectItemCount++;
        }
    }

    /// <summary>
    /// Splits the level's reward total for the current difficulty into three slots per wave, all
    /// using prefab 0. Difficulty 0 uses RewardsMax and 1 uses RewardsHardMax; any other value
    /// gives a total of 0.
    /// </summary>
    public void GenDropsList()
    {
        int matchId = GetPvEMacthID();
        if (matchId > 0 && DataManager.Instance.LevelData.ContainsKey(matchId))
        {
            int wavecount = game.GetWaveCount();
            wavecount *= 3;
            //HardReward
            int hardReward = 0;
            int extraFix = 0;
            switch (game.cur_difficult)
            {
                case 0:
                    hardReward = DataManager.Instance.LevelData[matchId].RewardsMax;
                    break;
                case 1:
                    hardReward = DataManager.Instance.LevelData[matchId].RewardsHardMax;
                    break;
            }

            if (wavecount > 0)
            {
                // Each slot gets the floor average, and the remainder is handed out at random. For
                // example, a total of 100 over 2 waves gives 6 slots: an average of 16 and a
                // remainder of 4.
                int avgd = hardReward / wavecount;
                extraFix = hardReward - avgd * wavecount;
                dropList = new MainGameUnity.sDropObject[wavecount];
                for (int i = 0; i < wavecount; i++)
                {
                    dropList[i].prefabID = 0;
                    // Slots before the last take a random share of what remains, and the last slot
                    // takes all of it. The counts therefore always add up to hardReward.
                    int extra = GetRandomNum(extraFix, (i == wavecount - 1));
                    extraFix -= extra;
                    dropList[i].count = avgd + extra;
                }
            }
        }
    }

    /// <summary>
    /// Builds one entry per PvE reward. Cards and equipment use prefab 1 and everything else uses
    /// prefab 2. If there are no waves, the array keeps its default zeroed entries.
    /// </summary>
    private void InitItemDropList()
    {
        if (PlayerInfomation.Instance.PveRewardList == null || PlayerInfomation.Instance.PveRewardList.Count == 0)
            return;
        
        int _totalMount = PlayerInfomation.Instance.PveRewardList.Count;
        if (_totalMount > 0)
        {
            int wavecount = game.GetWaveCount();
            ItemdropList = new MainGameUnity.sDropObject[_totalMount];
            if (wavecount > 0)
            {
                for (int i = 0; i < _totalMount; i++)
                {
                    SRewardItem _sReward = (SRewardItem)PlayerInfomation.Instance.PveRewardList[i];
                    int _itemcardID = _sReward.itemID;
                    if (GameEnum.isCard(_itemcardID) || GameEnum.isEquipment(_itemcardID))                        
                    {
                        ItemdropList[i].prefabID = 1;
                    }
                    else
                    {
                        ItemdropList[i].prefabID = 2;
                    }
                    ItemdropList[i].count = _sReward.count;
                }
            }
        }
    }

    /// <summary>
    /// For the last slot it returns the whole remainder. Otherwise it returns the remainder scaled
    /// by Random.value and truncated, so the result lies between 0 and Extra.
    /// </summary>
    private int GetRandomNum(int Extra, bool endIndex)
    {
        int retnum = 0;
        if (endIndex)
        {
            retnum = Extra;
        }
        else
        {
            retnum = (int)(UnityEngine.Random.value * Extra);
        }

        return retnum;
    }

    public int GetPvEMacthID()
    {
        return game.cur_mapID;
    }

    /// <summary>
    /// Reads the revive count from the simulation's result data. It gives 0 when there is no game
    /// or no entry yet.
    /// </summary>
    public int GetReviveTime()
    {
        if (game != null && game.resultData.ContainsKey(MainGame.RESULT_TYPE.eResult_UseReviveTime))
        {
            return game.resultData[MainGame.RESULT_TYPE.eResult_UseReviveTime];
        }
        return 0;
    }
    /// <summary>
    /// Clears every static callback that GameInit assigns, so the simulation cannot call into this
    /// destroyed object. It also drops the PvE reward list.
    /// </summary>
    void OnDestroy()
    {
        MainGame.endCall = null;
        MainGame.nextWaveCall = null;
        MainGame.useItemCall = null;
        PlayerCreator.agentCreateCall = null;
        Action.resetAnimCall = null;
        Agent.HPChangeCall = null;
        Agent.SetPositionCall = null;
        Agent.SetStateCall = null;
        Agent.KillCall = null;
        Agent.FinalKillCall = null;
        GObject.gameObjectCreateCall = null;
        FireTotem.setSpellObjectNoOwner = null;
        GObject.gameObjectDestroyCall = null;
        GameSkill.useSkillCall = null;
        ChainSkill.playchainvfxcall = null;
        GameBuffer.addBufferCall = null;
        GameBuffer.removeBufferCall = null;
        BeGodBuffer.ScaleModelForBeGodBuff = null;
        TouchTrap_KnockDown.AgentKnockDown = null;
        GameItem.OnInitCall = null;
        SummonSkill.useSummonSkillCall = null;
		Born.BornAnimCall = null;
        DeathBuffer.playdeatheffectCallback = null;
        PlayerInfomation.Instance.PveRewardList = null;
    }
    /// <summary>
    /// Creates a fresh simulation with a random seed from 1 to 9999. Callbacks are wired before any
    /// game is built, so creation events already reach the handlers here.
    /// </summary>
    public void GameInit(SBattlefieldReplyInfo _replayInfo)
    {
        ReplayInfo = _replayInfo;

        game = new MainGame(UnityEngine.Random.Range(1, 10000));

        MainGame.endCall = End;
        MainGame.nextWaveCall = NextWave;
        MainGame.useItemCall = UseItemCallBack;
        PlayerCreator.agentCreateCall = PlayerCreatorUnity.Instance.CreateActorByAgent;
        Action.resetAnimCall = ResetAnim;
        Agent.HPChangeCall = HPChange;
        Agent.SetPositionCall = SetAgentPosition;
        Agent.SetStateCall = SetAgentState;
        Agent.KillCall = KillEvent;
        Agent.FinalKillCall = FinalKillEvent;
        GObject.gameObjectCreateCall = ObjectEnter;
        FireTotem.setSpellObjectNoOwner = SetSpellObjectNoOwner;
        GObject.gameObjectDestroyCall = ObjectDestroy;
        GameSkill.useSkillCall = GameSkillUnity.UseSkillCallBack;
        ChainSkill.playchainvfxcall = GameSkillUnity.PlayChainFX;
        GameBuffer.addBufferCall = AgentAddBuffer;
        GameBuffer.removeBufferCall = AgentRemoveBuffer;
        BeGodBuffer.ScaleModelForBeGodBuff = GameBufferUnity.ScaleModelForBeGodBuff;
        TouchTrap_KnockDown.AgentKnockDown = GameBufferUnity.KnockFly;
        DeathBuffer.playdeatheffectCallback = GameBufferUnity.PlayDeathBuffFX;
        GameItem.OnInitCall = GameItemUnity.OnInit;
        Born.BornAnimCall = AgentBornAnimCall;
        SummonSkill.useSummonSkillCall = SummonAgentCall;

        bGameStartUnity = false;
        bGameReadyUnity = false;

        GameUI.Instance.HideMenu();

        // Rewards collected in an earlier match must not carry into this one's FinishBattle.
        getitems.Clear();

        if (_replayInfo != null)
        {
            PlayingReplay = true;
            // When the recorded replay loads, the game is rebuilt as PvP from the report with all
            // four element powers at maximum. The match is marked ready even if loading fails.
            if (game.replay.LoadReplayByBase64(_replayInfo.replayFile))
            {
                game.elementPower[0] = MainGame.maxElemenet;
                game.elementPower[1] = MainGame.maxElemenet;
                game.elementPower[2] = MainGame.maxElemenet;
                game.elementPower[3] = MainGame.maxElemenet;
                game.CreatePvPGame(_replayInfo.report.attackCards, _replayInfo.report.defCards);
            }
            bGameReadyUnity = true;
        }
        else
        {
            // Live matches record from the start so End and FastEndGame can upload the replay.
            game.StartRecord();
        }
        // The tutorial is ready at once with an empty game. Any other match tells the server it is
        // ready, when a connection object exists.
        if (inTutorial)
        {
            bGameReadyUnity = true;
            game.CreateEmptyGame();
        }
        else
        {//send i'm ready
            if (CS_Main.Instance)
            {
                CS_Main.Instance.g_commModule.SendVIPMessageByBattleProtocol(ProtocolBattle_SendRequest.ImReady());
            }
            Debug.Log("Start send I'm ready! ");
        }
    }
    
    /// <summary>
    /// Starting the flag lets Update begin advancing the simulation and reading input. Replays hide
    /// the auto button, and tutorials start their script.
    /// </summary>
    public void GameBegin()
    {
        bGameStartUnity = true;
        GameUI.Instance.ShowMenu();
        
        if (!inTutorial)
        {
            if (PlayingReplay)
            {
                GameUI.Instance.ShowAuto(false);
            }
        }
        else
        {
            GetComponent<Tutorial>().TutorialStart();
        }

        MenuObject.Instance.On_MatchStart(GetPvEMacthID(), game.cur_difficult);

        int matchID = inTutorial ? 99 : LevelMusicID;
        // Boss games use track 0, as do maps where the id modulo 100 is a multiple of 5. For
        // example, 210 gives 10, which uses track 0, while 212 gives 12, which uses LevelMusicID.
        // The tutorial uses track 99.
        if (game.GameStyle == MainGame.EGameStyle.eGameStyle_Boss || (game.cur_mapID % 100) % 5 == 0 )
        {
            SoundManager.Instance.BattleStart(0);
        }
        else
        {
            SoundManager.Instance.BattleStart(matchID);
        }
    }

    public void SetSelectAgent(AgentUnity _ag)
    {
        curSelectAgent = _ag;
        if (GameUI.Instance)
        {
            GameUI.Instance.SwitchAgent(curSelectAgent);
        }
    }

    protected Vector3 touchPoint = Vector3.zero;
    private AgentUnity lastAgent;
    /// <summary>
    /// Clamps x to the world center plus or minus the half-height, and z to the center plus or
    /// minus the half-width, leaving y as it is. With the center at the origin and a half-width of
    /// 10, z = 12 becomes 10.
    /// </summary>
    private Vector3 limitPosition(Vector3 inPos)
    {
        if (inPos.x < GetWorldCenter().x - game.mapHalfHeight)
        {
            Vector3 Center = GetWorldCenter();
            inPos.x = Center.x - game.mapHalfHeight;
        }
        if (inPos.x > GetWorldCenter().x + game.mapHalfHeight)
        {
            Vector3 Center = GetWorldCenter();
            inPos.x = Center.x + game.mapHalfHeight;
        }
        if (inPos.z < GetWorldCenter().z - game.mapHalfWidth)
        {
            Vector3 Center = GetWorldCenter();
            inPos.z = Center.z - game.mapHalfWidth;
        }
        if (inPos.z > GetWorldCenter().z + game.mapHalfWidth)
        {
            inPos.z = GetWorldCenter().z + game.mapHalfWidth;
        }

        return inPos;
    }

    /// <summary>
    /// Runs each frame while a drag is held in state 0. It casts against the ground plus the
    /// agent's ray layers, stores the clamped ground point, and sets touchObject and the arrow and
    /// halo colors for any agent hit.
    /// </summary>
    protected void UpdateTouch(AgentUnity curAgent)
    {
        Vector2 tar = Vector2.zero;
        touchObject = null;
        arrow.ResetColor();

        RaycastHit hit;
        if (curAgent != null && GetBestPick(1 << LayerMask.NameToLayer("Ground") | curAgent.rayLayer, out hit))
        {
            tar.Set(hit.point.x, hit.point.z);

            touchPoint = limitPosition(hit.point);

            Transform tran = hit.transform;
            Vector3 pos = tran.position;
            // The bound test below uses the hit object's position rather than the exact hit point.
            tar.Set(pos.x, tran.position.z);

            if (tran.tag != "Ground" &&  WorldBound.Contains(tar))
            {
                touchObject = tran;
                if (tran.tag == "Agent")
                {
                    // When the target is an agent, the arrow snaps to that agent's clamped
                    // position instead of the raw hit point.
                    touchPoint = limitPosition(tran.position);
                    if (curAgent.agent.teamID != tran.GetComponent<AgentUnity>().agent.teamID)
                    {
                        arrow.ChangeColor(GamePrefabs.Instance.Line3DAttack);
                        bottomHalo.renderer.material.color = GamePrefabs.Instance.Line3DAttack;
                        if (curAgent.agent.actionType == Action.ACT_TYPE.ACT_PRIEST)
                        {
                            // Priests are shown a disabled arrow over enemies, matching
                            // ConfirmTouch, which gives priests no enemy orders.
                            arrow.MarkDisable();
                        }
                    }
                    else
                    {
                        arrow.ChangeColor(GamePrefabs.Instance.Line3DHeal);
                        bottomHalo.renderer.material.color = GamePrefabs.Instance.Line3DHeal;
                    }
                }
            }
            else if( curSelectAgent.agent.actionType == Action.ACT_TYPE.ACT_PRIEST)
	        {
                arrow.ChangeColor(GamePrefabs.Instance.Line3DHeal);
                bottomHalo.renderer.material.color = GamePrefabs.Instance.Line3DHeal;
	        }
        }
    }
    /// <summary>
    /// Runs on release. An order is issued once the 0.3 s click delay has run out, or when the
    /// point is at least two agent radii away (a squared distance of 4r² or more). With r = 0.5, a
    /// quick tap closer than 1 unit only selects the agent.
    /// </summary>
    protected void ConfirmTouch(AgentUnity curAgent)
    {
        if (clickDelay <= 0 ||
            (curAgent != null && (touchPoint - curAgent.mTran.position).sqrMagnitude >=
            (curAgent.agent.radius * curAgent.agent.radius * 4)))
        {
            // Only agents on one of the dragging agent's ray layers can be targeted. Same-team
            // targets always get an action order, and enemies only from non-priests.
            if (curAgent != null && touchObject != null && touchObject.tag == "Agent" && ((1 << touchObject.collider.gameObject.layer) & curAgent.rayLayer) != 0)
            {
                AgentUnity victim = touchObject.GetComponent<AgentUnity>();
                if (victim)
                {
                    if (curAgent.agent.teamID == victim.agent.teamID)
                    {
                        SoundManager.Instance.uiSounds.Play("MW_SFX_UI_IG-MarkHealing", gameObject);
                        curAgent.ActionToTarget(victim.agent);
                    }
                    else if (curAgent.agent.actionType != Action.ACT_TYPE.ACT_PRIEST)
                    {
                        SoundManager.Instance.uiSounds.Play("MW_SFX_UI_IG-MarkEnemy", gameObject);
                        curAgent.ActionToTarget(victim.agent);
                    }
                }
            }
            else if (curAgent)
            {
                SoundManager.Instance.uiSounds.Play("MW_SFX_UI_IG-MarkMovement", gameObject);
                curAgent.WalkToTarget(serverPosition(touchPoint));
            }
        }
    }

    /// <summary>
    /// Hover highlight. Enemies get red. A player or ally agent gets white when nothing is
    /// selected, or when it is a player agent and the selection is not a priest; otherwise it gets
    /// green.
    /// </summary>
    protected void ChangeLayer(int layerMask)
    {
        RaycastHit hit;
        AgentUnity ag = null;
        if (GetMoustPick(layerMask, out hit))
        {
            ag = hit.transform.GetComponent<AgentUnity>();
            if (ag.IsPlayerAgent() || ag.IsAlllieAgent())
            {
                if (curSelectAgent == null || ag.IsPlayerAgent() && curSelectAgent.agent.actionType != Action.ACT_TYPE.ACT_PRIEST)
                {
                    if (ag.model != null)
                    {
                        ag.model.gameObject.ShowFrame("LightModelWhite");
                    }
                }
                else
                {
                    if (ag.model != null)
                    {
                        ag.model.gameObject.ShowFrame("LightModelGreen");
                    }
                }
            }
            else
            {
                if (ag.model != null)
                {
                    ag.model.gameObject.ShowFrame("LightModelRed");
                }
            }
        }

        // The previously hovered agent goes back to Default when something else, or nothing, is
        // under the cursor. lastAgent only changes when an agent is hovered.
        if (lastAgent && lastAgent != ag && lastAgent.model != null) lastAgent.model.gameObject.ShowFrame("Default");
        if (ag) lastAgent = ag;

    }

    public bool inTutorial = false;
    /// <summary>
    /// Mouse input runs only while no GameUI exists or its controller is on. The keyboard shortcuts
    /// below run regardless.
    /// </summary>
    protected void UpdateControl()
    {
        if (GameUI.Instance == null || GameUI.Instance.isControllerOn)
        {
            RaycastHit hit;
            if (controlState == 1 && curSkill != null && GetMoustPick(1 << LayerMask.NameToLayer("Ground"), out hit))
            {
                touchPoint = limitPosition(hit.point);
            }

            bottomHalo.renderer.material.color = GamePrefabs.Instance.Line3D;
            if (aimAgent != null)
            {
                bottomHalo.renderer.material.color = GamePrefabs.Instance.Line3DAttack;
            }

            // Handled before the press/hold/release chain so that ConfirmTouch sees curTouchAgent
            // before the release branch clears it.
            if (Input.GetButtonUp("Fire1") && controlState == 0)
            {
                ConfirmTouch(curTouchAgent);
            }

            if (Input.GetButtonDown("Fire1") && curTouchAgent == null)
            {
                touchObject = null;
                if (controlState == 0)
                {
                    // Pick objects take priority over everything else: all of them under the
                    // cursor are picked up and the rest of the frame's control is skipped.
                    RaycastHit[] hits = GetMoustPick(1 << LayerMask.NameToLayer("PickObject"));
                    if (hits != null && hits.Length > 0)
                    {
                        foreach (RaycastHit h in hits)
                        {
                            h.transform.GetComponent<PickObject>().PickUp();
                        }
                        return;
                    }
                    else if (GetMoustPick(1 << LayerMask.NameToLayer("Player"), out hit))
                    {
                        curTouchAgent = hit.transform.GetComponent<AgentUnity>();
                        SetSelectAgent(curTouchAgent);
                        // A non-priest's own collider is turned off during the drag, presumably so
                        // rays can reach targets behind it. It is turned back on at release.
                        if (curTouchAgent.agent.actionType != Action.ACT_TYPE.ACT_PRIEST)
                            curTouchAgent.collider.enabled = false;
						touchPoint = limitPosition(hit.point);
                        SoundManager.Instance.uiSounds.Play("MW_SFX_UI_IG-CharacterClick", gameObject);
                        clickDelay = 0.3f;
                    }
                }
                else if (controlState == 2 && GetMoustPick(1 << LayerMask.NameToLayer("Enemy"), out hit))
                {
                    aimAgent = hit.transform.GetComponent<AgentUnity>();
                    foreach (KeyValuePair<int, AgentUnity> ag in Instance.agentList)
                    {
                        if (ag.Value.IsPlayerAgent() && ag.Value.agent.actionType != Action.ACT_TYPE.ACT_PRIEST)
                        {
                            ag.Value.ActionToTarget(aimAgent.agent);
                        }
                    }
                    curSelectAgent = null;
                    controlState = 0;
                    GameUI.Instance.ShowAim(false);
                    bottomHalo.renderer.material.color = GamePrefabs.Instance.Line3DAttack;
                }
            }

            else if (Input.GetButton("Fire1"))
            {

                if (controlState == 0)
                {
                    UpdateTouch(curTouchAgent);
                }
            }
            else if (Input.GetButtonUp("Fire1"))
            {
                // Releasing during skill placement casts curSkill at the ground point if one is
                // hit. Either way, it leaves placement mode.
                if (controlState == 1)
                {
                    if (curSkill != null && GetMoustPick(1 << LayerMask.NameToLayer("Ground"), out hit))
                    {
                        GameSkillUnity.TryUseSkillPosition(curSkill, hit.point);
                    }

                    controlState = 0;
                    GameUI.Instance.ShowSkillHint(false);
                }

				if (curTouchAgent)
				{
					curTouchAgent.collider.enabled = true;
					curTouchAgent = null;
                }

                aimAgent = null;
            }
        }

        if (curSelectAgent != null)
        {
            // Each of Q, W, E, R and T fires the selected agent's skill at the same index, if the
            // agent has that many skills.
            for (int i = 0; i < skillKey.Length; i++)
                if (Input.GetKeyDown(skillKey[i]) && curSelectAgent.agent.skills.Count > i)
                    GameSkillUnity.TryUseSkill(curSelectAgent.agent.skills[i]);

            ChangeLayer(curSelectAgent.rayLayer | 1 << LayerMask.NameToLayer("Player"));
        }
        else
        {
            ChangeLayer(1 << LayerMask.NameToLayer("Player"));
        }

        // Each of A, S, D, F and G uses the item type i steps after GI_TYPE_WATER_SKILL.
        for (int i = 0; i < elementKey.Length; i++)
        {
            if (Input.GetKeyDown(elementKey[i]))
            {
                UseItem((GameItem.GI_TYPE)((int)GameItem.GI_TYPE.GI_TYPE_WATER_SKILL + i));
            }
        }
    }

    /// <summary>
    /// While true, Update skips UpdateControl. ItemUseCoroutine sets it for the length of the item
    /// effect.
    /// </summary>
    [HideInInspector]
    public bool LockControl = false;

	/// <summary>
	/// Pauses the simulation and animations, locks input and hides the menu for the pre-effect and
	/// camera shake. WaitForSeconds counts scaled time, so the 0.1 s wait stretches if the time
	/// scale is below 1.
	/// </summary>
	IEnumerator ItemUseCoroutine(GameItem.GI_TYPE itemType)
	{
		PauseGame(true);
		LockControl = true;
		GameUI.Instance.HideMenu();
		Transform effect = GameItemUnity.PlayItemSkillVFXPre(itemType);
		ShakeCamera();
		yield return new WaitForSeconds(0.1f);
		ResumeGame();
		LockControl = false;
        GameUI.Instance.ShowMenu();

		GameItemUnity.PlayItemSkillVFX(itemType);
	}

	/// <summary>
	/// Only items the simulation accepts are written to the replay, so a replay repeats exactly the
	/// uses that succeeded.
	/// </summary>
	public void UseItem(GameItem.GI_TYPE itemType)
	{
		if(game.UseItem(itemType))
		{
			game.replay.recordUseItem(itemType);
		}
	}

	/// <summary>
	/// Target of MainGame.useItemCall, which reaches the view only through the simulation.
	/// </summary>
	public void UseItemCallBack(GameItem.GI_TYPE itemType)
	{
		StartCoroutine(ItemUseCoroutine(itemType));
	}

	public void ShakeCamera()
	{
		gameCamera.animation.Play();
	}

    /// <summary>
    /// Once the simulation reports the game as ended, the rest of Update is skipped, so the halo
    /// and arrow stop being updated.
    /// </summary>
    protected void Update()
    {
        if (game != null && game.GameEnd)
        {
            return;
        }
        if (bGameStartUnity)
        {
            if (clickDelay > 0)
            {
                clickDelay -= Time.deltaTime;
            }
            if (!LockControl && !PlayingReplay)
            {
                UpdateControl();
            }
            if (game != null && !gamePause)
            {
                game.UpdateGame(Time.deltaTime);
                // When 180 seconds or less remain and no countdown is running, outside the
                // tutorial, a countdown starts from LeftTime minus 6. Boss games start their own
                // countdown only while IsStartBossCountDown returns 0.
                if (!GameUI.Instance.IsCountDown() && game.GameStyle != MainGame.EGameStyle.eGameStyle_Tutorial && game.LeftTime <= 180f)
                {
                    if (game.GameStyle != MainGame.EGameStyle.eGameStyle_Boss)
                    {
                        GameUI.Instance.StartCountDown(game.LeftTime - 6f);
                    }
                    else if (game.GameStyle == MainGame.EGameStyle.eGameStyle_Boss && GameUI.Instance.IsStartBossCountDown() == 0)
                    {
                        GameUI.Instance.StartCountDownForBoss(5.0f, game.LeftTime - 6f);
                    }
                }
            }
        }

        // The halo follows the selected agent first, then the aimed enemy, and spins slowly.
        // Otherwise it is parked out of view.
        if (curSelectAgent)
        {
            bottomHalo.position = curSelectAgent.transform.position + 0.1f * Vector3.up;
            bottomHalo.RotateAround(Vector3.up, 1 * Time.deltaTime);
        }
        else if (aimAgent)
        {
            bottomHalo.position = aimAgent.transform.position + 0.1f * Vector3.up;
            bottomHalo.RotateAround(Vector3.up, 1 * Time.deltaTime);
        }
        else
        {
            bottomHalo.position = Vector3.one * 1000;
        }

        if (curTouchAgent)
        {
            // The arrow is drawn only while Fire1 is held and mouse control is allowed. It is
            // thicker when aimed at an object (0.45) than at the ground (0.15).
            if ((Input.GetButton("Fire1") || Input.GetButtonDown("Fire1")) &&
                (GameUI.Instance == null || GameUI.Instance.isControllerOn))
            {
                if (touchObject != null)
                {
                    arrow.Draw3DArrow(curTouchAgent.mTran, touchPoint, 0.45f);
                }
                else
                {
                    arrow.Draw3DArrow(curTouchAgent.mTran, touchPoint, 0.15f);
                }
            }
            else
            {
                arrow.HideThis();
            }
        }
        else
        {
            arrow.HideThis();
        }

        if (controlState == 1 && curSkill != null)
        {
            rangeHalo.position = touchPoint + Vector3.up * 0.001f;
            // The scale is the skill diameter times 0.1. For example, a diameter of 20 gives a
            // uniform scale of 2.
            rangeHalo.localScale = Vector3.one * GameSkillUnity.GetDiameter(curSkill) * 0.1f;
        }
        else
        {
            rangeHalo.position = Vector3.one * 1000;
        }

    }
    /// <summary>
    /// Index i fires skills[i] of the selected agent in UpdateControl.
    /// </summary>
    private KeyCode[] skillKey = 
    {
        KeyCode.Q, KeyCode.W,KeyCode.E,KeyCode.R,KeyCode.T
    };

    /// <summary>
    /// Index i maps to the item type i steps after GI_TYPE_WATER_SKILL.
    /// </summary>
    private KeyCode[] elementKey =
    {
        KeyCode.A, KeyCode.S,KeyCode.D,KeyCode.F,KeyCode.G
    };

    /// <summary>
    /// Item id mapped to the amount collected this match. Cleared in GameInit and sent as rewards
    /// in End.
    /// </summary>
    public Dictionary<int, int> getitems = new Dictionary<int, int>();

    /// <summary>
    /// Set by On_StartBoss.
    /// </summary>
    public long BossDBId { get; private set; }
    public int myTeamID = -1;
    [HideInInspector]
    public MainGame game;

    /// <summary>
    /// Numbered 0 to 4 in the same order as the names.
    /// </summary>
    public enum EMT_TYPE
    {
        EMT_NORMAL = 0,
        EMT_WATER = 1,
        EMT_FIRE = 2,
        EMT_WIND = 3,
        EMT_EARTH = 4,
    }

    /// <summary>
    /// Set to 0.3 when a player agent is pressed and reduced by Time.deltaTime in Update. While it
    /// is positive, ConfirmTouch only acts on points at least two radii away.
    /// </summary>
    float clickDelay = 0;
}
