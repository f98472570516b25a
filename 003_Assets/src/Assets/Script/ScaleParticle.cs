using UnityEngine;

// Scales the particle effect it sits on with its object's scale; autoDetectScale takes that scale from the transform.
public class ScaleParticle : MonoBehaviour
{
	/// <summary>
	/// Unity serializes this field, so the value saved on each prefab or scene object overrides the
	/// false default.
	/// </summary>
	public bool autoDetectScale;
}
