/*
 * Holds effect prefabs assigned in the Inspector and publishes itself through the static Instance
 * when it wakes; it chooses, places and spawns nothing itself.
 */
using UnityEngine;
using TheGate;

// The battle scene's effect prefabs: common, rarity, skill, buff and death effects, and where on the agent each sits.
public class VFXManager : MonoBehaviour
{
	public enum VFXPosition { PO_BOTTOM, PO_CENTER, PO_HEAD }

	[System.Serializable]
	public class sSkillVFX
	{
		/// <summary>
		/// An array, so one entry can serve several skill ids.
		/// </summary>
		public int[] skillID;
		public Transform VFXprefab;
		public VFXPosition position;
		public bool self;
		public string callBackFun = string.Empty;
	}

	[System.Serializable]
	public class sBufferVFX
	{
		public GameBuffer.BF_TYPE[] buffers;
		public Transform VFXprefab;
		public VFXPosition position;
	}

	[System.Serializable]
	public class sDeathVFX
	{
		public int[] ModelID;
		public Transform VFXprefab;
		public VFXPosition position;
	}

	public static VFXManager Instance;

	public Transform[] CommonVFX;
	public Transform[] R3VFX;
	public Transform[] R4VFX;
	public Transform R5VFX;
	public Transform[] DeathBuffReleaseVFX;
	public sSkillVFX[] UseSkillVFX;
	public sBufferVFX[] BufferVFX;
	public sDeathVFX[] deathVFX;

	void Awake()
	{
		// Each Awake overwrites Instance, so the last manager to wake wins; this class never
		// clears it.
		Instance = this;
	}
}
