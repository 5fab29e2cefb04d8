/*
 * Registry of the current level's switches, keyed by id and reached through a static Instance.
 * Each new manager replaces Instance, and Dispose clears it. After switches are added with their
 * data set, SetNotifySwitch links each one to its notify target, and Initilize applies each
 * switch's active flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelSwitchMgr{

    public Dictionary<int, BaseSwitch> switchsDict;

    public static LevelSwitchMgr Instance { get; private set; }


    public LevelSwitchMgr()
    {
        Instance = this;
        switchsDict = new Dictionary<int, BaseSwitch>();
    }

    public void Dispose()
    {
        Instance = null;
        switchsDict.Clear();
    }

    public void AddLevelSwitch(int id,BaseSwitch bSwitch)
    {
        // Dictionary.Add throws on a duplicate id.
        switchsDict.Add(id, bSwitch);
    }

    public BaseSwitch GetLevelSwitchByID(int id)
    {
        BaseSwitch bSwitch = null;
        switchsDict.TryGetValue(id, out bSwitch);
        return bSwitch;
    }

    public void SetNotifySwitch()
    {
       foreach(var item in switchsDict)
       {
            if(item.Value.Attr.notifyId!=0)
            {
                // An unknown id leaves the switch unlinked.
                var notifySwitch = GetLevelSwitchByID(item.Value.Attr.notifyId);
                if (notifySwitch != null)
                {
                    item.Value.SetNotifySwitch(notifySwitch);
                }
            }
       }
    }

    public void Initilize()
    {
        foreach (var item in switchsDict)
        {
            item.Value.Initilize();
        }
    }

}
