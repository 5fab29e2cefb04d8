/*
 * Fills a skill panel's labels with the current, next and maximum effect of a talent and, when the
 * cost panel is shown, its upgrade costs. Awake must run first because it binds every label by
 * child path, and SetCurData then reads the talent's config rows for three levels and formats
 * them.
 */
using UnityEngine;

public class UIRoleSkillEffect : MonoBehaviour {

    public GameObject curSkillCost;

    private UILabel curSkillDes;

    private UILabel nextSkillDes;

    private UILabel maxSkillDes;

    private UILabel costSkillPoint;

    private UILabel costItemNum;

    public void Awake()
    {
        curSkillCost = transform.Find("lblCost/bg").gameObject;
        curSkillDes = transform.Find("lblCur/content").GetComponent<UILabel>();
        nextSkillDes = transform.Find("lblNext/content").GetComponent<UILabel>();
        maxSkillDes = transform.Find("lblMax/content").GetComponent<UILabel>();
        costSkillPoint = transform.Find("lblCost/bg/costPoint").GetComponent<UILabel>();
        costItemNum = transform.Find("lblCost/bg/costItem/num").GetComponent<UILabel>();
    }

    public void SetCurData(StorageTalentModelData data, string name)
    {
        // A stored level of 0 is shown as level 1.
        int level = 1;
        if(data.level != 0)
        {
            level = data.level;
        }
        TalentItem curVo = RoleTalentMgr.QueryEquipConfig(data.mid, level);
        TalentItem nextVo = null;
        TalentItem maxVo = null;

        // The name picks the level cap (skill1 20, skill2 10, skill3 5). For example, skill2 at
        // level 10 gives 11 > 10, so no next row is read and the fixed max-level text is shown.
        switch (name)
        {
            case "skill1":
                maxVo = RoleTalentMgr.QueryEquipConfig(data.mid, 20);
                if(level + 1 <= 20)
                {
                    nextVo = RoleTalentMgr.QueryEquipConfig(data.mid, level + 1);
                    nextSkillDes.text = nextVo.add + nextVo.impactValue;
                }
                else
                {
                    nextSkillDes.text = "已到满级";
                }

                break;
            case "skill2":
                maxVo = RoleTalentMgr.QueryEquipConfig(data.mid, 10);
                if (level + 1 <= 10)
                {
                    nextVo = RoleTalentMgr.QueryEquipConfig(data.mid, level + 1);
                    nextSkillDes.text = nextVo.add + nextVo.impactValue;
                }
                else
                {
                    nextSkillDes.text = "已到满级";
                }

                break;
            case "skill3":
                maxVo = RoleTalentMgr.QueryEquipConfig(data.mid, 5);
                if (level + 1 <= 5)
                {
                    nextVo = RoleTalentMgr.QueryEquipConfig(data.mid, level + 1);
                    nextSkillDes.text = nextVo.add + nextVo.impactValue;
                }
                else
                {
                    nextSkillDes.text = "已到满级";
                }
                break;
        }

        curSkillDes.text = curVo.attr + curVo.impactValue;
        maxSkillDes.text = maxVo.add + maxVo.impactValue;

        // For this effect type the values are shown as percentages, with the current value
        // negated. The next label is rewritten only when it doesn't hold the max-level text, since
        // only then was nextVo read.
        if(string.Equals("换弹时间", curVo.add))
        {
            curSkillDes.text = curVo.attr + GetPercentNum(-curVo.impactValue);
            maxSkillDes.text = maxVo.add + GetPercentNum(maxVo.impactValue);
            if (!string.Equals("已到满级", nextSkillDes.text))
            {
                nextSkillDes.text = nextVo.add + GetPercentNum(nextVo.impactValue);
            }
        }

        // Costs come from the current level's row and are skipped while the cost panel is hidden.
        if(curSkillCost.activeSelf == true)
        {
            costSkillPoint.text = curVo.spcost + "";
            costItemNum.text = curVo.upcost + "";
        }
    }

    public static string GetPercentNum(float num)
    {
        // The fraction is scaled to a percentage with two decimals, so 0.125 gives "12.50%".
        return (num*100).ToString("F2") + "%";
    }

}
