/*
 * Tracks the hero's experience and level, loading both from local storage when the singleton is
 * first created and saving each change. AddExp adds points and compares the total with the current
 * level's threshold from the experience table. When the threshold is reached, it subtracts the
 * threshold, raises the level through AddLevel and broadcasts the new level. heroPreLevel keeps
 * the level from before the latest AddExp.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;


	public class ExpLevelMgr
	{
	    private StorageModel LocalExpModel;
	    private StorageModel LocalLevelModel;
	    
	    public ObscuredInt Exp;
	    public ObscuredInt heroLevel;
	    public ObscuredInt heroPreLevel; //本次角色升级前的等级
	    public static readonly ObscuredInt MaxHeroLevel = 40;

	    static ExpLevelMgr m_Instance;
	    
	    public static ExpLevelMgr Instance
	    {
	        get
	        {
	            // Init runs once, right after construction, and reads storage, so LocalStorageMgr
	            // must be usable before the first Instance access.
	            if (m_Instance == null)
	            {
	                m_Instance = new ExpLevelMgr();
	                m_Instance.Init();
	            }
	            return m_Instance;
	        }
	    }
    
	    public void Init()
	    {
	        LocalExpModel = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_EXP);
	        LocalLevelModel = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_EXPLevel);
	        
	        // An empty stored value means a fresh save, so experience starts at 0 and level at 1;
	        // a non-numeric stored value makes int.Parse throw.
	        Exp = !string.IsNullOrEmpty(LocalExpModel.SaveValue) ? int.Parse(LocalExpModel.SaveValue) : 0;
	        heroLevel = !string.IsNullOrEmpty(LocalLevelModel.SaveValue) ? int.Parse(LocalLevelModel.SaveValue) : 1;  //角色初始等级1
	        
	        heroPreLevel = heroLevel;
	    }

	    //==经验
	    public int GetExp()
	    {
	        return Exp;
	    }
    
	    public int GetLevel()
	    {
	        return heroLevel;
	    }
    
	    public int GetNextExp()
	    {
	        // With no positive threshold for the level this returns int.MaxValue, so no experience
	        // total can reach it.
	        ExpConfig config = DataCenter.Instance.ExpConfigDB[heroLevel];
	        if (config != null && config.exp > 0)
	            return config.exp;
	        else
	            return int.MaxValue;
	    }
	    
	    public void SetExp(int exp)
	    {
	        Exp = (ObscuredInt)exp;
	        LocalExpModel.SaveValue = exp.ToString();
	        LocalExpModel.Save();
	    }
    
	    public void SetLevel(int level)
	    {
	        heroLevel = (ObscuredInt)level;
	        LocalLevelModel.SaveValue = level.ToString();
	        LocalLevelModel.Save();
	    }
    
	    //===游戏内
	    public void AddExp(int addExp)
	    {
	        // At or above the cap the level is clamped in memory and the points are dropped; the
	        // clamp is not saved.
	        if (heroLevel >= MaxHeroLevel)
	        {
	            heroLevel = MaxHeroLevel;
	            return;
	        }
	        ExpConfig config = DataCenter.Instance.ExpConfigDB[heroLevel];
	        if (config != null)
	        {
	            Exp = (ObscuredInt)Exp + addExp;
                
	            SetPreLevel(heroLevel);
	            // One level at most per call: with threshold 100, Exp 90 plus 250 is 340, which
	            // leaves 240 at the next level to be checked on a later call.
	            if (config != null && int.Parse(Exp.ToString()) >= config.exp)
	            {
	                Exp = (ObscuredInt)Exp - config.exp;
                    
	                AddLevel(1);
	                Messenger.Broadcast("MSG_UPDATA_LEVEL", GetLevel());
	            }
                
	            // Saved after a possible level-up, so storage holds the remainder.
	            LocalExpModel.SaveValue = Exp.ToString();
	            LocalExpModel.Save();
	        }
	    }
    
	    public void AddLevel(int addLevel)
	    {
			//每次升级
	        heroLevel = (ObscuredInt)heroLevel + addLevel;
	        LocalLevelModel.SaveValue = heroLevel.ToString();
	        LocalLevelModel.Save();
	    }
    
	    public void SetPreLevel(ObscuredInt level)
	    {
	        heroPreLevel = level;
	    }
    
	    public void ReachMaxLevel()
	    {
	        heroLevel = MaxHeroLevel;
	        LocalLevelModel.SaveValue = heroLevel.ToString();
	        LocalLevelModel.Save();
	    }
    
	    public bool IsMaxLevel()
	    {
	        // Only an exact match counts, so a level above the cap set through SetLevel reports
	        // false.
	        if (heroLevel != MaxHeroLevel)
	            return false;
	        
	        return true;
	    }
	    
	    public void GameInitHerpLevel()
	    {
	        Messenger.Broadcast("MSG_UPDATA_LEVEL", 1);
	    }
	}
