/*
 * A string-keyed store of objects shared across a skill run. It is seeded from the parallel Keys
 * and Values lists of transforms that the inspector serializes, and later code can store any
 * object in it.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
/// <summary>
/// agent 和上级之间共用物体
/// </summary>
[Serializable]
public class SkillShareAttr
{
    private Dictionary<string, object> m_Attribute;

    [SerializeField]
    [HideInInspector]
    public List<string> Keys = new List<string>();

    [SerializeField]
    [HideInInspector]
    public List<Transform> Values = new List<Transform>();

    public static readonly string LeftHand = "LeftHand";
    public static readonly string RightHand = "RightHand";
    public static readonly string Head = "Head";
    public void InitDefault()
    {
        // InitDefault must run before the indexer or ContainsKey, since m_Attribute starts null.
        // It pairs Keys[i] with Values[i], so Values needs at least as many items as Keys. A
        // repeated key keeps its last value.
        m_Attribute = new Dictionary<string, object>();
        for (int i = 0; i < Keys.Count; i++)
        {
            m_Attribute[Keys[i]] = Values[i];
        }
    }

    public object this[string key]
    {
        get
        {
            // A missing key throws KeyNotFoundException.
            return m_Attribute[key];
        }
        set
        {
            m_Attribute[key] = value;
        }
    }

    public bool ContainsKey(string key)
    {
        return m_Attribute.ContainsKey(key);
    }
}
