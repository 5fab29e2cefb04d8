/*
 * Keeps tutorial progress and counters in a StorageGuideDataModel loaded from local storage, keyed
 * by small integers. Key 1 holds the saved step, and keys 2 to 8 are used by the named counter
 * methods. Each Add method reads the stored value, adds to it and writes the sum back with
 * AddLocalData, or stores the given amount when no entry exists yet. CheckParam and CheckCondition
 * turn a "Name_limit" string into a lookup by GuideRecordSaveTypes value, and GuideMgr uses the
 * result to skip steps.
 */
using System;

/// <summary>
/// 指引数据缓存管理类
/// </summary>
public class GuideRecordMgr
{
    /// <summary>
    /// Null until Init runs. The Instance getter calls Init, but an object made with the public
    /// constructor has no model until Init is called, and every other method dereferences it.
    /// </summary>
    private StorageGuideDataModel guideDataModel;

    private static GuideRecordMgr m_Instance;

    public GuideRecordMgr()
    {
    }


    public static GuideRecordMgr Instance {

        get {
            if (m_Instance == null)
            {
                m_Instance = new GuideRecordMgr();
                m_Instance.Init();
            }
            return m_Instance;
        }
    }
    /// <summary>
    /// 进行初始化
    /// </summary>
    public void Init()
    {
        this.guideDataModel = LocalStorageMgr.Instance.GetLocalData<StorageGuideDataModel>(GoodsFactory.Types.TFire_GuideData);
    }

    /// <summary>
    /// 设置指引步骤
    /// </summary>
    /// <param name="setp"></param>
    public void SetGuideStep(int setp)
    {
        //guideStep
        guideDataModel.AddLocalData(1,setp);
        
    }
    /// <summary>
    /// 添加指引的记录与缓存，这里全部当做int设置一个 和枚举类型匹配就可以了
    /// </summary>
    /// <param name="type"></param>
    /// <param name="times"></param>
    public void AddGuideRecordByType(GuideRecordSaveTypes type,int times)
    {
        // The enum's integer value serves as the key, in the same key space as the fixed numbers
        // used by the methods below.
        StorageGuideData data = guideDataModel.GetLocalData((int)type);
        if (data == null)
        {
            guideDataModel.AddLocalData((int)type, times);
        }else
        {
            // For example, a stored 2 plus times 3 writes 5.
            int count = (int)data.Value;
            count += times;
            guideDataModel.AddLocalData((int)type, count);
        }
        
    }
    /// <summary>
    /// 购买武器的次数
    /// </summary>
    /// <param name="times"></param>
    public void AddBuyGunTimes(int times)
    {
        // Uses the same read-add-write as AddGuideRecordByType with a fixed key: 2 here, and 5, 3,
        // 4, 6, 7 and 8 in the methods below. The first call stores times directly.
        StorageGuideData data = guideDataModel.GetLocalData(2);
        if (data == null)
        {
            guideDataModel.AddLocalData(2, times);
        }
        else
        {
            int count = (int)data.Value;
            count += times;
            guideDataModel.AddLocalData(2, count);
        }
    }
    /// <summary>
    /// 强化武器的次数
    /// </summary>
    /// <param name="times"></param>
    public void AddStrenghtTimes(int times)
    {
        StorageGuideData data = guideDataModel.GetLocalData(5);
        if (data == null)
        {
            guideDataModel.AddLocalData(5, times);
        }
        else
        {
            int count = (int)data.Value;
            count += times;
            guideDataModel.AddLocalData(5, count);
        }
    }
    /// <summary>
    /// 武器切换
    /// </summary>
    /// <param name="times"></param>
    public void AddChangeGunTimes(int times)
    {
        StorageGuideData data = guideDataModel.GetLocalData(3);
        if (data == null)
        {
            guideDataModel.AddLocalData(3, times);
        }
        else
        {
            int count = (int)data.Value;
            count += times;
            guideDataModel.AddLocalData(3, count);
        }
    }
    /// <summary>
    /// 武器升级次数
    /// </summary>
    /// <param name="times"></param>
    public void AddRisingGunTimes(int times)
    {
        StorageGuideData data = guideDataModel.GetLocalData(4);
        if (data == null)
        {
            guideDataModel.AddLocalData(4, times);
        }
        else
        {
            int count = (int)data.Value;
            count += times;
            guideDataModel.AddLocalData(4, count);
        }
    }

    /// <summary>
    /// 弹夹切换次数
    /// </summary>
    /// <param name="times"></param>
    public void AddChangeClicpTimes(int times)
    {
        StorageGuideData data = guideDataModel.GetLocalData(6);
        if (data == null)
        {
            guideDataModel.AddLocalData(6, times);
        }
        else
        {
            int count = (int)data.Value;
            count += times;
            guideDataModel.AddLocalData(6, count);
        }
    }
    /// <summary>
    /// 用户使用药包次数
    /// </summary>
    /// <param name="times"></param>
    public void AddUserMedicalKitTimes(int times)
    {
        // Key 7 is read back by getTrrigeMedicalKitTimes, which GuideMgr.HeroInjure checks before
        // it shows its row.
        StorageGuideData data = guideDataModel.GetLocalData(7);
        if (data == null)
        {
            guideDataModel.AddLocalData(7, times);
        }
        else
        {
            int count = (int)data.Value;
            count += times;
            guideDataModel.AddLocalData(7, count);
        }
    }
    /// <summary>
    /// 用户触发载具的次数
    /// </summary>
    /// <param name="times"></param>
    public void AddTriggerVehiclerTimes(int times)
    {
        // Key 8 is read back by getTriggerVehiclerTimes, which GuideMgr.TriggerVehicler checks
        // before it shows its row.
        StorageGuideData data = guideDataModel.GetLocalData(8);
        if (data == null)
        {
            guideDataModel.AddLocalData(8, times);
        }
        else
        {
            int count = (int)data.Value;
            count += times;
            guideDataModel.AddLocalData(8, count);
        }
    }

    /// <summary>
    /// 获取指引
    /// </summary>
    /// <returns></returns>
    public int getGuideStep()
    {
        // A missing entry reads as 0, which GuideMgr.start treats the same as a saved step of 1.
        StorageGuideData data = guideDataModel.GetLocalData(1);
        if (data != null)
        {
            return (int)data.Value;
        }
        return 0;
    }

    /// <summary>
    /// 触发载具
    /// </summary>
    /// <returns></returns>
    public int getTriggerVehiclerTimes( )
    {
        StorageGuideData data = guideDataModel.GetLocalData(8);
        if (data != null)
        {
            return (int)data.Value;
        }
        return 0;
    }

    public int getTrrigeMedicalKitTimes()
    {
        StorageGuideData data = guideDataModel.GetLocalData(7);
        if (data != null)
        {
            return (int)data.Value;
        }
        return 0;
    }
    /// <summary>
    /// 检查配置条件
    /// </summary>
    /// <param name="name"></param>
    /// <param name="min"></param>
    /// <returns></returns>
    public bool CheckCondition(string name, int min)
    {
        // Enum.Parse throws ArgumentException when name is not a member of GuideRecordSaveTypes;
        // the match is case-sensitive.
        GuideRecordSaveTypes temptypes = (GuideRecordSaveTypes)Enum.Parse(typeof(GuideRecordSaveTypes), name);
        //如果已经配置
        StorageGuideData data = guideDataModel.GetLocalData((int)temptypes);
        // Returns false only when a stored count exceeds min; no entry, or a count at or below
        // min, returns true. For example, with min 2 a count of 2 gives true and a count of 3
        // gives false.
        if (data != null)
        {
            int times = (int)data.Value;
            if (times > min)
            {
                return false;
            }
        }
        return true;
    }

    public bool CheckParam(string name)
    {
        //空字符串并且为null都是默认可以跳过
        if (name == null || name.Equals(string.Empty))
        {
            return true;
        }
        // Expects "Name_min", where the first part is the enum name and the second the limit.
        // Parts after a second underscore are ignored, and a string without an underscore throws
        // IndexOutOfRangeException.
        string[] stringSplits = name.Split('_');
        return CheckCondition(stringSplits[0], int.Parse(stringSplits[1]));
    }
}
