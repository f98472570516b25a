using UnityEngine;

// The ring effect shown around a skill button while the skill is ready (IngameSkillRad shows and hides its object).
public class CirCumVFX1 : MonoBehaviour
{
}
