using System;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using UnityEngine;
using LuaInterface;

/// <summary>
/// Reads level design data. Load&lt;T&gt;(path) takes the text asset at Resources/&lt;path&gt; (the level
/// files are Resources/LocalConfig/SubLevelData/&lt;levelDataName&gt;.json) and reads it as JSON:
/// one object whose keys are the public field names of T (LevelDataInfo: SceneName, birth,
/// sparePoints, Flock, SceneEnemys, SceneBlocks, SceneSwitchs), nested the same way
/// (LevelFlock: Enemy, isShareWarn, Trigger ...); a Vector3 is {"x":0,"y":0,"z":0}; an enum is its
/// member name ("ENEMY_DIE_LEFT") or its number; a field left out keeps its default. Counts marked
/// [CacheSize(n)] are not written: Load sets each to the length of the [CacheArray(n)] array beside
/// it. A missing or unreadable file gives null.
/// </summary>
public class DataEdit
{
    private static readonly JsonSerializerOptions s_options = CreateOptions();

    private int m_nMode;

    public DataEdit(int mode = 0)
    {
        m_nMode = mode;
    }

    public T Load<T>(string path) where T : class
    {
        TextAsset text = Resources.Load(path, typeof(TextAsset)) as TextAsset;
        if (text == null)
        {
            Debugger.LogWarning("DataEdit: no data " + path);
            return null;
        }
        T data = null;
        try
        {
            data = JsonSerializer.Deserialize<T>(text.text, s_options);
        }
        catch (JsonException e)
        {
            Debugger.LogError("DataEdit: bad data " + path + " " + e.Message);
            return null;
        }
        FillCacheSize(data);
        return data;
    }

    private static JsonSerializerOptions CreateOptions()
    {
        JsonSerializerOptions options = new JsonSerializerOptions();
        options.IncludeFields = true;
        options.AllowTrailingCommas = true;
        options.ReadCommentHandling = JsonCommentHandling.Skip;
        options.Converters.Add(new JsonStringEnumConverter());
        return options;
    }

    /// <summary>
    /// Walks the loaded objects and sets every [CacheSize(n)] field to the length of the
    /// [CacheArray(n)] array of the same object.
    /// </summary>
    private static void FillCacheSize(object data)
    {
        if (data == null || data is string || data.GetType().IsValueType)
        {
            return;
        }
        Array array = data as Array;
        if (array != null)
        {
            foreach (object item in array)
            {
                FillCacheSize(item);
            }
            return;
        }
        FieldInfo[] fields = data.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public);
        foreach (FieldInfo field in fields)
        {
            object value = field.GetValue(data);
            CacheArray cacheArray = (CacheArray)Attribute.GetCustomAttribute(field, typeof(CacheArray));
            if (cacheArray != null)
            {
                foreach (FieldInfo size in fields)
                {
                    CacheSize cacheSize = (CacheSize)Attribute.GetCustomAttribute(size, typeof(CacheSize));
                    if (cacheSize != null && cacheSize.Value == cacheArray.Value)
                    {
                        size.SetValue(data, value == null ? 0 : ((Array)value).Length);
                    }
                }
            }
            FillCacheSize(value);
        }
    }
}
