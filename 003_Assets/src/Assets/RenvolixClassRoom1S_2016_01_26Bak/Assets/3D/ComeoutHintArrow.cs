/*
 * Draws hint arrows at the screen edge toward enemy agents that are outside the camera view. OnGUI
 * picks each non-player, non-ally agent from MainGameUnity and chooses its color.
 * DrawArrowOnScreen projects the agent's position into GUI pixels and picks the edge and
 * direction. DrawArrow then paints three textures at that edge point, changing GUI.matrix and
 * GUI.color as it goes. The scale and drawRect fields are scratch values rewritten on every call.
 */
using UnityEngine;
using System.Collections.Generic;

public class ComeoutHintArrow : MonoBehaviour 
{
	public Texture ComeOut01;
	public Texture ComeOut02;
	public Texture ComeOut03;
	
	private Rect drawRect;

	private Vector3 scale;

	public Color EliteColor;
	/// <summary>
	/// Directions 0, 1, 2 and 3 place the marks right of, above, left of and below ScreenPos in GUI
	/// coordinates, where y grows downward. ComeOut02 is drawn from ScreenPos along the rotated x
	/// axis. ComeOut01 and ComeOut03 are then centered 1.5 ComeOut02 widths out in that direction,
	/// with the rotation removed.
	/// </summary>
	public void DrawArrow(int direction, Vector3 ScreenPos ,Color _color)
	{

		// Scale follows the screen width against a 1920-pixel reference, times 0.8: a 1920-wide
		// screen gives 0.8 and a 960-wide screen gives 0.4. Both axes use the same factor, so
		// textures keep their aspect ratio.
		float Rate = (float)Screen.width / 1920f*0.8f;
		float RealRate = Rate;
		scale.Set(Rate, RealRate, 1.0f);

		GUI.color = _color;

		bool knownDirection = direction >= 0 && direction <= 3;

		if (direction == 0)
		{
			GUI.matrix = Matrix4x4.TRS(ScreenPos, Quaternion.identity, scale);
		}
		else if (direction == 2)
		{
			GUI.matrix = Matrix4x4.TRS(ScreenPos, Quaternion.Euler(0.0f, 0.0f, 180.0f), scale);
		}
		else if (direction == 1)
		{
			GUI.matrix = Matrix4x4.TRS(ScreenPos, Quaternion.Euler(0.0f, 0.0f, -90.0f), scale);
		}
		else if (direction == 3)
		{
			GUI.matrix = Matrix4x4.TRS(ScreenPos, Quaternion.Euler(0.0f, 0.0f, 90.0f), scale);
		}

		if (knownDirection)
		{
			// The rect starts at the pivot and is centered vertically, so the rotation swings the
			// texture around its left-middle point.
			drawRect.Set(0, -ComeOut02.height * 0.5f, ComeOut02.width, ComeOut02.height);
			GUI.DrawTexture(drawRect, ComeOut02);
		}

		// Offsets are worked out in unrotated space. For example, direction 0 with a 64-wide
		// ComeOut02 and a 32-wide ComeOut01 puts the rect at x = 96 - 16 = 80, which centers it 96
		// units right of ScreenPos before scaling.
		if (direction == 0)
		{
			GUI.matrix = Matrix4x4.TRS(ScreenPos, Quaternion.identity, scale);
			drawRect.Set(ComeOut02.width * 1.5f - ComeOut01.width * 0.5f, -ComeOut01.height * 0.5f, ComeOut01.width, ComeOut01.height);
		}
		else if (direction == 1)
		{
			GUI.matrix = Matrix4x4.TRS(ScreenPos, Quaternion.identity, scale);
			drawRect.Set(-ComeOut01.width * 0.5f, -ComeOut01.height * 0.5f - ComeOut02.width * 1.5f, ComeOut01.width, ComeOut01.height);
		}
		else if (direction == 2)
		{
			GUI.matrix = Matrix4x4.TRS(ScreenPos, Quaternion.identity, scale);
			drawRect.Set(-ComeOut02.width * 1.5f - ComeOut01.width * 0.5f, -ComeOut01.height * 0.5f, ComeOut01.width, ComeOut01.height);
		}
		else if (direction == 3)
		{
			GUI.matrix = Matrix4x4.TRS(ScreenPos, Quaternion.identity, scale);
			drawRect.Set(-ComeOut01.width * 0.5f, ComeOut02.width * 1.5f - ComeOut01.height * 0.5f, ComeOut01.width, ComeOut01.height);
		}


		if (knownDirection)
		{
			GUI.DrawTexture(drawRect, ComeOut01);
		}
		if (direction == 0)
		{
			drawRect.Set(ComeOut02.width * 1.5f - ComeOut03.width * 0.5f, -ComeOut03.height * 0.5f, ComeOut03.width, ComeOut03.height);
		}
		else if (direction == 1)
		{
			drawRect.Set(-ComeOut03.width * 0.5f, -ComeOut03.height * 0.5f - ComeOut02.width * 1.5f, ComeOut03.width, ComeOut03.height);
		}
		else if (direction == 2)
		{
			drawRect.Set(-ComeOut02.width * 1.5f - ComeOut03.width * 0.5f, -ComeOut03.height * 0.5f, ComeOut03.width, ComeOut03.height);
		}
		else if (direction == 3)
		{
			drawRect.Set(-ComeOut03.width * 0.5f, ComeOut02.width * 1.5f - ComeOut03.height * 0.5f, ComeOut03.width, ComeOut03.height);
		}


		// ComeOut03 goes over ComeOut01 at the same center, in white rather than the caller's
		// color.
		GUI.color = Color.white;
		GUI.DrawTexture(drawRect, ComeOut03);
	}

	public void  DrawArrowOnScreen(Vector3 position, bool showInMiddle, bool showAround, Color _color)
	{

		// WorldToScreenPoint gives pixels with the origin at the bottom-left, and z as the
		// distance in front of the camera; only points with z > 0 are handled.
		Vector3 screenPos = Camera.main.WorldToScreenPoint(new Vector3(position.x, position.y, position.z ));
		if ( screenPos.z > 0 ) {
			screenPos.z = 0;
			// Flip y into GUI coordinates, whose origin is at the top-left.
			screenPos.y = Screen.height - screenPos.y;
			if( showInMiddle && screenPos.x > 0 && screenPos.x < Camera.main.pixelWidth &&
			    screenPos.y> 0 && screenPos.y < Camera.main.pixelHeight ) {
				DrawArrow(1, screenPos, _color);
			}
			// The x tests come first, so a target off both a side and the top or bottom gets only
			// the side arrow, at its unclamped y. The chosen coordinate is clamped onto the edge:
			// a target off the left edge gives x = 0 and direction 0, with the marks laid out into
			// the screen.
			if( showAround ) {
				if( screenPos.x < 0 ) {
					screenPos.x = 0 ;
					DrawArrow(0, screenPos, _color);
				}
				else if( screenPos.x > Camera.main.pixelWidth ) {
					screenPos.x = Camera.main.pixelWidth;
					DrawArrow(2, screenPos, _color);
				}
				else if( screenPos.y < 0 ) {
					screenPos.y = 0 ; 
					DrawArrow(3, screenPos, _color);
				}
				else if( screenPos.y > Camera.main.pixelHeight ) {
					screenPos.y = Camera.main.pixelHeight; 
					DrawArrow(1, screenPos,_color);
				}
			}
		}
		else {
			// Points behind the camera get no arrow.
			screenPos.y = 0;

		}
		
	}
	
	void  OnGUI ()
	{
		
		// Skipped when no MainGameUnity instance exists or the game is paused.
		if (MainGameUnity.Instance && (!MainGameUnity.Instance.IsGamePaused ()) ) 
		{
			foreach ( KeyValuePair<int, AgentUnity> agentPair in MainGameUnity.Instance.agentList ) 
			{
				if ( agentPair.Value != null )
				{
					// Only agents that are neither the player nor allies get arrows, and a nonzero
					// card type switches red to EliteColor. Because showInMiddle is passed as
					// false, agents already on screen get no arrow.
					if (!agentPair.Value.IsPlayerAgent () && ! agentPair.Value.IsAlllieAgent() ) {
												
						Color tempColor = Color.red;
						if(agentPair.Value.GetCardType()!=0)
							tempColor = EliteColor;
						
						DrawArrowOnScreen(agentPair.Value.center.position, false, true,tempColor);
					}
				}
			}
		}
	}
}
