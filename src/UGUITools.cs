/*
 * Static UI helpers. They load a user icon from a local PNG cache or download and cache it,
 * measure text by summing glyph advances, reset transforms, create and look up components, and set
 * image alpha. The helpers are independent of each other, and TextTip uses GetFontSize for its
 * width estimate.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using ClientPlat;
using Tools;

public class UGUITools
{
    /// <summary>
    /// Must run as a coroutine. The cache file is named UserId_LogoId.png, so user 12 with logo 3
    /// reads persistentDataPath/12_3.png. A cache hit finishes without yielding, while a miss waits
    /// for the download. The callback receives null when neither source yields a texture.
    /// </summary>
    public static IEnumerator LoadUserIcon(int UserId, int LogoId, Tools.CallBackArg<Sprite> callback)
    {
        Sprite sprite = null;
        Texture2D tex = null;
        string imageName = UserId + "_" + LogoId + ".png";
        string localPath = (Application.persistentDataPath + "/" + imageName);
        byte[] bytes = Tools.HNFileTools.ReadFile(localPath);
        if (bytes != null)
        {
            // The 4x4 size is only a starting size, because LoadImage resizes the texture to the
            // decoded image.
            tex = new Texture2D(4, 4, TextureFormat.RGBA32, false);
            tex.LoadImage(bytes);
        }
        else
        {
            string path = string.Format(Tools.HNSingleton<WebConfig>.Instance.GetDownLoadImageURL(), imageName);
            HNLogger.LogError("path = " + path);

            WWW www = new WWW(path);
            yield return www;
            if (www.error == null && www.texture != null)
            {
                // set cache
                Debug.LogError("从web服务器下载头像");
                tex = www.texture;
            }
            if (tex != null)
            {
                // Saves the downloaded texture as PNG so the next call with the same ids reads it
                // from the cache.
                byte[] data = tex.EncodeToPNG();
                Tools.HNFileTools.WriteFile(localPath, data);
            }
        }

        if (tex != null)
        {
            // The sprite covers the whole texture, with its pivot at (0,0), the bottom-left
            // corner.
            sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0, 0));
        }
        if (callback != null)
        {
            callback(sprite);
        }
    }

    /// <summary>
    /// 获取文字的总长度
    /// </summary>
    /// <param name="text"></param>
    /// <returns></returns>
    public static float GetFontSize(Text text)
    {
        float result = 0;
        string txt = text.text;
        Font fnt = text.font;
        float factor = 1;

        // Font size is scaled by LetterSpacing.spacing as a percentage. For example, fontSize 20
        // with spacing 150 gives factor 1.5 and size 30, rounded up when fractional. Glyphs are
        // requested into the font texture first so that GetCharacterInfo can read their advances,
        // which are then summed per character.
        LetterSpacing spacing = text.gameObject.GetComponent<LetterSpacing>();
        if (spacing != null)
        {
            factor = (float)spacing.spacing/100;
        }
        int size = Mathf.CeilToInt(text.fontSize * factor);
        fnt.RequestCharactersInTexture(txt, size, text.fontStyle);

        for (int i = 0; i < txt.Length; i++)
        {
            CharacterInfo info;
            fnt.GetCharacterInfo(txt[i], out info, size);
            result += info.advance;
        }
        return result;
    }
    /// <summary>
    /// 重置遮罩父容器的四角
    /// </summary>
    /// <param name="bg"></param>
    public static void ResetRectTransform(RectTransform bg)
    {
        // Anchors at both corners plus zero offsets make the rect fill its parent exactly.
        bg.anchorMin = Vector2.zero;
        bg.anchorMax = Vector2.one;
        bg.pivot = new Vector2(0.5f, 0.5f);
        bg.offsetMax = Vector2.zero;
        bg.offsetMin = Vector2.zero;
    }
    /// <summary>
    /// 重置Transform
    /// </summary>
    /// <param name="trans"></param>
    public static void ResetTransform(Transform trans)
    {
        trans.localPosition = Vector3.zero;
        trans.localScale = Vector3.one;
        trans.localEulerAngles = Vector3.zero;
    }
    /// <summary>
    /// 为目标添加脚本
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="parent"></param>
    /// <param name="name"></param>
    /// <returns></returns>
	public static T CreateObject<T>(Transform parent, string name) where T : Component
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.SetParent(parent);
        ResetTransform(gameObject.transform);
        // A new GameObject carries only a Transform, so an existing component is found only when T
        // is Transform or a base of it. Otherwise T is added.
        T t = gameObject.GetComponent<T>();
        if (t == null)
        {
            t = gameObject.AddComponent<T>();
        }
        return t;
    }

    /// <summary>
    /// 获取父物体上的脚本
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="_Parent"></param>
    /// <returns></returns>
    public static T GetComponentInParent<T>(Transform _Parent) where T : Component
    {
        if (_Parent == null)
        {
            return null;
        }
        // Checks _Parent itself first, then recurses up through its parents, and returns null once
        // it passes the root.
        T _Comp = _Parent.gameObject.GetComponent<T>();
        if (_Comp != null)
        {
            return _Comp;
        }
        else
        {
            return GetComponentInParent<T>(_Parent.parent);
        }
    }

    /// <summary>
    /// 设置透明度
    /// </summary>
    /// <param name="img"></param>
    /// <param name="alpha"></param>
    public static void SetAlpha(Image img, float alpha)
    {
        Color _Temp = img.color;
        _Temp.a = alpha;
        img.color = _Temp;
    }

    /// <summary>
    /// ClientUpdate里的寻路方法
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="parent"></param>
    /// <param name="path"></param>
    /// <returns></returns>
    public static T SearchChild<T>(Transform parent, string path) where T : Component
    {
        if (parent != null)
        {
            // path is relative to parent. The result is null if parent is null, the path is not
            // found, or the child has no T.
            Transform _Temp = parent.Find(path);
            if (_Temp != null)
            {
                return _Temp.GetComponent<T>();
            }
        }
        return null;
    }
}
