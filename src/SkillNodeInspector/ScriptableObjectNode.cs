/*
 * Base asset for editor nodes, keeping a hidden window rectangle.
 */
using LuaInterface;
using UnityEngine;

namespace SkillNodeInspector
{
    public class ScriptableObjectNode : ScriptableObject
    {
        [HideInInspector]
        public Rect EditorWindowRect;
    }
}
