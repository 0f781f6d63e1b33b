/*
 * Loads NGUI atlases at run time from a texture and a sprite-data text file, keeps them in a
 * static map keyed by asset name, and applies atlases and network images to UI objects. LoadAtlas
 * is a coroutine that must finish before GetAtlas or SetAtlasAndSprite can find an atlas; until
 * then both yield null. SetMeshTextureInChildren and SetPng prepare a ShowNetImage component, and
 * the download callback set by the first copies the image into a renderer material and raises its
 * tint alpha. GetNGUIComponent does the by-name child lookup the mesh helpers rely on.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using System.Text;

public class NetAtlasManagerEx
{
    public NetAtlasManagerEx()
    {
    }

    /// <summary>
    /// Shared by all callers; entries are added only after both downloads succeed and are never
    /// removed here.
    /// </summary>
    static Dictionary<string, UIAtlas> NetAtlasMap = new Dictionary<string, UIAtlas>();
    public static IEnumerator LoadAtlas(string assetName, string language)
    {
        // Only finished loads are seen here, so two overlapping calls for one name both download
        // and the last to finish is stored. The key ignores language, so a name already loaded in
        // one language is not reloaded for another.
        if (NetAtlasMap.ContainsKey(assetName))
        {
            yield break;
        }

		// For assetName "icons" and language "en" this gives "Local/en/Atlas/icons.png.qj", which
		// WebPath turns into the path fetched below.
		string relativePath = new StringBuilder("Local/").Append(language).Append("/Atlas/").Append(assetName).Append(".png.qj").ToString();
		string assetPath = AldaRix.GameEngine.Logic.PathUtils.WebPath(relativePath);

        WWW textureWWW = new WWW(assetPath);
        yield return textureWWW;
        if (!string.IsNullOrEmpty(textureWWW.error))
        {
            MUDebug.LogError("Load Net Atlas Texture Failed " + assetName + ", " + textureWWW.error);
            yield break;
        }

        Texture texture = textureWWW.textureNonReadable;
        textureWWW = null;

        relativePath = new StringBuilder("Local/").Append(language).Append("/Atlas/").Append(assetName).Append(".txt").ToString();
		assetPath = AldaRix.GameEngine.Logic.PathUtils.WebPath(relativePath);

        // 读取文件
        WWW configWWW = new WWW(assetPath);
        yield return configWWW;
        if (!string.IsNullOrEmpty(configWWW.error) || string.IsNullOrEmpty(configWWW.text))
        {
            MUDebug.LogError("Load Net Atlas Config Failed " + configWWW.error);
            // The texture would be left unreferenced once the coroutine stops, so it is destroyed
            // here; a failed load leaves no map entry, so a later call downloads again.
            GameObject.DestroyImmediate(texture, true);
            texture = null;
            yield break;
        }

        Material atlasMat = new Material(Shader.Find("Unlit/Transparent Colored"));
        atlasMat.mainTexture = texture;

        GameObject atlasObj = new GameObject(assetName);
        // The atlas object and its material must outlive scene changes, because the static map
        // keeps pointing at them.
        atlasObj.hideFlags = HideFlags.DontUnloadUnusedAsset;
        atlasObj.layer = LayerMask.NameToLayer("MUUI");
        GameObject.DontDestroyOnLoad(atlasObj);

        UIAtlas atlas = atlasObj.AddComponent<UIAtlas>();
        atlas.name = assetName;
        atlas.spriteMaterial = atlasMat;

        // Parses the text into the atlas sprite data; sprite names passed to SetAtlasAndSprite
        // must match entries in this file.
        NGUIJson.LoadSpriteData(atlas, configWWW.text);

        NetAtlasMap[assetName] = atlas;
        configWWW = null;

        yield break;
    }

    public static UIAtlas GetAtlas(string name)
    {
        UIAtlas atlas = null;
        NetAtlasMap.TryGetValue(name, out atlas);
        return atlas;
    }

    public static void SetAtlasAndSprite(GameObject obj, string atlasName, string spriteName)
    {
        if (null == obj)
        {
            return;
        }
        UISprite nguiSprite = obj.GetComponent<UISprite>();
        if (null != nguiSprite)
        {
            UIAtlas atlas = null;
            NetAtlasMap.TryGetValue(atlasName, out atlas);
            // If the atlas is not loaded yet, atlas is null and the sprite is left with no atlas
            // while still taking the new name.
            nguiSprite.atlas = atlas;
            nguiSprite.spriteName = spriteName;
        }
    }

    public static void SetMeshTextureInChildren(GameObject obj, string childName, string sPropName = "_MainTex", bool isNotOptimization = false)
    {
        if (null == obj)
        {
            return;
        }
        MeshRenderer nguiTextureMeshRenderer = GetNGUIComponent<MeshRenderer>(childName, obj);
        if (null == nguiTextureMeshRenderer)
        {
            return;
        }
        // Reading renderer.material gives this renderer its own material instance, so the texture
        // and tint changes below do not affect other renderers sharing the original.
        Material material = nguiTextureMeshRenderer.material;
        if (null == material)
        {
            return;
        }

        UITexture texture = nguiTextureMeshRenderer.gameObject.GetComponent<UITexture>();
        // With no image yet, the mesh texture is cleared and made fully transparent until the
        // download callback below shows it.
        if (null == texture || null == texture.mainTexture)
        {
            material.SetTexture(sPropName, null);
            SetTintColorAlpha(material, 0);
        }

        ShowNetImage mShowNetImage = nguiTextureMeshRenderer.gameObject.GetComponent<ShowNetImage>();
        if (null == mShowNetImage)
        {
            return;
        }

        // True disables the TMUIRendererWidget and false enables it; a missing widget changes
        // nothing.
        if (isNotOptimization)
        {
            TMUIRendererWidget widget = mShowNetImage.gameObject.GetComponent<TMUIRendererWidget>();
            if (null != widget)
            {
                widget.enabled = false;
            }
        }
        else
        {
            TMUIRendererWidget widget = mShowNetImage.gameObject.GetComponent<TMUIRendererWidget>();
            if (null != widget)
            {
                widget.enabled = true;
            }
        }

        // Assignment replaces any earlier handler, so only the last call's material and property
        // name are used. The callback copies the downloaded texture, hides the UITexture so only
        // the mesh draws it, and passes 255, which SetTintColorAlpha turns into alpha 1.
        mShowNetImage.ImageDownloaded = delegate(System.Object s)
        {
            material.SetTexture(sPropName, mShowNetImage.Texture.mainTexture);

            UITexture showNetImageTexture = mShowNetImage.gameObject.GetComponent<UITexture>();
            if (null != showNetImageTexture)
            {
                showNetImageTexture.enabled = false;
            }

            SetTintColorAlpha(material, 255);
            return;
        };
    }
    public static void CopyMeshTextureInChildren(GameObject Obj, string sourceChildName, string toChildName)
    {
        if (null == Obj)
        {
            return;
        }
        MeshRenderer nguiTextureMeshRenderer = GetNGUIComponent<MeshRenderer>(sourceChildName, Obj);
        MeshRenderer nguiTextureMeshRendererTo = GetNGUIComponent<MeshRenderer>(toChildName, Obj);

        if (null == nguiTextureMeshRenderer || null == nguiTextureMeshRendererTo)
        {
            return;
        }

        Material material = nguiTextureMeshRenderer.material;
        Material materialCopy = nguiTextureMeshRendererTo.material;
        if (null == material)
        {
            return;
        }


        // Only mainTexture is copied, so a texture set under a different property name by
        // SetMeshTextureInChildren is not carried over.
        materialCopy.mainTexture = material.mainTexture;
    }

    public static T GetNGUIComponent<T>(string strName, GameObject obj) where T : UnityEngine.Component
    {
        if (null == obj)
        {
            return null;
        }

        // Includes obj itself and, with no argument, only components on active objects; the first
        // whose GameObject name equals strName in array order wins, so duplicate names return the
        // earlier one.
        T[] components = obj.GetComponentsInChildren<T>();
        for (int i = 0; i < components.Length; ++i)
        {
            if (components[i].name == strName)
            {
                return components[i];
            }

        }
        return null;
    }

    public static void SetTintColorAlpha(Material m, int a)
    {
        if (null == m)
        {
            return;
        }
        // Only alpha changes; the red, green and blue of the current tint are kept. For a = 128
        // alpha becomes 128 / 255f, about 0.502.
        Color c = m.GetColor("_TintColor");
        // Sets the alpha from a in the 0-255 range, so 0 makes the tint fully transparent.
        c.a = a / 255f;
        m.SetColor("_TintColor", c);
    }

    public static void SetPng(GameObject obj, string url, int depth = 0)
    {
        // A reused object keeps its UITexture but loses the old texture, so a previous image is
        // not left showing.
        if (null == obj.GetComponent<UITexture>())
        {
            obj.AddComponent<UITexture>();
        }
        else
        {
            obj.GetComponent<UITexture>().mainTexture = null;
        }
        obj.GetComponent<UITexture>().depth = depth;

        if (null == obj.GetComponent<ShowNetImage>())
        {
            obj.AddComponent<ShowNetImage>();
        }
        obj.GetComponent<ShowNetImage>().IsLocal = true;
        obj.GetComponent<ShowNetImage>().MakePixelPerfect = true;
        obj.GetComponent<ShowNetImage>().URL = url;

        if (null != obj.GetComponent<UISprite>())
        {
            // The UISprite is hidden so it does not draw alongside the image in the UITexture.
            obj.GetComponent<UISprite>().enabled = false;
        }
    }
}
