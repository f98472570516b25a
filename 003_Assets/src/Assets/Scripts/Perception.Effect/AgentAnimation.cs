/*
 * Drives an agent's legacy Animation component and passes each action on to a list of accessory
 * animators. Start finds the sibling AgentUnity and calls AnimInit, which sets wrap modes and
 * layers: looping locomotion goes on layer -1, damage on 0, and one-shot actions on 1. Game code
 * then calls the action methods for attack, magic, damage, death, dizzy and pause. Most of them
 * play a clip and forward the same call to each AccessoryAnimation, and some schedule a delayed
 * callback or effect through a coroutine. Update runs every frame and switches between curMoveAnim
 * and curIdleAnim based on the agent's speed and state, so those two fields are the state the
 * action methods change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
public class AgentAnimation : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Clip names are looked up in mAnim. When a name has no matching clip the indexer returns
	/// null, and AnimInit skips setup for that clip.
	/// </summary>
	public string AniName_Idle = string.Empty;
	
	public string AniName_Move = string.Empty;
	
	/// <summary>
	/// DoAttack picks one of these at random each time. AnimInit and Update loop over every entry,
	/// so the array must not be null.
	/// </summary>
	public string[] AniName_Attack;
	
	public string AniName_CritAttack = string.Empty;
	
	public string AniName_Death = string.Empty;
	
	public string AniName_Damage = string.Empty;
	
	public string AniName_Dizzy = string.Empty;
	
	public string AniName_Magic;
	
	public string AniName_Out = string.Empty;
	
	public string AniName_Dash = string.Empty;
	
	/// <summary>
	/// Agent speed at which the move clip plays at its normal rate, before model scale. Update
	/// divides the agent's speed by this value times ModelScale.
	/// </summary>
	public float AniMove_Speed;
	
	/// <summary>
	/// Seconds that DoAttack waits before it calls its callback.
	/// </summary>
	public float AniAttack_Time;
	
	/// <summary>
	/// Seconds that DoCritAttack waits before it calls its callback.
	/// </summary>
	public float AniCritAttack_Time;
	
	/// <summary>
	/// Accessory animators that receive the same call as this component for each action, so
	/// attached parts stay in step with the body.
	/// </summary>
	public System.Collections.Generic.List<AccessoryAnimation> AccessoryAnims = new System.Collections.Generic.List<AccessoryAnimation>();
	
	public UnityEngine.Animation mAnim;
	
	/// <summary>
	/// Clip that Update crossfades to while the agent stands still. Dizzy replaces it with the
	/// dizzy clip, and ResumeIdle puts AniName_Idle back.
	/// </summary>
	public string curIdleAnim = string.Empty;
	
	/// <summary>
	/// Clip that Update plays while the agent moves. Only AnimInit sets it.
	/// </summary>
	public string curMoveAnim = string.Empty;
	
	/// <summary>
	/// Pause sets this flag and Resume clears it. While it is set, Update does not overwrite the
	/// move clip's speed, so the zero written by Pause stays in place.
	/// </summary>
	private bool paused;
	
	/// <summary>
	/// Sibling AgentUnity found in Start. Update, DoAttack, OnDeath and the born and provoke
	/// coroutines all dereference it.
	/// </summary>
	private AgentUnity ag;
	
	/// <summary>
	/// In the legacy Animation system a higher layer takes weight first, so an attack on layer 1
	/// overrides walking beneath it. Death uses ClampForever so its last frame holds until Revive
	/// stops it. At the end the current idle and move clips are reset to their defaults.
	/// </summary>
	public void AnimInit()
	{
		if (this.mAnim == null)
		{
			return;
		}
		UnityEngine.AnimationState animationState = this.mAnim[this.AniName_Idle];
		if (animationState)
		{
			animationState.wrapMode = UnityEngine.WrapMode.Loop;
			animationState.layer = -1;
		}
		animationState = this.mAnim[this.AniName_Dizzy];
		if (animationState)
		{
			animationState.wrapMode = UnityEngine.WrapMode.Loop;
			animationState.layer = -1;
		}
		animationState = this.mAnim[this.AniName_Move];
		if (animationState)
		{
			animationState.wrapMode = UnityEngine.WrapMode.Loop;
			animationState.layer = -1;
		}
		animationState = this.mAnim[this.AniName_Dash];
		if (animationState)
		{
			animationState.wrapMode = UnityEngine.WrapMode.Loop;
			animationState.layer = -1;
		}
		animationState = this.mAnim[this.AniName_Death];
		if (animationState)
		{
			animationState.wrapMode = UnityEngine.WrapMode.ClampForever;
			animationState.layer = 1;
		}
		for (int i = 0; i < this.AniName_Attack.Length; i++)
		{
			animationState = this.mAnim[this.AniName_Attack[i]];
			if (animationState)
			{
				animationState.wrapMode = UnityEngine.WrapMode.Default;
				animationState.layer = 1;
			}
		}
		animationState = this.mAnim[this.AniName_Damage];
		if (animationState)
		{
			animationState.wrapMode = UnityEngine.WrapMode.Default;
			animationState.layer = 0;
		}
		animationState = this.mAnim[this.AniName_Magic];
		if (animationState)
		{
			animationState.wrapMode = UnityEngine.WrapMode.Default;
			animationState.layer = 1;
		}
		animationState = this.mAnim[this.AniName_CritAttack];
		if (animationState)
		{
			animationState.wrapMode = UnityEngine.WrapMode.Default;
			animationState.layer = 1;
		}
		animationState = this.mAnim[this.AniName_Out];
		if (animationState)
		{
			animationState.wrapMode = UnityEngine.WrapMode.Default;
			animationState.layer = 1;
		}
		this.curIdleAnim = this.AniName_Idle;
		this.curMoveAnim = this.AniName_Move;
	}
	
	/// <summary>
	/// The agent is resolved before AnimInit so that later Update calls can read its speed and
	/// state.
	/// </summary>
	private void Start()
	{
		this.ag = base.GetComponent<AgentUnity>();
		this.AnimInit();
	}
	
	/// <summary>
	/// Calls fun after delayTime seconds. DoAttack and DoCritAttack use it to line up a gameplay
	/// callback with the clip.
	/// </summary>
	private System.Collections.IEnumerator delatCallBack(float delayTime, AgentAnimation.callback fun)
	{
		yield return new UnityEngine.WaitForSeconds(delayTime);
		fun();
		yield break;
	}
	
	/// <summary>
	/// Triggers the skill's visual effect at _position after delayTime seconds, so the effect lands
	/// partway through the cast clip.
	/// </summary>
	private System.Collections.IEnumerator delatCallBack(float delayTime, TheGate.GameSkill skill, UnityEngine.Vector3 _position)
	{
		yield return new UnityEngine.WaitForSeconds(delayTime);
		GameSkillUnity.CheckUseVFX(skill, _position);
		yield break;
	}
	
	/// <summary>
	/// Plays a named cast clip from the start. Stop clears every state first so no earlier clip
	/// blends in. Accessories get the same name and time, and the skill effect fires AniMagicTime
	/// seconds later.
	/// </summary>
	public void DoMagic(TheGate.GameSkill skill, UnityEngine.Vector3 _position, string AniName, float AniMagicTime)
	{
		if (this.mAnim == null)
		{
			return;
		}
		this.mAnim.Stop();
		this.mAnim.Play(AniName);
		UnityEngine.Debug.LogWarning("skill " + AniName);

        System.Collections.Generic.List<AccessoryAnimation>.Enumerator enumerator = this.AccessoryAnims.GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                AccessoryAnimation current = enumerator.Current;
                current.DoMagic(_position, AniName, AniMagicTime);
            }
        }
        finally
        {
            ((System.IDisposable)enumerator).Dispose();
        }
        base.StartCoroutine(this.delatCallBack(AniMagicTime, skill, _position));
	}
	
	/// <summary>
	/// This variant plays AniName_Magic only when playAnim is true. When it is false, no clip plays
	/// and no accessory is called, but the effect still fires after AniMagicTime, which defaults to
	/// 0.2 seconds.
	/// </summary>
	public void DoMagic(TheGate.GameSkill skill, UnityEngine.Vector3 _position, bool playAnim, float AniMagicTime = 0.2f)
	{
		if (this.mAnim == null)
		{
			return;
		}
		if (playAnim)
		{
			this.mAnim.Stop();
			this.mAnim.Play(this.AniName_Magic);
            System.Collections.Generic.List<AccessoryAnimation>.Enumerator enumerator = this.AccessoryAnims.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    AccessoryAnimation current = enumerator.Current;
                    current.DoMagic(_position, playAnim, AniMagicTime);
                }
            }
            finally
            {
				((System.IDisposable)enumerator).Dispose();
            }
		}
        base.StartCoroutine(this.delatCallBack(AniMagicTime, skill, _position));
	}
	
	/// <summary>
	/// Crossfades into the hit reaction on layer 0. That layer is above looping locomotion but
	/// below attacks and magic on layer 1, so a hit during an attack does not cut the attack off.
	/// An empty damage name skips the clip, but accessories are still notified.
	/// </summary>
	public void OnDamage()
	{
		if (this.mAnim == null)
		{
			return;
		}
		if (this.AniName_Damage != string.Empty)
		{
			this.mAnim.CrossFade(this.AniName_Damage);
		}

        System.Collections.Generic.List<AccessoryAnimation>.Enumerator enumerator = this.AccessoryAnims.GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                AccessoryAnimation current = enumerator.Current;
                current.OnDamage();
            }
        }
        finally
        {
            ((System.IDisposable)enumerator).Dispose();
        }
	}
	
	public void SetAttackTime(float attackTime)
	{
		if (this.mAnim == null)
		{
			return;
		}
		if (attackTime < this.mAnim[this.AniName_Attack[0]].length)
		{
		}
	}
	
	/// <summary>
	/// Random.Range with int bounds excludes the upper bound, so with three names the index is 0, 1
	/// or 2. After the clip starts, the agent is told the attack began, the weapon sound plays, and
	/// a voice line plays on about 60% of attacks. If fun is given, it runs after AniAttack_Time.
	/// </summary>
	public void DoAttack(AgentAnimation.callback fun)
	{
		if (this.mAnim == null)
		{
			return;
		}
		this.mAnim.Stop();
		this.mAnim.Play(this.AniName_Attack[UnityEngine.Random.Range(0, this.AniName_Attack.Length)]);
        System.Collections.Generic.List<AccessoryAnimation>.Enumerator enumerator = this.AccessoryAnims.GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                AccessoryAnimation current = enumerator.Current;
                current.DoAttack();
            }
        }
        finally
        {
            ((System.IDisposable)enumerator).Dispose();
        }
		this.ag.StartAttackCallBack();
		if (this.ag.weaponSound)
		{
			UnityEngine.AudioSource y = this.ag.weaponSound.Play("Attack", base.gameObject);
		}
		if (this.ag.VOSound && UnityEngine.Random.value < 0.6f)
		{
			UnityEngine.AudioSource y2 = this.ag.VOSound.Play("AttackVO", base.gameObject);
		}
		if (fun != null)
		{
			base.StartCoroutine(this.delatCallBack(this.AniAttack_Time, fun));
		}
	}
	
	/// <summary>
	/// Plays the critical clip without stopping other states and forwards it to accessories.
	/// Returns the clip length in seconds so the caller can time the action, or 0 when there is no
	/// Animation component.
	/// </summary>
	public float DoCritAttack(AgentAnimation.callback fun)
	{
		if (this.mAnim == null)
		{
			return 0f;
		}
		this.mAnim.Play(this.AniName_CritAttack);
        System.Collections.Generic.List<AccessoryAnimation>.Enumerator enumerator = this.AccessoryAnims.GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                AccessoryAnimation current = enumerator.Current;
                current.DoCritAttack();
            }
        }
        finally
        {
            ((System.IDisposable)enumerator).Dispose();
        }
        base.StartCoroutine(this.delatCallBack(this.AniCritAttack_Time, fun));
		return this.mAnim[this.AniName_CritAttack].length;
	}
	
	/// <summary>
	/// Checks every frame until mAnim is assigned, then waits another 0.7 seconds. It plays the
	/// magic clip and notifies accessories only if that clip exists and the agent has a model.
	/// </summary>
	private System.Collections.IEnumerator StartProvoke()
	{
		while (this.mAnim == null)
		{
			yield return null;
		}
		yield return new UnityEngine.WaitForSeconds(0.7f);
		if (this.mAnim[this.AniName_Magic] != null && this.ag.model != null)
		{
			this.mAnim.Play(this.AniName_Magic);
            System.Collections.Generic.List<AccessoryAnimation>.Enumerator enumerator = this.AccessoryAnims.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    AccessoryAnimation accAnim = enumerator.Current;
                    accAnim.OnProvoke();
                }
            }
            finally
            {
                ((System.IDisposable)enumerator).Dispose();
            }
		}
		yield break;
	}
	
	/// <summary>
	/// Waits each frame for mAnim. It plays the emergence clip only if the clip exists, a model is
	/// present and the agent is still in STATE_BORN. The spawned common effect gets a
	/// DestructAfterTime equal to the clip's length, so the effect is removed when the clip ends.
	/// </summary>
	private System.Collections.IEnumerator StartBorn()
	{
		while (this.mAnim == null)
		{
			yield return null;
		}
		if (this.mAnim[this.AniName_Out] != null && this.ag.model != null && this.ag.agent.state == TheGate.Agent.AG_STATES.STATE_BORN)
		{
			this.mAnim.Play(this.AniName_Out);
            System.Collections.Generic.List<AccessoryAnimation>.Enumerator enumerator = this.AccessoryAnims.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    AccessoryAnimation accAnim = enumerator.Current;
                    accAnim.OnBorn();
                }
            }
            finally
            {
                ((System.IDisposable)enumerator).Dispose();
            }
            UnityEngine.Transform transform = UnityEngine.Object.Instantiate(VFXManager.Instance.CommonVFX[4], this.ag.mTran.position, UnityEngine.Quaternion.identity) as UnityEngine.Transform;
			if (transform)
			{
				DestructAfterTime destructAfterTime = transform.gameObject.AddComponent<DestructAfterTime>();
                destructAfterTime.time = this.mAnim[this.AniName_Out].length;
			}
		}
        yield break;
	}
	
	/// <summary>
	/// Runs as a coroutine, so it can be called before mAnim is assigned. StartProvoke waits for
	/// mAnim.
	/// </summary>
	public void OnProvoke()
	{
		base.StartCoroutine(this.StartProvoke());
	}
	
	/// <summary>
	/// Like OnProvoke, this hands off to a coroutine that waits for mAnim.
	/// </summary>
	public void OnBorn()
	{
		base.StartCoroutine(this.StartBorn());
	}
	
	/// <summary>
	/// Death plays on layer 1 with ClampForever, so the final pose holds. The loop searches
	/// deathVFX for the first entry whose ModelID list contains this agent's card model ID. It
	/// spawns that prefab at the feet for PO_BOTTOM, otherwise at the body center. The return stops
	/// the search after the first match, and if nothing matches no effect spawns.
	/// </summary>
	public void OnDeath()
	{
		if (this.mAnim == null)
		{
			return;
		}
		this.mAnim.Play(this.AniName_Death);
        System.Collections.Generic.List<AccessoryAnimation>.Enumerator enumerator = this.AccessoryAnims.GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                AccessoryAnimation current = enumerator.Current;
                current.OnDeath();
            }
        }
        finally
        {
            ((System.IDisposable)enumerator).Dispose();
        }
		if (this.ag.VOSound)
		{
			UnityEngine.AudioSource y = this.ag.VOSound.Play("Death", base.gameObject);
		}
		for (int i = 0; i < VFXManager.Instance.deathVFX.Length; i++)
		{
			for (int j = 0; j < VFXManager.Instance.deathVFX[i].ModelID.Length; j++)
			{
				if (VFXManager.Instance.deathVFX[i].ModelID[j] == DataManager.Instance.CardData[this.ag.agent.cardID].ModelID)
				{
					if (VFXManager.Instance.deathVFX[i].position == VFXManager.VFXPosition.PO_BOTTOM)
					{
						UnityEngine.Object.Instantiate(VFXManager.Instance.deathVFX[i].VFXprefab, this.ag.mTran.position, this.ag.GetModelRotation());
					}
					else
					{
						UnityEngine.Object.Instantiate(VFXManager.Instance.deathVFX[i].VFXprefab, this.ag.center.position, this.ag.GetModelRotation());
					}
					return;
				}
			}
		}
	}
	
	/// <summary>
	/// Only restores the idle choice. Update crossfades to it the next time the agent stands still.
	/// </summary>
	public void ResumeIdle()
	{
		this.curIdleAnim = this.AniName_Idle;

        System.Collections.Generic.List<AccessoryAnimation>.Enumerator enumerator = this.AccessoryAnims.GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                AccessoryAnimation current = enumerator.Current;
                current.ResumeIdle();
            }
        }
        finally
        {
            ((System.IDisposable)enumerator).Dispose();
        }
	}
	
	/// <summary>
	/// Stops the death clip, which releases the ClampForever hold so Update's idle or move clips
	/// can show again.
	/// </summary>
	public void Revive()
	{
		this.mAnim.Stop(this.AniName_Death);
        System.Collections.Generic.List<AccessoryAnimation>.Enumerator enumerator = this.AccessoryAnims.GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                AccessoryAnimation current = enumerator.Current;
                current.Revive();
            }
        }
        finally
        {
            ((System.IDisposable)enumerator).Dispose();
        }
	}
	
	/// <summary>
	/// If there is no Animation or no dizzy clip, the agent is frozen with Pause instead. Otherwise
	/// dizzy becomes the current idle clip, and Update keeps returning to it while the agent is
	/// stationary until ResumeIdle runs.
	/// </summary>
	public void Dizzy()
	{
		if (this.mAnim == null || this.mAnim[this.AniName_Dizzy] == null)
		{
			this.Pause();
			UnityEngine.Debug.LogError("No dizzy anim");
			return;
		}
		this.curIdleAnim = this.AniName_Dizzy;
		this.mAnim.CrossFade(this.AniName_Dizzy);
        System.Collections.Generic.List<AccessoryAnimation>.Enumerator enumerator = this.AccessoryAnims.GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                AccessoryAnimation current = enumerator.Current;
                current.Dizzy();
            }
        }
        finally
        {
            ((System.IDisposable)enumerator).Dispose();
        }
	}
	
	/// <summary>
	/// Freezes every state by setting its speed to 0, including states that are not currently
	/// playing.
	/// </summary>
	public void Pause()
	{
		if (this.mAnim == null)
		{
			return;
		}
		foreach (UnityEngine.AnimationState state in this.mAnim)
		{
			state.speed = 0f;
		}
		this.paused = true;
        System.Collections.Generic.List<AccessoryAnimation>.Enumerator enumerator = this.AccessoryAnims.GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                AccessoryAnimation current = enumerator.Current;
                current.Pause();
            }
        }
        finally
        {
            ((System.IDisposable)enumerator).Dispose();
        }
	}
	
	/// <summary>
	/// Sets every state's speed back to 1. This also resets the move clip's scaled speed until the
	/// next moving Update recomputes it.
	/// </summary>
	public void Resume()
	{
		if (this.mAnim == null)
		{
			return;
		}
		foreach (UnityEngine.AnimationState state in this.mAnim)
		{
			state.speed = 1f;
		}
		this.paused = false;
        System.Collections.Generic.List<AccessoryAnimation>.Enumerator enumerator = this.AccessoryAnims.GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                AccessoryAnimation current = enumerator.Current;
                current.Resume();
            }
        }
        finally
        {
            ((System.IDisposable)enumerator).Dispose();
        }
	}
	
	/// <summary>
	/// Skipped while the agent is dead or being born, so those clips are not overridden. Above a
	/// speed of 0.1 the move clip plays at speed / (AniMove_Speed × ModelScale). For example, speed
	/// 3 with AniMove_Speed 2 and scale 1.5 gives a rate of 1, and speed 6 gives a rate of 2.
	/// Moving also stops every attack clip and the magic clip, so movement interrupts them.
	/// </summary>
	private void Update()
	{
		float speed = this.ag.agent.Speed;
		if (this.ag.agent.state != TheGate.Agent.AG_STATES.STATE_DEAD && this.ag.agent.state != TheGate.Agent.AG_STATES.STATE_BORN)
		{
			if (speed > 0.1f)
			{
				if (this.mAnim)
				{
					if (!this.paused)
					{
						this.mAnim[this.AniName_Move].speed = speed / (this.AniMove_Speed * this.ag.ModelScale);
					}
					for (int i = 0; i < this.AniName_Attack.Length; i++)
					{
						this.mAnim.Stop(this.AniName_Attack[i]);
					}
					this.mAnim.Stop(this.AniName_Magic);
					// Called on every moving frame. Calling Play on a clip that is already playing
					// keeps it running without rewinding it.
					this.mAnim.Play(this.curMoveAnim);
                    System.Collections.Generic.List<AccessoryAnimation>.Enumerator enumerator = this.AccessoryAnims.GetEnumerator();
                    try
                    {
                        while (enumerator.MoveNext())
                        {
                            AccessoryAnimation current = enumerator.Current;
                            current.DoMove(speed / (this.AniMove_Speed * this.ag.ModelScale));
                        }
                    }
                    finally
                    {
                        ((System.IDisposable)enumerator).Dispose();
                    }
				}
			}
			else
			{
				// Crossfades to idle only when nothing is playing or the move clip is still
				// running. This lets one-shot clips such as attacks or damage finish before idle
				// takes over.
				if (this.ag.model != null && this.mAnim && (!this.mAnim.isPlaying || this.mAnim.IsPlaying(this.curMoveAnim)))
				{
					this.mAnim.CrossFade(this.curIdleAnim);
				}
                System.Collections.Generic.List<AccessoryAnimation>.Enumerator enumerator = this.AccessoryAnims.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        AccessoryAnimation current = enumerator.Current;
                        current.DoIdle();
                    }
                }
                finally
                {
                    ((System.IDisposable)enumerator).Dispose();
                }
			}
		}
	}
	
	/// <summary>
	/// Signature for the delayed callbacks passed to DoAttack and DoCritAttack.
	/// </summary>
	public delegate void callback();
	public delegate void callbackPos(UnityEngine.Vector3 position);
}
