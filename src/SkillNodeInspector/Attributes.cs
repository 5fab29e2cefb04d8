/*
 * Declares marker attributes for the skill node editor. GraphAttribute, on fields or properties,
 * holds a start node name. NodeMenuItemAttribute, on classes, holds a menu path. JointAttribute
 * and OneWayAttribute carry no data and apply to classes or fields.
 */
using System;
using UnityEngine;

namespace SkillNodeInspector
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class GraphAttribute : Attribute
    {
        public string StartNode;
        
        public GraphAttribute() : this(string.Empty) { }

        public GraphAttribute(string StartNode)
        {
            this.StartNode = StartNode;
        }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Field)]
    public class JointAttribute : Attribute
    {
        public JointAttribute() { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class NodeMenuItemAttribute : Attribute
    {
        public string MenuPath;

        public NodeMenuItemAttribute(string menuPath)
        {
            this.MenuPath = menuPath;
        }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Field)]
    public class OneWayAttribute : Attribute
    {
        public OneWayAttribute() { }
    }
}
