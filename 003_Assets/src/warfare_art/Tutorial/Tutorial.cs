/*
 * Runs a scripted tutorial match as a linear state machine over TutorialState. NextStep reports
 * the step being left to the server, moves tutorialStep forward by one and runs that step's setup:
 * spawning agents through delayed coroutines, adding skills, or opening a plot dialog. Some steps
 * call NextStep again at once to pass straight through. Each frame, Update checks the current
 * step's exit condition (targets reached, enemy dead, health restored, coin picked) and advances
 * or ends the match, while OnGUI draws a pointing hand. ShowHint wires plot dialogs to OnProgress,
 * which plays voice lines and unlocks control, and to OnEnd, which runs per-plot follow-ups.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TheGate;

public class Tutorial : MonoBehaviour
{
    /// <summary>
    /// The declaration order is the tutorial order, because NextStep advances by adding one.
    /// Inserting a member shifts every later step and the step number reported to the server.
    /// </summary>
    public enum TutorialState
    {
        MovieSection1,          // 劇情對話
        MovieSection2,          // 初始角色出現
        HowToMove,              // 說明角色如何移動
        RemeberMove,            // 訓練 - 移動
        HowToAttack,            // 敵人出現, 戰士說明如何攻擊
        HowToHeal,              // 治療師出現, 戰士說明小地圖會看血量
        HowToHealSelf,          // 戰士說明如何加全隊血
        RealBattle,             // 實戰
        TouchTheWarrior,        // 觸碰戰士
        HowToUseSkill,          // 治療師說明戰士技能 - 挑釁
        HowToAuto,              // 說明如何挑戰自動戰鬥
        HowToPick,              // 掉寶, 結束
        TutorialEnd,
    }

    /// <summary>
    /// This is compared against sqrMagnitude, so it is a squared distance: 20 means about 4.47
    /// world units.
    /// </summary>
    const float moveHitDistance = 20f;

    /// <summary>
    /// Update and OnGUI branch on this every frame. It starts at MovieSection1, the enum's zero
    /// value, unless the serialized value says otherwise.
    /// </summary>
    public TutorialState tutorialStep;
    public Transform Arrow;
    public Texture ArrowPoint;
    Transform Arrow2;
    /// <summary>
    /// Pulses between 0.5 and 1 when DrawHand is asked to scale. At a rate of 0.5 per second, one
    /// shrink from 1 to 0.5 takes one second.
    /// </summary>
    float scaleFactor = 1f;     // 指標大小縮放
    float scaleDir = -0.5f;    // 指標大小變化方向 及 速度
    public AudioClip[] TextVO;
    public AudioSource TextVOSource;
    /// <summary>
    /// Holds the main music volume from before a voice line halved it, so OnProgress can restore it
    /// when the next page starts.
    /// </summary>
    float cacheMusicVolumn;

    /// <summary>
    /// The spawn coroutines and step handlers assign these. enemy is overwritten by each new spawn,
    /// so it always refers to the most recently created enemy.
    /// </summary>
    AgentUnity warrior, doctor, enemy;
    /// <summary>
    /// p1 is the world-space move target set by FirstStep. p1Step and p2Step count targets reached,
    /// and RemeberMove advances only when both equal 1.
    /// </summary>
    Vector3 p1, p2;
    int p1Step, p2Step;
    int subState = 0;       // 關卡下子事件的狀態
    Panel_Plot curPlotDlg;  // 劇情對話框
    Transform coin;
    /// <summary>
    /// Reused by CreateActor and cleared at the start of every call, so it holds only the skills of
    /// the card currently being created.
    /// </summary>
    Dictionary<int, int> skillList = new Dictionary<int, int>();
    Camera cam;
    float pointLerp = 0; // 手指指標移動的新距離
    bool addTime = true; // 手指移動是往 出發點 或 終點

    void Start()
    {
        cam = Camera.main;
        if (cam == null)
        {
            Debug.Break();
        }
	
        // PingPong makes the arrow's animation play forward and back instead of stopping at its
        // end.
        Arrow.animation.wrapMode = WrapMode.PingPong;
        // The tutorial starts with the auto, config, element gauge and aim widgets hidden.
        GameUI.Instance.ShowAuto(false);
        GameUI.Instance.ShowConfig(false);
        GameUI.Instance.ShowElementGage(false);
        GameUI.Instance.ShowAim(false);
    }

    public void TutorialStart()
    {
    }

    /// <summary>
    /// 建立角色
    /// </summary>
    TheGate.Agent CreateActor(int cardID, b2Vec2 position)
    {
        // Builds a slot-to-skill map and skips zero entries while keeping the original indices.
        // For example, a card with skills {a, 0, b} yields {0: a, 2: b}.
        skillList.Clear();

        for (int i = 0; i < DataManager.Instance.CardData[cardID].Skill.Length; i++)
        {
            int skillID = DataManager.Instance.CardData[cardID].Skill[i];

            if (skillID != 0)
            {
                skillList[i] = skillID;
            }
        }

        return MainGameUnity.Instance.game.pc.CreateFriendAgent(0, cardID, 1, skillList, null, position, null);
    }

    /// <summary>
    /// 電影劇情建立角色
    /// </summary>
    void CreateMovieActors()
    {
        TheGate.Agent agent;
        
        // Four friendly actors are placed symmetrically at x = ±14, y = ±5, and each gets 1000
        // health. The NPC at the origin is stored in enemy, which enables the team check in
        // Update's MovieSection1 branch.
        agent = CreateActor(10024, new b2Vec2(14f, -5f));
        agent.maxHealth = 1000;
        agent.health = agent.maxHealth;

        agent = CreateActor(10007, new b2Vec2(14f, 5f));
        agent.maxHealth = 1000;
        agent.health = agent.maxHealth;
        
        agent = CreateActor(10014, new b2Vec2(-14f, -5f));
        agent.maxHealth = 1000;
        agent.health = agent.maxHealth;
        
        agent = CreateActor(10017, new b2Vec2(-14f, 5f));
        agent.maxHealth = 1000;
        agent.health = agent.maxHealth;

        agent = MainGameUnity.Instance.game.pc.CreateNPC(1, 15003, 10, DataManager.Instance.CardData[15003].Skill, new b2Vec2(0f, 0f), 0, 0, 0);
        enemy = MainGameUnity.Instance.GetAgentFromID(agent.id);
    }

    /// <summary>
    /// 出現戰士
    /// </summary>
    IEnumerator FirstStep()
    {
        // Plays the spawn effect and sound first, then waits one second, so the warrior appears
        // after the effect. OnProgress starts this coroutine on page index 1 of plot 100100.
        Instantiate(VFXManager.Instance.CommonVFX[3], MainGameUnity.Instance.clientPosition(new b2Vec2(0, -3)), Quaternion.identity);
        GameSkillUnity.PlaySkillSFX(999901, MainGameUnity.Instance.clientPosition(new b2Vec2(0, -3)));
        yield return new WaitForSeconds(1);
        Agent agent = MainGameUnity.Instance.game.pc.CreatePlayerAgent(0, 119, 1, null, null, new b2Vec2(0, -3), null);
        AgentUnity ag = MainGameUnity.Instance.GetAgentFromID(agent.id);
        if (ag)
        {
            // The warrior becomes the player-controlled agent with its AI disabled, so it only
            // acts on input.
            ag.SetPlayerAgent(true);
            ag.agent.isAI = false;

            warrior = ag;
        }
        
        // The first move target for RemeberMove is set here, after the warrior exists.
        p1 = MainGameUnity.Instance.clientPosition(new b2Vec2(3, -8));
    }

    /// <summary>
    /// 出現治療師
    /// </summary>
    IEnumerator HealerAppear()
    {
        Instantiate(VFXManager.Instance.CommonVFX[3], MainGameUnity.Instance.clientPosition(new b2Vec2(-12, -4)), Quaternion.identity);
        GameSkillUnity.PlaySkillSFX(999901, MainGameUnity.Instance.clientPosition(new b2Vec2(-12, -4)));
        yield return new WaitForSeconds(1);
        // The healer joins as an ally with AI off, and is made a player agent only after its hint
        // dialog has been opened. OnEnd for plot 100103 turns its AI off again.
        Agent agent = MainGameUnity.Instance.game.pc.CreatePlayerAgent(0, 118, 1, null, null, new b2Vec2(-12, -4), null);
        AgentUnity ag = MainGameUnity.Instance.GetAgentFromID(agent.id);
        if (ag)
        {
            ag.SetPlayerAgent(false);
            ag.SetPlayerAlllie(true);
			ag.agent.isAI = false;
			
            doctor = ag;
        }
        ShowHint(100103);
        doctor.SetPlayerAgent(true);
    }

    /// <summary>
    /// 出現敵人
    /// </summary>
    IEnumerator EnemyAppear()
    {
        Instantiate(VFXManager.Instance.CommonVFX[3], MainGameUnity.Instance.clientPosition(new b2Vec2(15, -8)), Quaternion.identity);
        GameSkillUnity.PlaySkillSFX(999901, MainGameUnity.Instance.clientPosition(new b2Vec2(15, -8)));
        yield return new WaitForSeconds(1);
        // Any birth sequence is cut short so the enemy can act immediately.
        Agent agent = MainGameUnity.Instance.game.pc.CreateNPC(1, 101, 1, null, new b2Vec2(15, -8f), 0f, 0f, 0f);
        if (agent.myBorn != null)
            agent.myBorn.BornEnd();

        AgentUnity ag = MainGameUnity.Instance.GetAgentFromID(agent.id);
        if (ag)
        {
            ag.SetPlayerAgent(false);
            enemy = ag;

            // The enemy faces the -x side and is sent at the warrior. Halving both max and current
            // health keeps its ratio: 800/800 becomes 400/400.
            ag.agent.direction = new b2Vec2(-1, 0);
            ag.agent.maxHealth /= 2;
            ag.agent.health /= 2;
            enemy.agent.ActionToTarget(warrior.agent);
        }
    }

    /// <summary>
    /// 敵人瞬間移動離開畫面
    /// </summary>
    IEnumerator bossTeleport()
    {
        // Total timeline is 1 + 3 + 5 + 2 = 11 seconds: provoke animation, walk to the
        // (-halfWidth, +halfHeight) map corner, disappear, then advance the step.
        yield return new WaitForSeconds(1);
		enemy.agAnim.OnProvoke();
        yield return new WaitForSeconds(3);
        enemy.agent.WalkToTarget(new b2Vec2(-MainGameUnity.Instance.game.mapHalfWidth, MainGameUnity.Instance.game.mapHalfHeight));
        yield return new WaitForSeconds(5);
        enemy.agent.SetState(Agent.AG_STATES.STATE_DISAPPEAR);
        yield return new WaitForSeconds(2);
        NextStep();
    }

    //血條暗網說明
    IEnumerator healthBarHighlight()
    {
        // Gives the warrior its slot-0 skill with a 9-second cooldown, clears the selection after
        // 1.5 seconds, shows a non-locking hint and resets subState for the next sub-event.
        GameSkill sk = GameSkill.AddSkillToAgent(warrior.agent, 31701);
        sk.coolDownTime = 9f;
        GameUI.Instance.SetSkills(warrior, 0);
        yield return new WaitForSeconds(1.5f);
        MainGameUnity.Instance.SetSelectAgent(null);
        ShowHint(100105, false);

        subState = 0;
    }


    /// <summary>
    /// 跳到下個教學的步驟
    /// </summary>
    public void NextStep()
    {
        // The step being left is reported before the increment, so each pass-through step below
        // also sends its own number.
        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.UpdateStatTutorial((int)tutorialStep));

        pointLerp = 0;    
        // Pass-through cases recurse. Starting from MovieSection1, the server gets 0, the step
        // becomes MovieSection2, the nested call sends 1, and the step settles on HowToMove with
        // hint 100100.
        tutorialStep = tutorialStep + 1;
        SoundManager.Instance.uiSounds.Play("UI_TutorialTaskSuccess", this.gameObject);

        switch (tutorialStep)
        {
            case TutorialState.MovieSection2:   // 初始角色出現
                    NextStep();
                break;

            case TutorialState.HowToMove:       // 說明角色如何移動
                ShowHint(100100, true);
                break; 

            case TutorialState.RemeberMove:     // 訓練 - 移動
                NextStep();
                break;
            
            case TutorialState.HowToAttack:     // 敵人出現, 戰士說明如何攻擊
                // Clearing enemy stops Update's HowToAttack death check from firing on the
                // previous enemy during EnemyAppear's one-second delay.
                enemy = null;
                StartCoroutine(EnemyAppear());
                break;
            
            case TutorialState.HowToHeal:       // 治療師出現, 戰士說明小地圖會看血量
                // At full health the warrior takes 30% damage, otherwise Update's HowToHeal check
                // would pass at once. CeilToInt rounds toward positive: with max 1001, -300.3
                // becomes -300.
                if (warrior.agent.health >= warrior.agent.maxHealth)
                {
                    warrior.agent.HealthChange(Mathf.CeilToInt(-warrior.agent.maxHealth * 0.3f), null, MainGame.EMT_TYPE.EMT_FIRE, Agent.AG_HURT_TYPE.AG_HURT_NATURAL);
                }
               
                warrior.SetPlayerAgent(false);
                warrior.SetPlayerAlllie(true);
                StartCoroutine(HealerAppear());
                break;
            
            case TutorialState.HowToHealSelf:   // 戰士說明如何加全隊血
                NextStep();
                break;
            
            case TutorialState.RealBattle:      // 實戰
                // A single enemy at (14, -10) is forced onto a fresh AI order against the warrior.
                // Its health is cut to 75%, so a 1000 max becomes 750, full.
                TheGate.Agent agent = MainGameUnity.Instance.game.pc.CreateNPC(1, 101, 1, null, new b2Vec2(14f, -10f), 0, 0, 0);
                if (agent.myBorn != null)
                    agent.myBorn.BornEnd();

                agent.aiModule.SetNextOrderForce();
                agent.ActionToTarget(warrior.agent);
                
                AgentUnity ag = MainGameUnity.Instance.GetAgentFromID(agent.id);
                if (ag)
                {
                    ag.SetPlayerAgent(false);
                    enemy = ag;
                    ag.agent.maxHealth = (long)(ag.agent.maxHealth * 0.75f);
                    ag.agent.health = ag.agent.maxHealth;
                }
                // The warrior is set to find nearby targets by itself during the real battle.
                warrior.agent.myAction.AutoFindNearby = true;
                warrior.SetPlayerAgent(true);
                break;

            case TutorialState.TouchTheWarrior: // 觸碰戰士
                // The warrior's slot-0 skill gets a 6-second cooldown before the step passes
                // straight on to HowToUseSkill.
                GameSkill s = GameSkill.AddSkillToAgent(warrior.agent, 31701);
                s.coolDownTime = 6f;
                GameUI.Instance.SetSkills(warrior, 0);
                NextStep();
                break;
            
            case TutorialState.HowToUseSkill:   // 治療師說明戰士技能 - 挑釁
                ShowHint(100106, false);
                doctor.SetPlayerAgent(false);
                doctor.SetPlayerAlllie(true);
                // UseSKill is subscribed to a static skill-use event, so any skill use during
                // HowToUseSkill resumes the game.
                GameSkill.useSkillCall += UseSKill;
                break;

            case TutorialState.HowToAuto:       // 說明如何挑戰自動戰鬥
                warrior.SetPlayerAgent(true);
                warrior.agent.SetAI(false);
                warrior.agent.isPlayerAgent = true;
                doctor.agent.isPlayerAgent = true;
                // OnAuto does its work only while subState is 0.
                OnAuto(true);
                break;

            case TutorialState.HowToPick:       // 掉寶, 結束
                warrior.SetPlayerAgent(false);
                warrior.SetPlayerAlllie(true);
                doctor.SetPlayerAgent(false);
                doctor.SetPlayerAlllie(true);

                // subState is reset so Update's HowToPick branch can end the match once the coin
                // is gone.
                DropCoin();
                subState = 0;
                ShowHint(100108, false);
                break;
        }
    }

    public void DropCoin()
    {
        // The very large life keeps the coin around until picked. Update watches coin == null,
        // which Unity's overloaded equality also reports for destroyed objects.
        coin = Instantiate(GamePrefabs.Instance.PickObjectPrefabs[0], MainGameUnity.Instance.clientPosition(new b2Vec2(13, -4)), Quaternion.identity) as Transform;
        coin.GetComponent<PickObject>().Init(false, 0, false);
        coin.GetComponent<PickObject>().life = 99999;
    }

    private void Update()
    {
        // These floors run every frame, before the control lock check, so warrior and doctor never
        // stay below 30%. With max 1000, any health at or under 300 is set to 300.
        if (warrior != null && warrior.agent.health <= warrior.agent.maxHealth * 0.3f)
            warrior.agent.health = (long)(warrior.agent.maxHealth * 0.3f);
        if (doctor != null && doctor.agent.health <= doctor.agent.maxHealth * 0.3f)
            doctor.agent.health = (long)(doctor.agent.maxHealth * 0.3f);
        
        // While a dialog holds the lock, input, step checks and the pointer timer all stop.
        // OnProgress releases the lock on a plot's last page.
        if (MainGameUnity.Instance.LockControl)//戰鬥锁住，不Update
        {
            return; 
        }

        if (Input.GetButtonDown("Fire1"))
        {
            if (curPlotDlg != null)
            {
                // A click advances the open plot dialog.
                curPlotDlg.OnClick();        
            }
        }

        // In HowToHealSelf the value ping-pongs 0→1→0, one second each way, to drive OnGUI's lerp.
        // In all other steps it ramps from 0 to 1 and wraps back to 0.
        if (tutorialStep == TutorialState.HowToHealSelf)
        {
            if (addTime)
            {
                pointLerp += Time.deltaTime;
            }
            else
            {
                pointLerp -= Time.deltaTime;
            }
            if (pointLerp > 1f)
            {
                pointLerp = 1f;
                addTime = false;
            }
            if (pointLerp < 0f)
            {
                pointLerp = 0f;
                addTime = true;
            }
        }
        else
        {
            pointLerp += Time.deltaTime;
            if (pointLerp > 1f)
            {
                pointLerp = 0f;
            }
        }

        if (tutorialStep == TutorialState.MovieSection1)
        {
            // 劇情對話
            // 關卡一開始
            if (enemy != null)
            {
                // The movie section ends once no agent with teamID 0 has health above zero, but
                // this is checked only after an enemy has been stored.
                bool noEnemy = true;

                foreach (var a in MainGameUnity.Instance.agentList)
                {
                    Agent ag = a.Value.agent;
                    if (ag.health > 0 && ag.teamID == 0)
                    {
                        noEnemy = false;
                        break;
                    }
                }

                if (noEnemy)
                {
                    NextStep();
                }
            }

            // It also advances as soon as the game is running and unpaused.
            if (MainGameUnity.Instance != null && MainGameUnity.Instance.isGameStart() && !MainGameUnity.Instance.IsGamePaused())
            {
                NextStep();
            }
        }
        else if (tutorialStep == TutorialState.MovieSection2)
        {
            // 初始角色出現
        }
        else if (tutorialStep == TutorialState.HowToMove)
        {
            // 說明角色如何移動
        }
        else if (tutorialStep == TutorialState.RemeberMove)
        {
            // 訓練 - 移動
            if (Arrow)
            {
                Arrow.position = p1;

                // A target counts as reached when either character is within the squared distance.
                // Destroying the arrow makes the Unity null check fail afterwards, so each counter
                // increments only once.
                if ((warrior.mTran.position - p1).sqrMagnitude <= moveHitDistance ||
                    (doctor.mTran.position - p1).sqrMagnitude <= moveHitDistance)
                {
                    Destroy(Arrow.gameObject);
                    p1Step++;
                }
            }

            if (Arrow2)
            {
                Arrow2.position = p2;

                if ((warrior.mTran.position - p2).sqrMagnitude <= moveHitDistance ||
                    (doctor.mTran.position - p2).sqrMagnitude <= moveHitDistance)
                {
                    Destroy(Arrow2.gameObject);
                    p2Step++;
                }
            }

            if (p1Step == p2Step && p2Step == 1)
            {
                NextStep();
            }
        }
        else if (tutorialStep == TutorialState.HowToAttack)
        {
            // 敵人出現, 戰士說明如何攻擊
            if (enemy != null && enemy.agent.IsActive() == false) // 敵人死亡
            {
                NextStep();
            }
        }
        else if (tutorialStep == TutorialState.HowToHeal)
        {
            // 治療師出現, 戰士說明小地圖會看血量
            if (warrior.agent.health >= warrior.agent.maxHealth)
            {
                NextStep();
            }
        }
        else if (tutorialStep == TutorialState.HowToHealSelf)
        {
            // 戰士說明如何加全隊血

            // 角色位置加上手指圖案
            if (Arrow)
            {
                // The arrow is hidden but still moved to an offset of (-6, 0, 6) from the healer,
                // because OnGUI uses its position as the end point of the hand's path.
                Arrow.position = doctor.mTran.position + new Vector3(-6, 0, 6);
                Arrow.gameObject.SetActiveRecursively(false);
            }

            // 被治療之後
            if (doctor.agent.health >= doctor.agent.maxHealth)
            {
                NextStep();
            }
        }
        else if (tutorialStep == TutorialState.RealBattle)
        {
            // 實戰
            if (enemy.agent.health < enemy.agent.maxHealth * 0.3f)//血量剩30%
            {
                MainGameUnity.Instance.PauseGame(false);
                NextStep();
            }
        }
        else if (tutorialStep == TutorialState.TouchTheWarrior)
        {
            // 觸碰戰士
            if (MainGameUnity.Instance.curSelectAgent == warrior && subState == 0)
            {
                NextStep();
            }
        }
        else if (tutorialStep == TutorialState.HowToUseSkill)
        {
            // enemy here is the RealBattle spawn, so this waits for that enemy to die.
            if (enemy.agent.health <= 0)
            {
                NextStep();
            }
        }
        else if (tutorialStep == TutorialState.HowToAuto)
        {
            // 說明如何挑戰自動戰鬥
            if (subState == 0)
            {
                // Phase 0 waits for the warrior's slot-0 cooldown to finish, then shows the hint,
                // pauses and moves to phase 1.
                GameSkill skill = warrior.agent.skills[0];
                if (skill.curCoolTime <= 0)
                {
                    ShowHint(100108);
                    MainGameUnity.Instance.PauseGame(false);
                    subState = 1;
                }
            }
            else if (subState == 1)
            {
                bool allDead = true;

                foreach (var a in MainGameUnity.Instance.agentList)
                {
                    // Phase 1 ends the match when no agent with teamID 1 has health above zero.
                    // Setting subState to 2 first keeps EndTutorial from running again.
                    if (a.Value.agent.teamID == 1 && a.Value.agent.health > 0)
                    {
                        allDead = false;
                    }
                }

                if (allDead)
                {
                    subState = 2;
                    EndTutorial();
                }
            }
        }
        else if (tutorialStep == TutorialState.HowToPick)
        {
            // 掉寶, 結束
            if (coin == null && subState == 0)
            {
                // subState 1 keeps EndTutorial from being called on later frames.
                subState = 1;
                EndTutorial();
            }
        }
    }
    
    /// <summary>
    /// Both arguments are ignored; only the current step matters.
    /// </summary>
    public void UseSKill(TheGate.Agent owner, TheGate.GameSkill _skill)
    {
        if (tutorialStep == TutorialState.HowToUseSkill)
        {
            MainGameUnity.Instance.ResumeGame();
        }
    }

    void OnAuto(bool value)
    {
        // The value argument is not read. The healer gets a slot-1 skill with a 6-second cooldown.
        if (tutorialStep == TutorialState.HowToAuto && subState == 0)
        {
            doctor.SetPlayerAgent(true);
            GameSkill dcSkill = GameSkill.AddSkillToAgent(doctor.agent, 11301);
            dcSkill.coolDownTime = 6f;
            GameUI.Instance.SetSkills(doctor, 1);

            Agent agent = null;
            AgentUnity ag = null;

            // 敵人三個出現
            for (int i = -1; i < 2; i++)
            {
                // Mathf.Sign(0) returns 1, so i = -1, 0 and 1 place enemies at (-13, 13), (0, -13)
                // and (13, -13). Each gets 40% health, and enemy ends up pointing at the last one.
                agent = MainGameUnity.Instance.game.pc.CreateNPC(1, 200, 1, null, new b2Vec2(13f * i, -13f * Mathf.Sign(i)), 0f, 0f, 0f);
                
                ag = MainGameUnity.Instance.GetAgentFromID(agent.id);
                if (ag)
                {
                    ag.SetPlayerAgent(false);
                    enemy = ag;
                    agent.maxHealth = (long)(agent.maxHealth * 0.4f);
                    agent.health = agent.maxHealth;
                }
            }

            TutorialManager.Instance.SetTutorialState(3);
            // Registers a pre-responder on the auto button that clears its PreClickValid flag on
            // each press.
            GameUI.Instance.GetAutoButton().GetComponent<XUIButton>().AddPreResponder(AutoPreDelegate);
        }
    }

    void AutoPreDelegate(GameObject obj)
    {
        obj.GetComponent<XUIButton>().PreClickValid = false;
    }

    void DrawHand(Vector2 v2)
    {
        // GUI space has y pointing down, so the y coordinate is flipped with Screen.height. The
        // texture is shifted up and left by 20% of its size.
        GUI.DrawTexture(new Rect(v2.x - ArrowPoint.width * 0.2f, Screen.height - v2.y - ArrowPoint.height * 0.2f, ArrowPoint.width, ArrowPoint.height), ArrowPoint);
    }

    void DrawHand(Vector3 _position, bool scale)
    {
        // A world position is projected to screen space. When scale is true the hand also pulses
        // in size; otherwise it is reset to full size.
        Vector3 pos = cam.WorldToScreenPoint(_position);

        if (scale)
        {
            scaleFactor += scaleDir * Time.deltaTime;

            if (scaleFactor < 0.5f)
            {
                scaleFactor = 0.5f;
                scaleDir = -scaleDir;
            }
            if (scaleFactor > 1f)
            {
                scaleFactor = 1;
                scaleDir = -scaleDir;
            }
        }
        else
        {
            scaleFactor = 1;
        }


        float w = ArrowPoint.width * scaleFactor;
        float h = ArrowPoint.height * scaleFactor;
        
        // With a 100x100 texture at scaleFactor 0.5, a 50x50 rect is drawn, offset by 10 pixels up
        // and left.
        GUI.DrawTexture(new Rect(pos.x - w * 0.2f, Screen.height - pos.y - h * 0.2f, w, h), ArrowPoint);
    }

	void OnGUI () 
    {
        if (MainGameUnity.Instance.LockControl)//戰鬥锁住，不OnGUI
        {
            return; 
        }

        if (tutorialStep == TutorialState.HowToMove)
        {
            //說明角色如何移動
        }
        else if (tutorialStep == TutorialState.HowToAttack)
        {
            //敵人出現, 戰士說明如何攻擊
        }
        else if (tutorialStep == TutorialState.HowToHeal)
        {
            // 治療師出現, 戰士說明小地圖會看血量
        }
        else if (tutorialStep == TutorialState.HowToHealSelf)
        {
            // 戰士說明如何加全隊血
            if (doctor != null && doctor.agent.GetTarget() != doctor.agent)
            {
                // The hand slides between the healer and the hidden arrow at pointLerp while the
                // healer's target is something other than itself.
                DrawHand(Vector3.Lerp(doctor.mTran.position, Arrow.position, pointLerp), false);
            }
        }
        else if (tutorialStep == TutorialState.RealBattle)
        {
            // 實戰
        }
        else if (tutorialStep == TutorialState.TouchTheWarrior)
        {
            if (MainGameUnity.Instance.curSelectAgent != warrior && subState == 0)
            {
                // The hand pulses over the warrior until the player selects it.
                DrawHand(warrior.mTran.position, true);
            }
        }
        else if (tutorialStep == TutorialState.HowToUseSkill)
        {
        }
        else if (tutorialStep == TutorialState.HowToAuto)
        {
        }
        else if (tutorialStep == TutorialState.HowToPick)
        {
            // The hand pulses over the coin while its PickObject state is not 0.
            if (coin && coin.GetComponent<PickObject>().State != 0)
            {
                DrawHand(coin.position, true);
            }
        }
    }

    private void onAutoPopupEnd(PopupEndResult res)
    {
        if (res == PopupEndResult.CANCEL)
        {
            // A CANCEL result stores 1 under the auto setting key and any other result stores 0.
            // Either way the match then ends.
            PlayerPrefs.SetInt(GameConfig.KEY_AutoOnOff, 1);
            PlayerPrefs.Save();
        }
        else
        {
            PlayerPrefs.SetInt(GameConfig.KEY_AutoOnOff, 0);
            PlayerPrefs.Save();
        }
        subState = 1;

        EndTutorial();
    }

    void ShowHint(int plotID, bool lockControl = true)
    {
        if (PanelManagerCtrl.Instance)
        {
            // The lock is applied before loading, so if the plot fails to load, the dialog is
            // destroyed but LockControl keeps the requested value.
            MainGameUnity.Instance.LockControl = lockControl;
            PanelManagerCtrl.ShowDialog("Plot_Dlg");
            curPlotDlg = PanelManagerCtrl.GetDialogComponent<Panel_Plot>("Plot_Dlg");
            if (!curPlotDlg.LoadPlot(plotID))
            {
                PanelManagerCtrl.DestroyDialog("Plot_Dlg");
                return;
            }
            curPlotDlg.onProgress += OnProgress;
            curPlotDlg.onFinished += OnEnd;
            // Page 0 is passed to OnProgress by hand here, so the first voice line and the
            // last-page unlock also apply to single-page plots.
            OnProgress(plotID, 0);
        }
    }

    void EndTutorial()
    {
        // Setting the step to TutorialEnd makes every branch in Update and OnGUI stop matching.
        // The match then ends as a win with an empty reward dictionary.
        TutorialManager.Instance.SetTutorialState(0);
        tutorialStep = TutorialState.TutorialEnd;
        MainGameUnity.Instance.game.GameEnd = true;
        MenuObject.Instance.On_MatchEnd(true, new Dictionary<int, int>(), null, null, 0);
    }

    void OnEnd(int plotID)
    {
        if (plotID == 100100)
        {
            // Plot 100100 moves the step from HowToMove to RemeberMove, and that step passes
            // straight on to HowToAttack.
            NextStep();
        }
        else if (plotID == 100103)
        {
            doctor.agent.SetAI(false);
        }
        else if (plotID == 100106)
        {
            TutorialManager.Instance.SetTutorialState(2);
        }
        else if (plotID == 100108)
        {
            MainGameUnity.Instance.ResumeGame();
        }
    }

    void OnProgress(int plotID, int inx)
    {
        Debug.Log("OnProgress " + plotID + " " + inx + " " + curPlotDlg.GetContentLength());
        // 播放語音
        if (TextVOSource != null && TextVOSource.clip != null)
        {
            // The clip stays assigned after its first use, so every later page stops it and
            // restores the cached music volume before a new line starts.
            TextVOSource.Stop();
            SoundManager.Instance.MainMusicVolume = cacheMusicVolumn;
        }

        // The page index is one-based and zero-padded: plot 100100, index 0 becomes
        // "Plot-100100-01", and index 9 becomes "Plot-100100-10".
        string lookupName = string.Format("Plot-{0}-{1:00}", plotID, inx + 1);
        LogManager.Log_Debug(lookupName);
        foreach (AudioClip ac in TextVO)
        {
            if (ac.name.Contains(lookupName))
            {
                // The first clip whose name contains the key is played, and the music is halved
                // while it plays.
                cacheMusicVolumn = SoundManager.Instance.MainMusicVolume;
                TextVOSource.clip = ac;
                TextVOSource.Play();
                SoundManager.Instance.MainMusicVolume *= 0.5f;
                break;
            }
        }

        // 創造主角戰士
        if (plotID == 100100 && inx == 1)
        {
            StartCoroutine(FirstStep());
        }

        if (plotID != 100105)
        {
            // On a plot's last page (a content length of 3 means index 2), control is released and
            // the dialog's collider is removed. Plot 100105 skips this.
            if (inx == curPlotDlg.GetContentLength() - 1)
            {
                MainGameUnity.Instance.LockControl = false;
                if (curPlotDlg.collider)
                {
                    Destroy(curPlotDlg.collider);
                }
            }
        }
    }
}
