/// <summary>
/// 关卡过场动画的播放记录：每关的 CutSceneState 存在本地，播过的过场不再播。
/// </summary>
public class CutSceneRecordMgr
{
    private static CutSceneRecordMgr m_Instance;

    private StorageCutSceneModel cutSceneModel;

    public static CutSceneRecordMgr Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new CutSceneRecordMgr();
                // The model is loaded once per instance. After Dispose, the next access loads it
                // again.
                m_Instance.cutSceneModel = LocalStorageMgr.Instance.GetLocalData<StorageCutSceneModel>(GoodsFactory.Types.TFire_CutScene);
            }
            return m_Instance;
        }
    }

    /// <summary>
    /// 没有记录的关卡为 NEEDPLAY
    /// </summary>
    public int GetLevelCutSceneState(int levelID)
    {
        StorageGuideData data = cutSceneModel.GetLocalData(levelID);
        // The stored value is returned as an int, so callers compare it with the CutSceneState
        // values cast to int.
        return data == null ? (int)CutSceneState.NEEDPLAY : (int)data.Value;
    }

    public void SetLevelCutSceneState(int levelID, int state)
    {
        cutSceneModel.AddLocalData(levelID, state);
    }

    public void Dispose()
    {
        // Only the instance is dropped. The stored records stay as they are.
        m_Instance = null;
    }
}
