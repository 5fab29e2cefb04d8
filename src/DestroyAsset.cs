/*
 * Ties loaded AssetFile objects to a GameObject's lifetime. When the object is destroyed, the
 * single file and every added file are disposed, and the object is removed from SceneMgr's
 * auto-destruct tracking.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// cache、mode、audio销毁。
/// DestroyAsset用于拆分cache、mode、audio等资源绑定。子节点销毁时，绑定资源销毁。
/// </summary>
public class DestroyAsset : MonoBehaviour
{
    public AssetFile file;
    public List<AssetFile> list = new List<AssetFile>();

    void OnDestroy()
    {
        if(file != null)
        {
            file.Dispose();
            file = null;
        }

        for(int i = 0; i < list.Count; ++i)
        {
            list[i].Dispose();
        }
        list.Clear();
        if (SceneMgr.Instance != null)
        {
            SceneMgr.Instance.RemoveAutoDestruct(gameObject);
        }
    }

    public void Add(AssetFile af)
    {
        list.Add(af);
    }

    /// <summary>
    /// A time of zero destroys the object at once; any other value registers it for auto-destruct
    /// and destroys it after that many seconds, 20 by default.
    /// </summary>
    public void Destroy(float time = 20f)
    {
        if (time == 0)
        {
            GameObject.Destroy(gameObject);
        }
        else
        {
            SceneMgr.Instance.AddAutoDestruct(gameObject);
            GameObject.Destroy(gameObject, time);
        }
    }
}
