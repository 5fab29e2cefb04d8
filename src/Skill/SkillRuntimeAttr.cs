/*
 * A string-keyed bag of per-run values that nodes pass along to their successors.
 */
using System.Collections.Generic;

namespace Skill
{
    public class SkillRuntimeAttr
    {
        public Dictionary<string, object> m_Attribute = new Dictionary<string, object>();

        public SkillRuntimeAttr()
        {
        }

        public object this[string key]
        {
            get
            {
                // A missing key throws KeyNotFoundException from the dictionary indexer.
                return this.m_Attribute[key];
            }
            set
            {
                this.m_Attribute[key] = value;
            }
        }

        /// <summary>
        /// Adds or overwrites each key in the target. Keys the target already has that are not here
        /// stay as they are.
        /// </summary>
        public void CopyTo(SkillRuntimeAttr _RuntimeAttr)
        {
            Dictionary<string, object>.Enumerator dictEnm = this.m_Attribute.GetEnumerator();
            while (dictEnm.MoveNext())
            {
                var item = dictEnm.Current;
                _RuntimeAttr.m_Attribute[item.Key] = item.Value;
            }
            dictEnm.Dispose();
        }

        public void Clear()
        {
            this.m_Attribute.Clear();
        }
    }
}
