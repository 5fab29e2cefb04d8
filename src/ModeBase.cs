/*
 * Holds an ordered list of mode components and drives their lifecycle. Initialize runs the
 * RegisterComponents hook, where subclasses call AddComponent, and UnInitialize tears every
 * component down. UpdateComponents forwards the per-frame update to each component in the order it
 * was added, and lookups by ModeComponentType return the first match or null.
 */
using UnityEngine;
using System.Collections.Generic;

public class ModeBase
{
    private List<ModeCompBase> m_components = new List<ModeCompBase>();

    public ModeBase()
    {

    }

    public virtual void Initialize()
    {
        RegisterComponents();
    }

    public virtual void UnInitialize()
    {
        RemoveAllComponents();
    }

    public virtual void RegisterComponents() { }

    /// <summary>
    /// The component is already in the list before its Initialize runs, so it can be found by type
    /// from inside that call.
    /// </summary>
    public ModeCompBase AddComponent(ModeCompBase baseComp)
    {
        m_components.Add(baseComp);
        baseComp.Initialize();
        return baseComp;
    }

    public void RemoveComponent(ModeComponentType compType)
    {
        // Walks backwards so a removal doesn't skip the next entry. Every component of the given
        // type is removed, not only the first.
        for (int i = m_components.Count - 1; i >= 0; i--)
        {
            if (m_components[i].GetComponentType() == compType)
            {
                m_components[i].Uninitialize();
                m_components.Remove(m_components[i]);
            }
        }
    }

    public void UpdateComponents()
    {
        for (int i = 0; i < m_components.Count; i++)
        {
            m_components[i].Update();
        }
    }

    public ModeCompBase GetComponent(ModeComponentType compType)
    {
        ModeCompBase component = null;

        for (int i = 0; i < m_components.Count; i++)
        {
            if (compType == m_components[i].GetComponentType())
            {
                component = m_components[i];
                break;
            }
        }

        return component;
    }

    public T GetComponent<T>(ModeComponentType compType) where T : ModeCompBase
    {
        T component = null;

        for (int i = 0; i < m_components.Count; i++)
        {
            if (compType == m_components[i].GetComponentType())
            {
                // Returns null when the first component of that type is not a T, even if a later
                // one is.
                component = m_components[i] as T;
                break;
            }
        }

        return component;
    }

    public void RemoveAllComponents()
    {
        // Uninitializes components in reverse order of addition and skips null entries, then
        // empties the list.
        for (int i = m_components.Count - 1; i >= 0; i--)
        {
            if (m_components[i] != null)
            {
                m_components[i].Uninitialize();
            }
        }

        m_components.Clear();
    }
}
