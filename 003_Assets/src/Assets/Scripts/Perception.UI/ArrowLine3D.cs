/*
 * Draws a ground-level arrow from two planes created at runtime: a textured line stretched from a
 * start transform to an end point, and a spinning target marker at the end. Start builds both
 * planes, and Draw3DArrow lays them out and resets the fade. Each HideThis call advances a
 * flash-then-fade while keeping the line attached to the moving start. Update spins the marker
 * unless MarkDisable has swapped in the disabled texture.
 */
using System;
public class ArrowLine3D : UnityEngine.MonoBehaviour
{
	public UnityEngine.Texture LineTexture;
	
	public UnityEngine.Texture TargetTexture;
	
	public UnityEngine.Texture DisableTexture;
	
	private UnityEngine.Transform mLineMesh;
	
	private UnityEngine.Transform mTargetMesh;
	
	private UnityEngine.Color curColor;
	
	/// <summary>
	/// Fade value that HideThis changes. Draw3DArrow resets it to the colour's alpha.
	/// </summary>
	private float alpha = 1f;
	
	/// <summary>
	/// +1 while the flash rises and -0.8 while it fades out.
	/// </summary>
	private float alphaDir = 1f;
	
	private bool isDisable;
	
	/// <summary>
	/// Start of the last drawn arrow. HideThis keeps stretching the line to it during the fade.
	/// </summary>
	private UnityEngine.Transform lastStartTran;
	
	public void ChangeColor(UnityEngine.Color newColor)
	{
		this.curColor = newColor;
		this.mLineMesh.renderer.material.color = this.curColor;
		this.mTargetMesh.renderer.material.color = this.curColor;
	}
	
	public void MarkDisable()
	{
		this.mTargetMesh.renderer.material.mainTexture = this.DisableTexture;
		this.isDisable = true;
	}
	
	public void ResetColor()
	{
		this.curColor = GamePrefabs.Instance.Line3D;
		this.mLineMesh.renderer.material.color = this.curColor;
		this.mTargetMesh.renderer.material.color = this.curColor;
		this.mTargetMesh.renderer.material.mainTexture = this.TargetTexture;
		this.isDisable = false;
	}
	
	/// <summary>
	/// A Unity plane is 10 units across, so a z scale of length × 0.1 makes the line exactly as
	/// long as start-to-end, and texture tiling of length repeats the texture once per unit. The
	/// line sits at the midpoint, raised 0.01 to avoid flickering into the ground, and faces back
	/// toward the start. A null start lays out nothing, and the line keeps its old layout when the
	/// points are within 0.01 of each other.
	/// </summary>
	public void Draw3DArrow(UnityEngine.Transform start, UnityEngine.Vector3 end, float endScale)
	{
		this.lastStartTran = start;
		if (this.lastStartTran == null)
		{
			return;
		}
		UnityEngine.Vector3 vector = end - start.position;
		float magnitude = vector.magnitude;
		this.alpha = this.curColor.a;
		if (magnitude > 0.01f)
		{
			this.mLineMesh.renderer.material.color = this.curColor;
			this.mLineMesh.localScale = new UnityEngine.Vector3(0.04f, 1f, magnitude * 0.1f);
			this.mLineMesh.renderer.material.mainTextureScale = new UnityEngine.Vector2(1f, magnitude);
			this.mLineMesh.position = vector * 0.5f + start.position + UnityEngine.Vector3.up * 0.01f;
			this.mLineMesh.forward = -vector;
		}
		this.mTargetMesh.renderer.material.color = this.curColor;
		this.mTargetMesh.position = end + UnityEngine.Vector3.up * 0.01f;
		this.mTargetMesh.localScale = new UnityEngine.Vector3(endScale, 1f, endScale);
		this.alphaDir = 1f;
	}
	
	/// <summary>
	/// Alpha climbs 16 per second until it passes 3, then drops 12.8 per second (16 × 0.8) and
	/// clamps at 0. Starting from 1, the climb takes about 0.125 s and the fall from 3 about 0.23
	/// s.
	/// </summary>
	public void HideThis()
	{
		if (this.alpha > 0f)
		{
			this.alpha += this.alphaDir * UnityEngine.Time.deltaTime * 16f;
			if (this.alpha > 3f)
			{
				this.alphaDir = -0.8f;
			}
		}
		else
		{
			this.alpha = 0f;
		}
		UnityEngine.Color color = this.curColor;
		color.a = this.alpha;
		if (this.mLineMesh)
		{
			if (this.lastStartTran != null && this.mTargetMesh != null)
			{
				UnityEngine.Vector3 vector = this.mTargetMesh.position - this.lastStartTran.position;
				float magnitude = vector.magnitude;
				if (magnitude > 0.01f)
				{
					this.mLineMesh.localScale = new UnityEngine.Vector3(0.04f, 1f, magnitude * 0.1f);
					this.mLineMesh.renderer.material.mainTextureScale = new UnityEngine.Vector2(1f, magnitude);
					this.mLineMesh.position = vector * 0.5f + this.lastStartTran.position + UnityEngine.Vector3.up * 0.01f;
					this.mLineMesh.forward = -vector;
				}
			}
			this.mLineMesh.renderer.material.color = color;
		}
		if (this.mTargetMesh)
		{
			this.mTargetMesh.renderer.material.color = color;
		}
	}
	
	/// <summary>
	/// Creates both planes and removes their colliders so they do not take part in physics or
	/// raycasts. Both use a transparent shader so HideThis's alpha can fade them.
	/// </summary>
	private void Start()
	{
		this.curColor = GamePrefabs.Instance.Line3D;
		this.mLineMesh = UnityEngine.GameObject.CreatePrimitive(UnityEngine.PrimitiveType.Plane).transform;
		UnityEngine.Object.Destroy(this.mLineMesh.collider);
		this.mLineMesh.renderer.material.shader = UnityEngine.Shader.Find("Transparent/Diffuse");
		this.mLineMesh.renderer.material.mainTexture = this.LineTexture;
		this.mLineMesh.renderer.material.color = this.curColor;
		this.mLineMesh.renderer.castShadows = false;
		this.mLineMesh.renderer.receiveShadows = false;
		this.mLineMesh.position = UnityEngine.Vector3.zero;
		this.mTargetMesh = UnityEngine.GameObject.CreatePrimitive(UnityEngine.PrimitiveType.Plane).transform;
		UnityEngine.Object.Destroy(this.mTargetMesh.collider);
		this.mTargetMesh.renderer.material.shader = UnityEngine.Shader.Find("Transparent/Diffuse");
		this.mTargetMesh.renderer.material.mainTexture = this.TargetTexture;
		this.mTargetMesh.position = UnityEngine.Vector3.zero;
		this.mTargetMesh.renderer.material.color = this.curColor;
		this.mTargetMesh.renderer.castShadows = false;
		this.mTargetMesh.renderer.receiveShadows = false;
		this.mTargetMesh.localScale = UnityEngine.Vector3.one * 0.2f;
		this.HideThis();
	}
	
	private void Update()
	{
		if (this.mTargetMesh)
		{
			if (this.isDisable)
			{
				this.mTargetMesh.localRotation = UnityEngine.Quaternion.identity;
			}
			else
			{
				// Spins the marker about the world up axis by 1 × deltaTime each frame. A disabled
				// marker is held unrotated instead.
				this.mTargetMesh.RotateAround(UnityEngine.Vector3.up, 1f * UnityEngine.Time.deltaTime);
			}
		}
	}
}
