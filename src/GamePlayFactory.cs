/*
 * Maps each eLevelPlayMode value to a factory object that builds the matching ModeBase play mode.
 * The singleton Ins creates the table on first access and fills it through RegisterFactory.
 * Callers then only use CreatePlayMode, which looks up the mode's factory and returns a new mode
 * object. Each concrete factory below does nothing but construct one ModeBase subclass, so a
 * mode's behaviour comes from the components that subclass registers.
 */
using System.Collections.Generic;
using LuaInterface;

/// <summary>
/// 关卡玩法工厂类
/// </summary>
public class PlayModeFactory
{
	/// <summary>
	/// 工厂
	/// </summary>
	private Dictionary<eLevelPlayMode, PlayModeFactoryBase> ms_dictFactory = new Dictionary<eLevelPlayMode, PlayModeFactoryBase>();

	/// <summary>
	/// 单件
	/// </summary>
	private static PlayModeFactory m_Ins = null;
	/// <summary>
	/// The instance is created lazily on the first get, and every later get returns that same
	/// object.
	/// </summary>
	public static PlayModeFactory Ins
	{
		get
		{
			if (m_Ins == null)
			{
				m_Ins = new PlayModeFactory();
                // Registration runs right after construction, so the table is already filled when
                // the instance is first returned.
                m_Ins.RegisterFactory();
			}
			return m_Ins;
		}
	}

	/// <summary>
	/// 创建一个Component,创建后返回指向新创建对象的指针
	/// </summary>
	public ModeBase CreatePlayMode(eLevelPlayMode eType)
	{
		// Each call returns a fresh mode object from the registered factory; a type with no
		// registered factory yields null, so callers must check the result.
		if (ms_dictFactory.ContainsKey(eType))
			return ms_dictFactory[eType].CreatePlayMode();
		return null;
	}

    /// <summary>
    /// Adding a new play mode needs a PlayModeFactoryBase subclass plus one entry here; a mode left
    /// out makes CreatePlayMode return null for it.
    /// </summary>
    private void RegisterFactory()
    {
        AddFactory(eLevelPlayMode.pvp_mode, new PlayModePVPFactory());
        AddFactory(eLevelPlayMode.normal_mode, new PlayModeNormalFactory());
        AddFactory(eLevelPlayMode.endless_mode, new PlayModeEndlessFactory());
        AddFactory(eLevelPlayMode.convoy_mode, new PlayModeConvoyFactory());
        AddFactory(eLevelPlayMode.prologue_mode, new PlayModePrologueFactory());
        AddFactory(eLevelPlayMode.treasure_mode, new PlayModeTreasureFactory());
        AddFactory(eLevelPlayMode.melee_mode, new PlayModeMeleeFactory());
        AddFactory(eLevelPlayMode.boss_mode, new PlayModeBossFactory());
        AddFactory(eLevelPlayMode.gunking_mode, new PlayModeGunKingFactory());
        AddFactory(eLevelPlayMode.weaponMaster_mode, new PlayWeaponMasterFactory());
    }

	private void AddFactory(eLevelPlayMode eType, PlayModeFactoryBase pmfb)
	{
		// A duplicate key only logs an error, and the indexer assignment below still replaces the
		// earlier factory with the later one.
		if (ms_dictFactory.ContainsKey(eType))
			Debugger.LogError("eLevelPlayMode Repeat" + eType);
		ms_dictFactory[eType] = pmfb;
	}
}
//普通玩法，包含巢穴攻略
public class PlayModeNormalFactory : PlayModeFactoryBase
{
    public override ModeBase CreatePlayMode()
    {
        return new PlayModeNormal();
    }
}

//无尽玩法
public class PlayModeEndlessFactory : PlayModeFactoryBase
{
    public override ModeBase CreatePlayMode()
    {
        return new PlayModeEndless();
    }
}

//护送玩法
public class PlayModeConvoyFactory : PlayModeFactoryBase
{
    public override ModeBase CreatePlayMode()
    {
        return new PlayModeConvoy();
    }
}

//PVP玩法
public class PlayModePVPFactory : PlayModeFactoryBase
{

    public override ModeBase CreatePlayMode()
    {
        return new PlayModePVP();
    }
}

//新手指引
public class PlayModePrologueFactory : PlayModeFactoryBase
{

    public override ModeBase CreatePlayMode()
    {
        return new PlayModePrologue();
    }
}
//跑酷玩法
public class PlayModeTreasureFactory : PlayModeFactoryBase
{
    public override ModeBase CreatePlayMode()
    {
        return new PlayModeTreasure();
    }
}

//近战玩法
public class PlayModeMeleeFactory : PlayModeFactoryBase
{
    public override ModeBase CreatePlayMode()
    {
        return new PlayModeMelee();
    }
}

///Boss战
public class PlayModeBossFactory : PlayModeFactoryBase
{
    public override ModeBase CreatePlayMode()
    {
        return new PlayModeBoss();
    }
}

//枪王战
public class PlayModeGunKingFactory : PlayModeFactoryBase
{
    public override ModeBase CreatePlayMode()
    {
        return new PlayModeGunKing();
    }
}

//武器大师玩法
public class PlayWeaponMasterFactory : PlayModeFactoryBase
{
    public override ModeBase CreatePlayMode()
    {
        return new PlayWeaponMaster();
    }
}
