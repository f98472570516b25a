/*
 * Static helpers that search transforms, inspect playing animation clips, and drive
 * MaterialManager layers on every renderer beneath a transform. Each material helper skips
 * renderers whose tag contains "NoMatChange" and adds a MaterialManager to a renderer's object
 * when it has none. The transparency helpers push a "TransparentShader" layer at priority 9. The
 * Back helpers end a named layer by setting its timer to 0, so it expires on the next
 * MaterialManager.Update.
 */
using UnityEngine;
using System.Collections.Generic;

/**
 * Provides set of static functions with helper functionality.
 */

public class HelperFunctions
{
	// searches child by name
	static public Transform searchChild(Transform root, string name)
	{
		// GetComponentsInChildren includes root itself, so root can be returned. The first match
		// in that order wins, and null means no match.
		Transform[] transforms = root.GetComponentsInChildren<Transform>();
		foreach (Transform child in transforms)
		{
			if (child.name == name)
				return child;
		}
		return null;
	}

	// get the clips currently playing on the animation
	static public List<AnimationState> GetPlayingClips(Animation animation)
	{
		List<AnimationState> playingList = new List<AnimationState>();
		foreach (AnimationState state in animation)
		{
			if (animation.IsPlaying(state.name))
			{
				playingList.Add(state);
			}
		}
		return playingList;
	}
	
	static public List<AnimationState> GetTopLayerPlayingClips(Animation animation)
	{
		// Keeps only the playing states on the highest layer. Layers 0, 1, 1 yield the two layer-1
		// states, and nothing playing yields an empty list.
		List<AnimationState> allList = GetPlayingClips( animation );
		int maxlayer = int.MinValue;
		List<AnimationState> retList = new List<AnimationState>();
		foreach( AnimationState state in allList )
		{
			if( maxlayer < state.layer ){
				maxlayer = state.layer;
				retList.Clear();
				retList.Add( state );
			}else if( maxlayer == state.layer ){
				retList.Add( state );
			}
		}
		return retList;
	}
	
	static public void SetTransparentBack( Transform obj )
	{
		Renderer[] renderers = obj.GetComponentsInChildren<Renderer>();
		foreach( var renderer in renderers )
		{
			// Layers are keyed by name, so this reaches the same "TransparentShader" and
			// "Transparent" layers that SetTransparent added. The false returned by the time
			// setters when those layers don't exist is ignored.
			if( renderer.tag.Contains("NoMatChange") )
				continue;
			MaterialManager materialMgr = renderer.gameObject.GetComponent<MaterialManager>();
			if (!materialMgr)
			{
				materialMgr = renderer.gameObject.AddComponent<MaterialManager>();
			}
			materialMgr.SetShaderTime("TransparentShader",0f);
            materialMgr.SetColorTime("_Color", "Transparent", 0f);
		}
	}
	
	static public void SetTransparentFade( Transform obj, float delayTime, float fadeTime )
	{
		Renderer[] renderers = obj.GetComponentsInChildren<Renderer>();
		// With no renderers under obj, the parent's renderers, including those of obj's siblings,
		// are faded instead.
		if( renderers.Length == 0 ){
			renderers = obj.parent.GetComponentsInChildren<Renderer>();
		}
		foreach( var renderer in renderers )
		{
			if( renderer.tag.Contains("NoMatChange") )
				continue;
			if( renderer is ParticleRenderer )
				continue;
			MaterialManager materialMgr = renderer.gameObject.GetComponent<MaterialManager>();
			if (!materialMgr)
			{
				materialMgr = renderer.gameObject.AddComponent<MaterialManager>();
			}
			// The shader layer lasts delayTime + fadeTime, e.g. 0 + 1.1 = 1.1 s when called from
			// PickObject. After that, MaterialManager restores the base shaders.
			materialMgr.AddLayer(Shader.Find("Transparent/Diffuse"),"TransparentShader",9,delayTime+fadeTime);
			ColorFade fader = renderer.gameObject.GetComponent<ColorFade>();
			if (!fader)
			{
				fader = renderer.gameObject.AddComponent<ColorFade>();
			}
			fader.Init(0f,fadeTime,delayTime);
		}
	}
	
	static public void SetTransparent( Transform obj, float alpha, float time )
	{
		Renderer[] renderers = obj.GetComponentsInChildren<Renderer>();
		if( renderers.Length == 0 ){
			renderers = obj.parent.GetComponentsInChildren<Renderer>();
		}
		foreach( var renderer in renderers )
		{
			if( renderer.tag.Contains("NoMatChange") )
				continue;
			if( renderer is ParticleRenderer )
				continue;
			MaterialManager materialMgr = renderer.gameObject.GetComponent<MaterialManager>();
			if (!materialMgr)
			{
				materialMgr = renderer.gameObject.AddComponent<MaterialManager>();
			}
			materialMgr.AddLayer(Shader.Find("Transparent/Diffuse"),"TransparentShader",9,time);
			// NaN channels tell MaterialManager.updateColor to keep the material's own RGB, so
			// only alpha is overridden.
			Color color = new Color(float.NaN,float.NaN,float.NaN,alpha);
			materialMgr.AddLayer(color,"_Color","Transparent",9,time);
		}
	}

    static public void SetColor(Transform obj,Color color,string colorName, int layer, float time )
	{
		Renderer[] renderers = obj.GetComponentsInChildren<Renderer>();
		foreach( var renderer in renderers )
		{
			if( renderer.tag.Contains("NoMatChange") )
				continue;
			if( renderer is ParticleRenderer )
				continue;
			MaterialManager materialMgr = renderer.gameObject.GetComponent<MaterialManager>();
			if (!materialMgr)
			{
				materialMgr = renderer.gameObject.AddComponent<MaterialManager>();
			}
            materialMgr.AddLayer(color, "_Color", colorName, layer, time);
		}
	}

    static public void SetColorBack(Transform obj, string colorName)
    {
        Renderer[] renderers = obj.GetComponentsInChildren<Renderer>();
        foreach (var renderer in renderers)
        {
            if (renderer.tag.Contains("NoMatChange"))
                continue;
            MaterialManager materialMgr = renderer.gameObject.GetComponent<MaterialManager>();
            if (!materialMgr)
            {
                materialMgr = renderer.gameObject.AddComponent<MaterialManager>();
            }
            materialMgr.SetColorTime("_Color", colorName, 0f);
        }
    }
}
