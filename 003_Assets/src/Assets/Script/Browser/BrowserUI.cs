/*
 * Shows a browser as a full-screen overlay drawn with Unity's immediate-mode GUI: a background,
 * the backend's content inside a padded window, a tiled frame and a close button. Init must run
 * first, because it stores the backend and loads the textures and styles that every later call
 * uses. The visible property does all the show and hide work: it locks the camera, registers or
 * unregisters the back-button handler, shows or hides the backend and sends a message. Show, Hide,
 * the close button and the back button all just set it. Update recomputes the window layout only
 * while visible.
 */
using UnityEngine;

public class BrowserUI : MonoBehaviour {

	private BrowserBackend backend;

	private bool _visible = false;
	public bool visible { 
		get {
			return _visible;
		}
		private set {
			// The guard turns repeated Show or Hide calls into no-ops, so the back-button handler
			// is registered once and unregistered once per real change.
			if(_visible != value) {
	CameraTool.Lock(value);
	LogManager.Log_Warn("Set Browser:"+value.ToString());
				_visible = value;
				if (_visible) {
					InputManager.Instance.Register(this.On_BackButton);
					backend.Show ();
					ChargeManager.Instance.WebMessage("web on");
				} else {
					InputManager.Instance.UnRegister(this.On_BackButton);
					backend.Hide();
					ChargeManager.Instance.WebMessage("web off");
				}
			}
		}
	}
	/// <summary>
	/// Has to be called before Show, since the visible setter and updateSize both call backend. The
	/// closing updateSize call sets windowRect and the backend padding at once.
	/// </summary>
	public void Init(BrowserBackend backend) {
		this.backend = backend;
		plainStyle = new GUIStyle();
		backgroundStyle = new GUIStyle();
		backgroundStyle.normal.background = Resources.Load("Browser/bg", typeof(Texture2D)) as Texture2D;
	
		texCornerTL = Resources.Load("Browser/corner_tl", typeof(Texture2D)) as Texture2D;
		texCornerBL = Resources.Load("Browser/corner_bl", typeof(Texture2D)) as Texture2D;
		texCornerBR = Resources.Load("Browser/corner_br", typeof(Texture2D)) as Texture2D;
		texCornerTR = Resources.Load("Browser/corner_tr", typeof(Texture2D)) as Texture2D;
		texBorderT = Resources.Load("Browser/border_t", typeof(Texture2D)) as Texture2D;
		texBorderL = Resources.Load("Browser/border_l", typeof(Texture2D)) as Texture2D;
		texBorderB = Resources.Load("Browser/border_b", typeof(Texture2D)) as Texture2D;
		texBorderR = Resources.Load("Browser/border_r", typeof(Texture2D)) as Texture2D;
		
		texClose = Resources.Load("Browser/close", typeof(Texture2D)) as Texture2D;

		GUIStyleState styleState = new  GUIStyleState();
		styleState.background = texBorderL;
		styleBorderL.normal = styleState;
		styleBorderL.stretchHeight = true;
		styleBorderL.stretchWidth = true;
		// The wrap mode is set on the loaded texture asset itself, not on the style.
		styleBorderL.normal.background.wrapMode = TextureWrapMode.Repeat;
		
		styleState = new GUIStyleState();
		styleState.background = texBorderB;
		styleBorderB.normal = styleState;
		styleBorderB.stretchHeight = true;
		styleBorderB.stretchWidth = true;
		styleBorderB.normal.background.wrapMode = TextureWrapMode.Repeat;
		
		styleState = new GUIStyleState();
		styleState.background = texBorderR;
		styleBorderR.normal = styleState;
		styleBorderR.stretchHeight = true;
		styleBorderR.stretchWidth = true;
		styleBorderR.normal.background.wrapMode = TextureWrapMode.Repeat;
		
		styleState = new GUIStyleState();
		styleState.background = texBorderT;
		styleBorderT.normal = styleState;
		styleBorderT.stretchHeight = true;
		styleBorderT.stretchWidth = true;
		styleBorderT.normal.background.wrapMode = TextureWrapMode.Repeat;

		updateSize();
	}
	
	public void Show() {
		visible = true;
	}
	
	public void Hide() {
		visible = false;
	}
	
	private Rect windowRect;
	private Rect browserRect;
	
	private Texture2D texCornerTL;
	private Texture2D texCornerTR;
	private Texture2D texCornerBL;
	private Texture2D texCornerBR;
	private Texture2D texBorderL;
	private Texture2D texBorderB;
	private Texture2D texBorderR;
	private Texture2D texBorderT;
	
	private Texture2D texClose;
	
	private int screen_padding = 10;
	private int browser_padding = 64;
	/// <summary>
	/// Starting at -1 makes the first updateSize call see a mismatch, so windowRect is always
	/// computed once.
	/// </summary>
	private int screen_width = -1;
	private int screen_height = -1;
	
	private GUIStyle styleBorderL = new GUIStyle();
	private GUIStyle styleBorderB = new GUIStyle();
	private GUIStyle styleBorderR = new GUIStyle();
	private GUIStyle styleBorderT = new GUIStyle();
	
	GUIStyle backgroundStyle = new GUIStyle();
	GUIStyle plainStyle = new GUIStyle();

	/// <summary>
	/// Coordinates are relative to the group begun in OnGUI, so (0,0) is the window's top-left
	/// corner. Each edge spans the gap between its two corners. For example, width 1000 with
	/// 32-pixel corners gives a top edge 936 wide starting at x=32. Corners are drawn last, so they
	/// sit on top of the edge ends.
	/// </summary>
	private void DrawFrame(int width, int height) {
		GUI.Box(new Rect(
			texCornerTL.width, 
			0,
			width - texCornerTL.width - texCornerTR.width, 
			texBorderT.height
		), string.Empty, styleBorderT);
		GUI.Box(new Rect(
			0, 
			texCornerTL.height,
			texBorderL.width, 
			height - texCornerTL.height - texCornerBL.height
		), string.Empty, styleBorderL);
		GUI.Box(new Rect(
			texCornerBL.width, 
			height - texBorderB.height,
			width - texCornerBL.width - texCornerBR.width, 
			texBorderB.height
		), string.Empty, styleBorderB);
		GUI.Box(new Rect(
			width - texBorderR.width, 
			texCornerTR.height,
			texBorderR.width, 
			height - texCornerTR.height - texCornerBR.height
		), string.Empty, styleBorderR);;
		
		GUI.Box(new Rect(0, 0, texCornerTL.width, texCornerTL.height), texCornerTL, plainStyle);
		GUI.Box(new Rect(width - texCornerTR.width, 0, texCornerTR.width, texCornerTR.height), texCornerTR, plainStyle);
		GUI.Box(new Rect(0, height - texCornerBL.height, texCornerBL.width, texCornerBL.height), texCornerBL, plainStyle);
		GUI.Box(new Rect(width - texCornerBR.width, height - texCornerBR.height, texCornerBR.width, texCornerBR.height), texCornerBR, plainStyle);
		
	}
	
	/// <summary>
	/// Later draws land on top: background, then backend content, then frame, then the 64x64 close
	/// button in the window's top-right corner.
	/// </summary>
	void OnGUI () {
		if (!visible)
	return;

		GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty, backgroundStyle);
		GUI.BeginGroup(windowRect);
		backend.Draw();
		DrawFrame((int)windowRect.width, (int)windowRect.height);
		if(GUI.Button(new Rect(windowRect.width - 64, 0, 64, 64), texClose, plainStyle)) {
			// Hiding here doesn't return early, so GUI.EndGroup still runs and the group stays
			// balanced.
			visible=false;
		}
		GUI.EndGroup();
	}

	/// <summary>
	/// Example: a 1280x720 screen gives windowRect (10,10,1260,700) and backend padding of 74 on
	/// all four sides.
	/// </summary>
	void updateSize () {
		if(screen_width != Screen.width || screen_height != Screen.height) {
			screen_width = Screen.width;
			screen_height = Screen.height;;
			windowRect = new Rect(screen_padding, screen_padding, Screen.width - 2*screen_padding, Screen.height - 2*screen_padding);
			backend.UpdatePadding(screen_padding + browser_padding, screen_padding + browser_padding, screen_padding + browser_padding, screen_padding + browser_padding);
			
		}
	}
	/// <summary>
	/// A resize while hidden is picked up on the first Update after showing.
	/// </summary>
	void Update () {
		if(!visible)
	return;
		updateSize();
	}
	
	/// <summary>
	/// Registered with InputManager only while visible, so the back button closes the browser and
	/// nothing else.
	/// </summary>
	void On_BackButton() {
		visible = false;
	}
}
