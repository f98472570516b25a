using UnityEngine;

/// <summary>
/// Drives a legacy Animation component: AnimInit loads a clip group picked by the GameObject's name
/// and sets loop modes and layers, then the Do and On methods play those clips by name. DoIdle and
/// DoMove play curIdleAnim and curMoveAnim, so Dizzy can swap the idle loop until ResumeIdle
/// restores it.
/// </summary>
public class AccessoryAnimation : MonoBehaviour
{
	public Animation mAnim;

	public string AniName_Idle = string.Empty;
	public string AniName_Move = string.Empty;
	public string AniName_CritAttack = string.Empty;
	public string AniName_Magic;
	public string AniName_Death = string.Empty;
	public string AniName_Damage = string.Empty;
	public string AniName_Dizzy = string.Empty;
	public string AniName_Out = string.Empty;
	public string AniName_Dash = string.Empty;
	
	public string[] AniName_Attack;

	string curIdleAnim = string.Empty;
	string curMoveAnim = string.Empty;
	
	/// <summary>
	/// Set by Pause and Resume; DoMove reads it so that it does not overwrite the frozen speed of
	/// the move state.
	/// </summary>
	private bool paused = false;
	
	public void AnimInit()
	{
		if (mAnim == null)
		{
			return;
		}
		
		int groupIdx;
		// The first group whose lowercased GroupName, with an underscore in front, appears in the
		// lowercased object name wins, and the break stops the search; e.g. an object named
		// "Pet_Wolf01" matches a group named "Wolf" because "pet_wolf01" contains "_wolf".
		for (groupIdx = 0; groupIdx <GamePrefabs.Instance.AnimGroups.Length;groupIdx++)
		{
			if (gameObject.name.ToLower().Contains("_" + GamePrefabs.Instance.AnimGroups[groupIdx].GroupName.ToLower()))
			{
				GamePrefabs.AnimationGroup group = GamePrefabs.Instance.AnimGroups[groupIdx];
				
				AniName_Attack = new string[2];
				AniName_Attack[0] = group.GetClipName(GamePrefabs.AnimationGroup.ClipType.Clip_Attack1);
				AniName_Attack[1] = group.GetClipName(GamePrefabs.AnimationGroup.ClipType.Clip_Attack2);
				AniName_Magic = group.GetClipName(GamePrefabs.AnimationGroup.ClipType.Clip_Attack_Summon);
				AniName_CritAttack = group.GetClipName(GamePrefabs.AnimationGroup.ClipType.Clip_Attack1);
				AniName_Damage = group.GetClipName(GamePrefabs.AnimationGroup.ClipType.Clip_Damage1);
				AniName_Idle = group.GetClipName(GamePrefabs.AnimationGroup.ClipType.Clip_Idle1);
				AniName_Move = group.GetClipName(GamePrefabs.AnimationGroup.ClipType.Clip_Move1);
				AniName_Death = group.GetClipName(GamePrefabs.AnimationGroup.ClipType.Clip_Death1);
				AniName_Dizzy = group.GetClipName(GamePrefabs.AnimationGroup.ClipType.Clip_Dizzy);
				AniName_Out = group.GetClipName(GamePrefabs.AnimationGroup.ClipType.Clip_Out);
				AniName_Dash = group.GetClipName(GamePrefabs.AnimationGroup.ClipType.Clip_Dash);
				
				// Null entries are skipped, and each clip is added under its own name, so the
				// lookups below find a state only when a name from GetClipName equals an added
				// clip's name.
				for (int i = 0; i < group.clips.Length; ++i)
				{
					if (group.clips[i] != null)
					{
						mAnim.AddClip(group.clips[i], group.clips[i].name);
					}
				}
				break;
			}
		}

		// Each lookup is tested before use because the indexer gives no state for an unknown name.
		// Looping clips go on layer -1, damage on 0, and one-shots on 1, so a higher-layer clip
		// takes priority over the loops while it plays.
		AnimationState state = mAnim[AniName_Idle];
		if (state)
		{
			state.wrapMode = WrapMode.Loop;
			state.layer = -1;
		}
		
		state = mAnim[AniName_Dizzy];
		if (state)
		{
			state.wrapMode = WrapMode.Loop;
			state.layer = -1;
		}
		
		state = mAnim[AniName_Move];
		if (state)
		{
			state.wrapMode = WrapMode.Loop;
			state.layer = -1;
		}
		
		state = mAnim[AniName_Dash];
		if (state)
		{
			state.wrapMode = WrapMode.Loop;
			state.layer = -1;
		}
		
		state = mAnim[AniName_Death];
		if (state)
		{
			// ClampForever holds the last death frame until Revive stops this state.
			state.wrapMode = WrapMode.ClampForever;
			state.layer = 1;
		}
		
		for (int i = 0; i < AniName_Attack.Length; i++)
		{
			state = mAnim[AniName_Attack[i]];
			if (state)
			{
				state.wrapMode = WrapMode.Default;
				state.layer = 1;
			}
		}
		
		state = mAnim[AniName_Damage];
		if (state)
		{
			state.wrapMode = WrapMode.Default;
			state.layer = 0;
		}
		
		state = mAnim[AniName_Magic];
		if (state)
		{
			state.wrapMode = WrapMode.Default;
			state.layer = 1;
		}
		
		state = mAnim[AniName_CritAttack];
		if (state)
		{
			state.wrapMode = WrapMode.Default;
			state.layer = 1;
		}
		
		state = mAnim[AniName_Out];
		if (state)
		{
			state.wrapMode = WrapMode.Default;
			state.layer = 1;
		}
		
		// Resetting these drops any dizzy override left from an earlier Dizzy call.
		curIdleAnim = AniName_Idle;
		curMoveAnim = AniName_Move;
	}
	
	// Use this for initialization
	void Start()
	{
		AnimInit();
	}
	
	//播放攻击动作
	public void DoMagic(Vector3 _position, string AniName, float AniMagicTime)
	{
		if (mAnim == null)
		{
			return;
		}
		
		// Stop halts every state first, so the skill clip restarts from its beginning and plays
		// alone.
		mAnim.Stop();
		mAnim.Play(AniName);
		Debug.LogWarning("skill " + AniName);
	}
	
	public void DoMagic(Vector3 _position, bool playAnim, float AniMagicTime)
	{
		if (mAnim == null)
		{
			return;
		}
		
		if (playAnim)
		{
			mAnim.Stop();
			mAnim.Play(AniName_Magic);
		}
	}
	public void OnDamage()
	{
		if (mAnim == null)
		{
			return;
		}
		
		if (AniName_Damage != string.Empty)
		{
			mAnim.CrossFade(AniName_Damage);
		}
	}
	
	public void SetAttackTime(float attackTime)
	{
		if (mAnim == null)
		{
			return;
		}
		
		if (attackTime < mAnim[AniName_Attack[0]].length)
		{
		}
	}
	//播放攻击动作
	public void DoAttack()
	{
		if (mAnim == null)
		{
			return;
		}
		
		mAnim.Stop();
		// The int overload of Random.Range excludes its upper bound, so with two attack names each
		// index 0 or 1 is picked with equal chance.
		mAnim.Play(AniName_Attack[UnityEngine.Random.Range(0, AniName_Attack.Length)]);
	}
	
	public float DoCritAttack()
	{
		if (mAnim == null)
		{
			return 0f;
		}
		
		mAnim.Play(AniName_CritAttack);
		// Gives the clip length in seconds, which a caller can use to time the end of the critical
		// attack.
		return mAnim[AniName_CritAttack].length;
	}
	
	public void OnProvoke()
	{
		if (mAnim[AniName_Magic] != null)
		{
			mAnim.Play(AniName_Magic);
		}
	}
	
	public void OnBorn()
	{
		if (mAnim[AniName_Out] != null)
		{
			mAnim.Play(AniName_Out);
		}
	}
	//播放死亡动作
	public void OnDeath()
	{
		if (mAnim == null)
		{
			return;
		}
		
		mAnim.Play(AniName_Death);
	}
	public void ResumeIdle()
	{
		curIdleAnim = AniName_Idle;
	}
	public void Revive()
	{
		mAnim.Stop(AniName_Death);
	}
	public void Dizzy()
	{
		if (mAnim == null || mAnim[AniName_Dizzy] == null)
		{
			// With no dizzy clip, every state is frozen instead of playing a dizzy loop.
			Pause();
			Debug.LogError("No dizzy anim");
			return;
		}

		curIdleAnim = AniName_Dizzy;
		mAnim.CrossFade(AniName_Dizzy);
	}
	
	public void Pause()
	{
		if (mAnim == null)
		{
			return;
		}

		// Speed 0 on every state freezes the pose. Resume later sets every speed back to 1, which
		// also replaces a move speed set by DoMove.
		foreach (AnimationState st in mAnim)
		{
			st.speed = 0;
		}
		
		paused = true;
	}
	public void Resume()
	{
		if (mAnim == null)
		{
			return;
		}

		foreach (AnimationState st in mAnim)
		{
			st.speed = 1;
		}
		
		paused = false;
	}
	//播放行走动作，参数为行走速度
	public void DoMove(float moveSpeed)
	{
		if (mAnim)
		{
			if (!paused)
			{
				// While paused, the move speed stays 0, so Play below starts the loop without
				// unfreezing it.
				mAnim[AniName_Move].speed = moveSpeed;
			}

			// Attack and magic run on layer 1 and would hide the layer -1 move loop, so they are
			// stopped first.
			for (int i = 0; i < AniName_Attack.Length; i++)
			{
				mAnim.Stop(AniName_Attack[i]);
			}
			mAnim.Stop(AniName_Magic);
			
			mAnim.Play(curMoveAnim);
		}
	}
	//播放发呆动作
	public void DoIdle()
	{
		if (mAnim)
		{
			// The crossfade runs only when nothing is playing or the move loop is playing, so an
			// attack or damage clip in progress is not cut off.
			if (!mAnim.isPlaying || mAnim.IsPlaying(curMoveAnim))
			{
				mAnim.CrossFade(curIdleAnim);
			}
		}
	}
}
