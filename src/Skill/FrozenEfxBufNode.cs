/*
 * Shows a rim-light effect on the owner while a slow is active. Begin swaps every body skinned
 * mesh to Owner.SpecialMaterial with a blue rim. Each Update sets the rim width from the negated
 * BuffRunSpeedModifier times stdRimVal. The node ends after delayTime, or once the modifier is
 * near zero, and then restores the saved rim width, sets a red rim colour and puts back each
 * mesh's material from Owner.CurMaterials by index.
 */
using LuaInterface;
using SkillNodeInspector;
using UnityEngine;

namespace Skill
{
    public class FrozenEfxBufNode : SkillNode
    {
        public float delayTime;
        public float defaultRimVal;
        readonly Color32 bColor32 = new Color32(125, 204, 243, 7);
        readonly Color32 rColor32 = new Color32(255, 0, 0, 8);
        float originRimVal;
        float passTime;
        float stdRimVal;

        protected override void Begin()
        {
            base.Begin();
            passTime = 0;
            if (LevelSys.Instance.GetLevelType() == LevelType.Level_PVP_Type)
            {
                // PVP triples the rim scale; FrozenBuffNode writes only a third of its modifier in
                // PVP levels.
                stdRimVal = defaultRimVal * 3;
            }
            else
            {
                stdRimVal = defaultRimVal;
            }
            if (Owner.SpecialMaterial != null)
            {
                Owner.SpecialMaterial.SetColor("_RimColor", bColor32);
                // The original width is saved only when SpecialMaterial exists; otherwise End
                // restores a stale or zero value.
                originRimVal = Owner.SpecialMaterial.GetFloat("_RimWidth");
            }
            int i = 0;
            if (Owner.BodySkinnerMeshs != null)
            {
                for (i = 0; i < Owner.BodySkinnerMeshs.Length; i++)
                {
                    Owner.BodySkinnerMeshs[i].material = Owner.SpecialMaterial;
                }
            }

            // Only a negative modifier, meaning a slow, gives a positive width. For example, a
            // modifier of -0.2 with stdRimVal 5 gives a width of 1, while speed-ups leave the
            // width unchanged.
            float rw = -Owner.BuffRunSpeedModifier * stdRimVal;
            if (rw > 0 && Owner.SpecialMaterial != null)
                Owner.SpecialMaterial.SetFloat("_RimWidth", rw);

        }

        public override void Update()
        {
            passTime += Time.deltaTime;
            float rw = -Owner.BuffRunSpeedModifier * stdRimVal;
            if(rw > 0 && Owner.SpecialMaterial != null)
                Owner.SpecialMaterial.SetFloat("_RimWidth", rw);

            if (passTime > delayTime || Mathf.Abs(Owner.BuffRunSpeedModifier) <= 0.01f)
            {
                End();
            }
        }

        protected override void End()
        {
            base.End();
            if (Owner.SpecialMaterial != null)
            {
                Owner.SpecialMaterial.SetColor("_RimColor", rColor32);
                Owner.SpecialMaterial.SetFloat("_RimWidth", originRimVal);
            }
            if (Owner.BodySkinnerMeshs != null)
            {
                for (int i = 0; i < Owner.BodySkinnerMeshs.Length; i++)
                {
                    // CurMaterials must have at least as many entries as BodySkinnerMeshs, matched
                    // by index.
                    Owner.BodySkinnerMeshs[i].material = Owner.CurMaterials[i];
                }
            }
        }
    }
}
