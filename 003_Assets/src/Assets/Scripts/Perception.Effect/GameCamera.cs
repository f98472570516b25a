/*
 * Positions an orthographic camera each frame in one of three modes. Free holds the start
 * position, Follow tracks a target transform, and Spec focuses on an agent for a timed close-up
 * before returning to Free. Awake fits the orthographic size to the screen shape, and Start
 * records the resulting pose and ground footprint as the free baseline. Public setters change the
 * mode, target, zoom and interpolation. Update runs the mode's per-frame logic, then moves and
 * zooms toward the goal, and when interpolating pushes the camera back inside the starting
 * footprint.
 */
using System;
using UnityEngine;
public class GameCamera : MonoBehaviour
{
	public enum CameraMode
	{
		Mode_Follow,
		Mode_Free,
		Mode_Spec
	}
	
	private UnityEngine.Transform target;
	
	private UnityEngine.Vector3 FreeStartPosition;
	
	private UnityEngine.Vector3 FreeStartDirection;
	
	private UnityEngine.Rect FreeStartRect;
	
	private float FreeStartDistance;
	
	/// <summary>
	/// Lerp factor per second. Each interpolating frame covers deltaTime × springiness of the
	/// remaining gap; for example, 0.016 × 4 = 0.064, about 6% per frame.
	/// </summary>
	public float springiness = 4f;
	
	private UnityEngine.Vector3 direction;
	
	/// <summary>
	/// Target orthographic size that Update moves toward. It is not a field-of-view angle.
	/// </summary>
	private float fov;
	
	/// <summary>
	/// When false, Update snaps position, size and facing directly and skips the bound correction.
	/// </summary>
	private bool lerp = true;
	
	private GameCamera.CameraMode mode = GameCamera.CameraMode.Mode_Free;
	
	private float FreeStartFov;
	
	/// <summary>
	/// Springiness saved when Spec mode starts and written back when the close-up time runs out.
	/// </summary>
	private float SpecSpringiness;
	
	private float SpecAnimTime;
	
	public UnityEngine.Camera mCamera;
	
	/// <summary>
	/// Set by SetFinalTarget. The camera then stays locked on mCachedPosition and never returns to
	/// Free through SpecModeUpdate.
	/// </summary>
	private bool mIsFinal;
	
	private UnityEngine.Vector3 mCachedPosition;
	
	private float sideOffset;
	
	private float bottomOffest;
	
	private float TopOffest;
	
	private void Awake()
	{
		this.mCamera = base.camera;
		// Multiplies the size by height/width times a constant. At 1920×1080 the factor is about
		// 1.0, and at 1024×768 about 1.33, so screens with a smaller width-to-height ratio see a
		// larger area.
		this.mCamera.orthographicSize *= (float)UnityEngine.Screen.height / (float)UnityEngine.Screen.width * 1.7777778f;
		this.fov = this.mCamera.orthographicSize;
	}
	
	private void Start()
	{
		this.direction = base.transform.forward;
		this.FreeStartDirection = this.direction;
		this.FreeStartPosition = base.transform.position;
		this.FreeStartFov = this.mCamera.orthographicSize;
		// Records the starting ground footprint, which boundOffset later keeps the view within.
		this.FreeStartRect = this.GetCameraView3DRect();
	}
	
	private void FollowModeUpdate()
	{
		if (this.target == null)
		{
			this.SetMode(GameCamera.CameraMode.Mode_Free);
			return;
		}
	}
	
	private void FreeModeUpdate()
	{
	}
	
	/// <summary>
	/// Counts SpecAnimTime down. Once it runs out, a normal close-up hands back to Free at the
	/// starting size, while a final close-up keeps its target.
	/// </summary>
	private void SpecModeUpdate()
	{
		float num = 0.001f;
		if (this.SpecAnimTime > 0f)
		{
			this.SpecAnimTime -= UnityEngine.Time.deltaTime;
		}
		else
		{
			if (!this.mIsFinal)
			{
				this.SetTarget(null, true, this.FreeStartFov);
			}
			this.springiness = this.SpecSpringiness;
		}
	}
	
	/// <summary>
	/// Ignored while a close-up is already running. Saves springiness, aims at the agent's center,
	/// and asks GameUI to show its boss effect for the same duration.
	/// </summary>
	public void SetSpecTarget(AgentUnity targetAgent, float specTime, float _fov = 7f)
	{
		if (this.mode != GameCamera.CameraMode.Mode_Spec)
		{
			this.target = targetAgent.center;
			this.fov = _fov;
			this.SetMode(GameCamera.CameraMode.Mode_Spec);
			this.SpecAnimTime = specTime;
			this.SpecSpringiness = this.springiness;
			this.lerp = true;
			GameUI.Instance.ShowBossEffect(targetAgent.agent.cardID, specTime);
		}
	}
	
	public void SetFinalTarget(AgentUnity targetAgent)
	{
		if (this.mode != GameCamera.CameraMode.Mode_Spec)
		{
			this.target = targetAgent.center;
			this.fov = 5f;
			this.SetMode(GameCamera.CameraMode.Mode_Spec);
			this.SpecAnimTime = 1f;
			this.SpecSpringiness = this.springiness;
			this.lerp = true;
			this.mIsFinal = true;
			this.mCachedPosition = targetAgent.mTran.position;
		}
	}
	
	/// <summary>
	/// A null target switches to Free and any other target to Follow. FollowModeUpdate also falls
	/// back to Free if the followed transform is destroyed.
	/// </summary>
	public void SetTarget(UnityEngine.Transform targetObject, bool islerp, float _fov)
	{
		if (targetObject == null)
		{
			if (this.mode != GameCamera.CameraMode.Mode_Free)
			{
				this.SetMode(GameCamera.CameraMode.Mode_Free);
			}
		}
		else if (this.mode != GameCamera.CameraMode.Mode_Follow)
		{
			this.SetMode(GameCamera.CameraMode.Mode_Follow);
		}
		this.fov = _fov;
		this.target = targetObject;
		this.lerp = islerp;
	}
	
	/// <summary>
	/// Entering Free restores the starting view direction.
	/// </summary>
	private void SetMode(GameCamera.CameraMode newMode)
	{
		this.mode = newMode;
		if (this.mode != GameCamera.CameraMode.Mode_Follow)
		{
			if (this.mode == GameCamera.CameraMode.Mode_Free)
			{
				this.direction = this.FreeStartDirection;
			}
			else if (this.mode == GameCamera.CameraMode.Mode_Spec)
			{
			}
		}
	}
	
	public void ChangeDirection(float x, float y)
	{
		this.direction = UnityEngine.Quaternion.Euler(x, y, 0f) * UnityEngine.Vector3.forward;
		this.direction.Normalize();
	}
	
	/// <summary>
	/// The final-target snapshot takes priority over a live target. With neither, the world origin
	/// is returned.
	/// </summary>
	public UnityEngine.Vector3 GetTargetPosition()
	{
		if (this.mIsFinal)
		{
			return this.mCachedPosition;
		}
		if (this.target == null)
		{
			return UnityEngine.Vector3.zero;
		}
		return this.target.position;
	}
	
	/// <summary>
	/// In Follow and Spec the camera sits 80 units back along its view direction from the target,
	/// so the target stays centered.
	/// </summary>
	public UnityEngine.Vector3 GetCameraPosition()
	{
		if (this.mode == GameCamera.CameraMode.Mode_Follow || this.mode == GameCamera.CameraMode.Mode_Spec)
		{
			UnityEngine.Vector3 targetPosition = this.GetTargetPosition();
			return targetPosition - this.direction * 80f;
		}
		return this.FreeStartPosition;
	}
	
	/// <summary>
	/// Projects the top-right and bottom-left screen corners onto the horizontal plane through the
	/// world center. ToEulerAngles returns radians, so Sin uses the pitch directly. The depth d =
	/// height above the plane / sin(pitch) is how far along the view axis a corner ray travels to
	/// reach that plane. The Rect uses world x and z rather than screen axes.
	/// </summary>
	private UnityEngine.Rect GetCameraView3DRect()
	{
		UnityEngine.Quaternion rotation = base.transform.rotation;
		UnityEngine.Vector3 vector = rotation.ToEulerAngles();
		float num = UnityEngine.Mathf.Sin(vector.x);
		UnityEngine.Vector3 vector2 = this.mCamera.ScreenToWorldPoint(new UnityEngine.Vector3((float)UnityEngine.Screen.width, (float)UnityEngine.Screen.height, 0f));
		float d = (vector2.y - MainGameUnity.Instance.GetWorldCenter().y) / num;
		vector2 = this.mCamera.ScreenToWorldPoint(new UnityEngine.Vector3((float)UnityEngine.Screen.width, (float)UnityEngine.Screen.height, d));
		UnityEngine.Vector3 vector3 = this.mCamera.ScreenToWorldPoint(new UnityEngine.Vector3(0f, this.mCamera.rect.y * (float)UnityEngine.Screen.height, 0f));
		d = (vector3.y - MainGameUnity.Instance.GetWorldCenter().y) / num;
		vector3 = this.mCamera.ScreenToWorldPoint(new UnityEngine.Vector3(0f, 0f, d));
		return new UnityEngine.Rect(vector2.x, vector3.z, vector3.x - vector2.x, vector2.z - vector3.z);
	}
	
	/// <summary>
	/// Returns the shift that brings the current footprint back inside the starting one, widened by
	/// sideOffset and narrowed by the top and bottom offsets. For example, start xMin 0, current
	/// xMin -2 and sideOffset 0 give an x shift of +2. Rect y corresponds to world z.
	/// </summary>
	private UnityEngine.Vector3 boundOffset()
	{
		UnityEngine.Vector3 zero = UnityEngine.Vector3.zero;
		UnityEngine.Rect cameraView3DRect = this.GetCameraView3DRect();
		if (cameraView3DRect.xMin < this.FreeStartRect.xMin - this.sideOffset)
		{
			zero.x = this.FreeStartRect.xMin - this.sideOffset - cameraView3DRect.xMin;
		}
		if (cameraView3DRect.xMax > this.FreeStartRect.xMax + this.sideOffset)
		{
			zero.x = this.FreeStartRect.xMax + this.sideOffset - cameraView3DRect.xMax;
		}
		if (cameraView3DRect.yMin < this.FreeStartRect.yMin + this.bottomOffest)
		{
			zero.z = this.FreeStartRect.yMin + this.bottomOffest - cameraView3DRect.yMin;
		}
		if (cameraView3DRect.yMax > this.FreeStartRect.yMax - this.TopOffest)
		{
			zero.z = this.FreeStartRect.yMax - this.TopOffest - cameraView3DRect.yMax;
		}
		return zero;
	}
	
	private void Update()
	{
		switch (this.mode)
		{
		case GameCamera.CameraMode.Mode_Follow:
			this.FollowModeUpdate();
			break;
		case GameCamera.CameraMode.Mode_Free:
			this.FreeModeUpdate();
			break;
		case GameCamera.CameraMode.Mode_Spec:
			this.SpecModeUpdate();
			break;
		}
		UnityEngine.Vector3 cameraPosition = this.GetCameraPosition();
		if (this.lerp)
		{
			this.mCamera.orthographicSize = UnityEngine.Mathf.Lerp(this.mCamera.orthographicSize, this.fov, UnityEngine.Time.deltaTime * this.springiness);
			base.transform.position = UnityEngine.Vector3.Lerp(base.transform.position, cameraPosition, UnityEngine.Time.deltaTime * this.springiness);
			// Applied after the lerp, so the interpolated camera is pushed back inside the
			// starting footprint each frame.
			base.transform.position += this.boundOffset();
			if (this.direction != base.transform.forward)
			{
				base.transform.forward = UnityEngine.Vector3.Lerp(base.transform.forward, this.direction, UnityEngine.Time.deltaTime * this.springiness);
			}
		}
		else
		{
			this.mCamera.orthographicSize = this.fov;
			base.transform.position = cameraPosition;
			if (this.direction != base.transform.forward)
			{
				base.transform.forward = this.direction;
			}
		}
	}
}
