/*
 * Extends a table skill item with a parsed trigger condition: Parse turns raiseCondition, a type
 * number and a comparison such as ">50", into RCond once and then marks the item as parsed.
 */
using System;

public class SkillData : SkillItem
{
    public new struct RaiseCondition
    {
        public ERaiseCondition eRType;
        public ECompareType eCType;
        public float value;
    };

    public bool isParse = false;
    public RaiseCondition RCond = new RaiseCondition();

    public SkillData()
    {

    }

    public void Parse()
    {
        if (isParse)
            return;


        string strRaContidion = raiseCondition;
        // Starting from NONE means that text which is not exactly two comma-separated parts leaves
        // no condition.
        RCond.eRType = ERaiseCondition.NONE;

        if(!string.IsNullOrEmpty(strRaContidion))
        {
            string[] strRConds = raiseCondition.Split(',');

            if (strRConds.Length == 2)
            {
                // 以逗号进行分割， parse 第一个int
                int temp1 = 0;
                int.TryParse(strRConds[0], out temp1);


                // 以逗号进行分割， 判断第二段里面比较符
                int temp2 = 0;
                // An unrecognised first character gives 0, the same code as '='; an empty second
                // part throws on [0].
                if (strRConds[1][0] == '>') { temp2 = 1; }        // 大于
                else if (strRConds[1][0] == '<') { temp2 = -1; }  // 小于
                else if (strRConds[1][0] == '=') { temp2 = 0; }   // 等于

                // 以逗号进行分割， 判断第二段里面的数值
                float temp3 = 0;
                // "3,<20" gives type 3, compare -1 and value 20; a failed number parse leaves 0.
                float.TryParse(strRConds[1].Substring(1), out temp3);


                RCond.eRType = (ERaiseCondition)(temp1);
                RCond.eCType = (ECompareType)(temp2);
                RCond.value = temp3;
            }
        }

        // Set even when no condition was found, so the text is never parsed again.
        isParse = true;
    }
}
