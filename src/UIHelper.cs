/*
 * Static helpers for UI widgets: finding children by path, fetching their components, wiring click
 * handlers through UIEventListener, and loading textures. Every lookup first checks its Transform,
 * logs through LuaInterface.Debugger, and returns null or does nothing instead of throwing. The
 * texture helpers all go through LoadTexture, which opens an asset file via AssetFileMgr and hands
 * the loaded Texture to a callback. SetTexture and SetTextureReward differ only in how they size
 * the UITexture once that callback runs.
 */
using System;
using UnityEngine;

/// <summary>UI帮助类</summary>
public static class UIHelper
{
    /// <summary>找子对象</summary>
    /// <param name="trans">父亲</param>
    /// <param name="childPath">要找的子对象名称</param>
    public static Transform Child(Transform trans, string childPath)
    {
        if (trans == null)
        {
            LuaInterface.Debugger.LogError("call Child , trans is null");
            return null;
        }
        // childPath may be a slash-separated path such as "a/b". A missing child yields null,
        // which the helpers below test for before going on.
        return trans.FindChild(childPath);
    }

    /// <summary>获取组件</summary>
    /// <param name="trans">父亲</param>
    /// <param name="childPath">要访问子对象名称</param>
    /// <param name="typeName">组件类型名称</param>
    public static UnityEngine.Component SubComponentGet(Transform trans, string childPath, string typeName)
    {
        if (trans == null)
        {
            LuaInterface.Debugger.LogError("SubComponentGet is null");
            return null;
        }
        Transform childTrans = Child(trans, childPath);
        if (childTrans == null)
        {
            LuaInterface.Debugger.LogError("call AddClickCallback, childTrans is null!");
            return null;
        }
        
        // Looks the component up by its type name string, so the result is a plain Component that
        // the caller must cast. It is null when the child lacks that component.
        return childTrans.gameObject.GetComponent(typeName);
    }

    /// <summary>获取组件</summary>
    /// <param name="trans">父亲</param>
    /// <param name="childPath">要访问子对象名称</param>
    public static T SubComponentGet<T>(this Transform trans, string childPath) where T : UnityEngine.Component
    {
        T retComp = null;

        if (trans == null)
        {
            LuaInterface.Debugger.LogError("SubComponentGet is null");
            return retComp;
        }
        Transform childTrans = Child(trans, childPath);
        if (childTrans == null)
        {
            LuaInterface.Debugger.LogError("call AddClickCallback, childTrans is null!");
            return retComp;
        }
        return childTrans.gameObject.GetComponent<T>();
    }


    /// <summary>获取组件</summary>
    /// <param name="trans">父亲</param>
    public static T ComponentGet<T>(Transform trans) where T : UnityEngine.Component
    {
        T retComp = null;

        if (trans == null)
        {
            LuaInterface.Debugger.LogError("SubComponentGet is null");
            return retComp;
        }

        return trans.gameObject.GetComponent<T>();
    }

    /// <summary>添加子对象点击响应</summary>
    /// <param name="childPath">要访问子对象名称</param>
    /// <param name="callback">响应的委托</param>
    public static void AddClickCallback(Transform trans, string childPath, UIEventListener.VoidDelegate callback)
    {
        if (trans == null)
        {
            LuaInterface.Debugger.LogError("trans is null");
            return;
        }
        Transform childTrans = Child(trans, childPath);
        if (childTrans == null)
        {
            LuaInterface.Debugger.LogError("call AddClickCallback, childTrans is null!");
            return;
        }
        // Assigns rather than adds, so any onClick handler already on the child is replaced;
        // calling twice keeps only the last callback.
        UIEventListener.Get(childTrans.gameObject).onClick = callback;
    }

    /// <summary>添加ClickCallback到自身对象</summary>
    /// <param name="callback">响应的委托</param>
    public static void AddClickCallbackSelf(Transform trans, UIEventListener.VoidDelegate callback)
    {
        if (trans == null)
        {
            LuaInterface.Debugger.LogError("AddClickCallbackSelf, trans is null");
            return;
        }
        // Same replace-not-append behaviour as AddClickCallback, applied to trans itself.
        UIEventListener.Get(trans.gameObject).onClick = callback;
    }

    /// <summary>加载原始图片</summary>
    /// <param name="name">图片名</param>
    /// <param name="OnLoad">图片加载完毕回调函数</param>
    public static void LoadTexture(string name, System.Action<Texture> OnLoad)
    {
        // A null or empty name completes at once, synchronously, with a null texture, so every
        // OnLoad must accept null.
        if (string.IsNullOrEmpty(name))
        {
            OnLoad.Invoke(null);
            return;
        }

        Action<AssetFile> lfunc = (file) =>
        {
            // The file is opened by the full name, but the asset inside it is loaded by its last
            // path segment. For example, "ui/reward/gun01" loads "gun01"; a name without '/' is
            // used whole, since LastIndexOf returns -1.
            name = name.Substring(name.LastIndexOf('/') + 1);
            var txt = file.Load<Texture>(name);
            OnLoad.Invoke(txt);
        };
        // OnLoad runs from inside AssetFileMgr's callback, not directly from this method.
        AssetFileMgr.Instance.Open(name, lfunc);
    }

    /// <summary>加载图片</summary>
    /// <param name="retTeture">图片对象</param>
    /// <param name="txtName">图片名</param>
    public static void SetTexture(UITexture retTeture, string txtName, bool isPixel = false)
    {
        Action<Texture> lfunc = (txt) =>
        {
            retTeture.mainTexture = txt;
            // isPixel resizes the widget to the texture's own pixel size after the texture is
            // assigned.
            if (isPixel)
            {
                retTeture.MakePixelPerfect();
            }
        };
        LoadTexture(txtName, lfunc);
    }

    /// <summary>加载图片</summary>
    /// <param name="retTeture">图片对象</param>
    /// <param name="txtName">图片名</param>
    public static void SetTexture(UITexture retTeture, string txtName,int width,int height)
    {
        Action<Texture> lfunc = (txt) =>
        {
            retTeture.mainTexture = txt;
            // Forces the given size regardless of the texture's own dimensions.
            retTeture.SetDimensions(width, height);
        };
        LoadTexture(txtName, lfunc);
    }
    /// <summary>加载图片</summary>
    /// <param name="retTeture">图片对象</param>
    /// <param name="txtName">图片名</param>
    public static void SetTextureReward(UITexture retTeture, string txtName)
    {
        Action<Texture> lfunc = (txt) =>
        {
            retTeture.mainTexture = txt;
            // A failed load leaves the widget with no texture and its size unchanged.
            if (txt == null)
            {
                return;
            }
            // Width is clamped into 62..180 and height into 62..100. For example, a 256x40 texture
            // gives 180x62, while a 100x80 one keeps 100x80.
            var w = retTeture.mainTexture.width <= 180 ? retTeture.mainTexture.width : 180;
            var h = retTeture.mainTexture.height <= 100 ? retTeture.mainTexture.height : 100;
            w = w >= 62 ? w : 62;
            h = h >= 62 ? h : 62;
            retTeture.SetDimensions(w, h);
        };
        LoadTexture(txtName, lfunc);
    }

}
