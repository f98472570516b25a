/*
 * Keeps a stack of timed, prioritised overrides on one renderer for its shader and for each named
 * texture, color and float material property. Each stack is held in a PropertyLayerManager. The
 * AddLayer overloads push an override and apply it at once if it became the top. Update ages every
 * stack each frame and reapplies a property when its top layer has expired. When a stack has no
 * layers left, the property is restored from copies of the materials taken in Awake, matched by
 * index.
 */
using UnityEngine;
using System.Collections.Generic;

public class TextureDesc
{
    public Texture texture;
    /// <summary>
    /// A NaN offset or scale, or a null texture, means updateTexture leaves that part of the
    /// material unchanged.
    /// </summary>
    public Vector2 offset = new Vector2(float.NaN,float.NaN);
    public Vector2 scale = new Vector2(float.NaN, float.NaN);
}

public class MaterialManager : MonoBehaviour
{
    PropertyLayerManager<Shader> shaderMgr = new PropertyLayerManager<Shader>();
    Dictionary<string, PropertyLayerManager<TextureDesc>> textureMgrs = new Dictionary<string, PropertyLayerManager<TextureDesc>>();
    Dictionary<string, PropertyLayerManager<float>> floatPropMgrs = new Dictionary<string, PropertyLayerManager<float>>();
    Dictionary<string, PropertyLayerManager<Color>> colorPropMgrs = new Dictionary<string, PropertyLayerManager<Color>>();

    /// <summary>
    /// Copies made in Awake before any override, used as the values to restore. They are indexed in
    /// step with renderer.materials, so the renderer's material count is expected to stay the same.
    /// </summary>
    Material[] baseMaterials;

    void Awake()
    {
        if (!renderer)
        {
            Debug.LogError("MaterialManager need renderer!");
        }
        baseMaterials = new Material[ renderer.materials.Length ];
        for( int i = 0; i < baseMaterials.Length; i++ )
        {
            // new Material(source) makes an independent copy, so later changes to the live
            // materials do not reach these snapshots.
            baseMaterials[i] = new Material( renderer.materials[i] );
        }
    }

    void Update()
    {
        // Update returns true only when a stack's top layer has timed out, so unchanged properties
        // are not rewritten every frame.
        if (shaderMgr.Update(Time.deltaTime))
        {
            updateShader();
        }

        foreach (var item in textureMgrs)
        {
            if (item.Value.Update(Time.deltaTime))
            {
                updateTexture(item.Key);
            }
        }

        foreach (var item in colorPropMgrs)
        {
            if (item.Value.Update(Time.deltaTime))
            {
                updateColor(item.Key);
            }
        }

        foreach (var item in floatPropMgrs)
        {
            if (item.Value.Update(Time.deltaTime))
            {
                updateFloatProperty(item.Key);
            }
        }
    }

    void updateShader()
    {
        Shader shader;
        // A live top layer's shader goes to every material. With no layers left, each material
        // gets back the shader of its snapshot at the same index.
        if (shaderMgr.GetTopLayer(out shader))
        {
            foreach (var material in renderer.materials)
            {
                material.shader = shader;
            }
        }
        else
        {
            int i = 0;
            foreach (var material in renderer.materials)
            {
                material.shader = baseMaterials[i].shader;
                i++;
            }
        }
    }

    void updateTexture(string propName)
    {
        PropertyLayerManager<TextureDesc> textureMgr = textureMgrs[propName];
        // GetTopLayer clears this flag, so the method returns early when nothing in this stack has
        // changed since the last recompute.
        if (!textureMgr.toplayerChanged) return;
        TextureDesc textureDesc;
        if (textureMgr.GetTopLayer(out textureDesc))
        {
            foreach (var material in renderer.materials)
            {
                if (!material.HasProperty(propName)) continue;
                if (textureDesc.texture)
                    material.SetTexture(propName, textureDesc.texture);
                if( !float.IsNaN( textureDesc.offset.x ) )
                    material.SetTextureOffset(propName, textureDesc.offset);
                if( !float.IsNaN( textureDesc.scale.x ) )
                    material.SetTextureScale(propName, textureDesc.scale);
            }
        }
        else
        {
            int i = 0;
            foreach( var material in renderer.materials )
            {
                Material baseMat = baseMaterials[i++];
                if( !material.HasProperty(propName) || !baseMat.HasProperty(propName) ) continue;
                material.SetTexture(propName,baseMat.GetTexture(propName));
                material.SetTextureOffset(propName,baseMat.GetTextureOffset(propName));
                material.SetTextureScale(propName,baseMat.GetTextureScale(propName));
            }
        }
    }

    void updateColor(string propName)
    {
        PropertyLayerManager<Color> colorMgr = colorPropMgrs[propName];
        if (!colorMgr.toplayerChanged) return;
        Color color;
        if (colorMgr.GetTopLayer(out color))
        {
            foreach (var material in renderer.materials)
            {
                if (!material.HasProperty(propName)) continue;
                // Channels set to NaN in the layer keep the material's current value. A layer of
                // (NaN, NaN, NaN, 0.5) on a material color of (1, 0, 0, 1) gives (1, 0, 0, 0.5).
                Color matcolor = material.GetColor(propName);
                if( !float.IsNaN( color.a ) )
                    matcolor.a = color.a;
                if( !float.IsNaN( color.r ) )
                    matcolor.r = color.r;
                if( !float.IsNaN( color.g ) )
                    matcolor.g = color.g;
                if( !float.IsNaN( color.b ) )
                    matcolor.b = color.b;
                material.SetColor(propName, matcolor);
            }
        }
        else
        {
            for( int i = 0; i < renderer.materials.Length; i++ )
            {
                Material baseMat = baseMaterials[i];
                Material mat = renderer.materials[i];
                // A material is skipped when either the live material or its snapshot lacks the
                // property.
                if( !mat.HasProperty(propName) || !baseMat.HasProperty(propName) ) continue;
                Color basecolor = baseMat.GetColor(propName);
                mat.SetColor( propName, basecolor );
                renderer.materials[i] = mat;
            }
        }
    }

    void updateFloatProperty(string propName)
    {
        PropertyLayerManager<float> floatMgr = floatPropMgrs[propName];
        if (!floatMgr.toplayerChanged) return;
        float value;
        if (floatMgr.GetTopLayer(out value))
        {
            foreach (var material in renderer.materials)
            {
                if (!material.HasProperty(propName)) continue;
                // The top float value is written to every material that has the property. Unlike
                // colors, there is no per-channel NaN handling.
                material.SetFloat(propName, value);
            }
        }
        else
        {
            int i = 0;
            foreach (var material in renderer.materials)
            {
                Material baseMat = baseMaterials[i++];
                if ( !material.HasProperty(propName) || !baseMat.HasProperty(propName)) continue;
                material.SetFloat(propName, baseMat.GetFloat(propName));
            }
        }
    }

    public bool AddLayer(Shader shader, string name, int layer, float time)
    {
        // A layer is applied immediately only when it outranks the previous top. A lower-priority
        // layer waits until the higher one expires.
        bool change = shaderMgr.AddLayer(shader, name, layer, time);
        if (change)
        {
            updateShader();
        }
        return change;
    }

    public bool SetShaderTime(string name, float time)
    {
        // Returns false when no shader layer has this name. A time of 0 makes the layer expire on
        // the next Update with a positive deltaTime.
        return shaderMgr.SetLayerTime(name, time);
    }

    public bool AddShaderTime(string name, float time)
    {
        return shaderMgr.AddLayerTime(name, time);
    }

    public bool AddLayer(TextureDesc textureDesc, string textureName, string layerName, int layer, float time)
    {
        // Stacks are created lazily per property name. So a texture, color or float property only
        // takes part in Update after its first AddLayer.
        if (!textureMgrs.ContainsKey(textureName))
        {
            textureMgrs[textureName] = new PropertyLayerManager<TextureDesc>();
        }
        PropertyLayerManager<TextureDesc> textureMgr = textureMgrs[textureName];
        bool change = textureMgr.AddLayer(textureDesc, layerName, layer, time);
        if (change)
        {
            updateTexture(textureName);
        }
        return change;
    }

    public bool SetTextureTime(string textureName,string layerName,float time)
    {
        // Without a stack for textureName there is nothing to retime, so false is returned, just
        // as for an unknown layerName.
        if (!textureMgrs.ContainsKey(textureName)) return false;
        return textureMgrs[textureName].SetLayerTime(layerName, time);
    }

    public bool AddTextureTime(string textureName, string layerName, float time)
    {
        if (!textureMgrs.ContainsKey(textureName)) return false;
        return textureMgrs[textureName].AddLayerTime(layerName, time);
    }
    
    public bool AddLayer(Color color, string propName, string layerName, int layer, float time)
    {
        if (!colorPropMgrs.ContainsKey(propName))
        {
            colorPropMgrs[propName] = new PropertyLayerManager<Color>();
        }
        PropertyLayerManager<Color> colorMgr = colorPropMgrs[propName];
        bool change = colorMgr.AddLayer(color, layerName, layer, time);
        if (change)
        {
            updateColor(propName);
        }
        return change;
    }

    public bool SetColorTime(string propName, string layerName, float time)
    {
        if (!colorPropMgrs.ContainsKey(propName)) return false;
        return colorPropMgrs[propName].SetLayerTime(layerName, time);
    }

    public bool AddColorTime(string propName, string layerName, float time)
    {
        // This extends the remaining time rather than replacing it: 0.5 s left plus 1 s gives 1.5
        // s.
        if (!colorPropMgrs.ContainsKey(propName)) return false;
        return colorPropMgrs[propName].AddLayerTime(layerName, time);
    }

    public bool AddLayer(float value, string propName, string layerName, int layer, float time)
    {
        if (!floatPropMgrs.ContainsKey(propName))
        {
            floatPropMgrs[propName] = new PropertyLayerManager<float>();
        }
        PropertyLayerManager<float> floatMgr = floatPropMgrs[propName];
        bool change = floatMgr.AddLayer(value, layerName, layer, time);
        if (change)
        {
            updateFloatProperty(propName);
        }
        return change;
    }

    public bool SetFloatPropTime(string propName, string layerName, float time)
    {
        if (!floatPropMgrs.ContainsKey(propName)) return false;
        return floatPropMgrs[propName].SetLayerTime(layerName, time);
    }

    public bool AddFloatPropTime(string propName, string layerName, float time)
    {
        if (!floatPropMgrs.ContainsKey(propName)) return false;
        return floatPropMgrs[propName].AddLayerTime(layerName, time);
    }
}
