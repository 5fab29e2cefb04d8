/*
 * Opens or closes a scene block in response to flock trigger messages; opening hides the object
 * and closing shows it.
 */
using UnityEngine;

public class LevelSceneBlockProcess : MonoBehaviour
{
    public LevelSceneBlockAttr m_blockAttr = null;

	// Use this for initialization
    void Awake()
    {
        // The subscriptions last from Awake until OnDestroy.
        Messenger.AddListener<int, int>("MSG_LEVEL_TRIGGER_READY", On_MSG_LEVEL_TRIGGER_READY);
        Messenger.AddListener<int, int, int>("MSG_LEVEL_TRIGGER_DONE", On_MSG_LEVEL_TRIGGER_DONE);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener<int, int>("MSG_LEVEL_TRIGGER_READY", On_MSG_LEVEL_TRIGGER_READY);
        Messenger.RemoveListener<int, int, int>("MSG_LEVEL_TRIGGER_DONE", On_MSG_LEVEL_TRIGGER_DONE);
    }

    void On_MSG_LEVEL_TRIGGER_READY(int nGroupID,int nFlockID)
    {
        // Blocks set to Enabled react when the matching trigger becomes ready. If both the open
        // and the close index match, only open runs.
        if (m_blockAttr.open == SceneBlockTrigger.Enabled &&
            m_blockAttr.openFlockIndex == CalcToIndex(nGroupID,nFlockID))
        {
            OpenDoor();
        }
        else if (m_blockAttr.close == SceneBlockTrigger.Enabled &&
            m_blockAttr.closeFlockIndex == CalcToIndex(nGroupID,nFlockID))
        {
            CloseDoor();
        }
    }

    void On_MSG_LEVEL_TRIGGER_DONE(int nGroupID,int nFlockID, int nTriggerIndex)
    {
        // Blocks set to Triggered react when the hero sets off the matching trigger.
        if (m_blockAttr.open == SceneBlockTrigger.Triggered &&
            m_blockAttr.openFlockIndex == CalcToIndex(nGroupID, nFlockID))
        {
            OpenDoor();
        }
        else if (m_blockAttr.close == SceneBlockTrigger.Triggered &&
            m_blockAttr.closeFlockIndex == CalcToIndex(nGroupID, nFlockID))
        {
            CloseDoor();
        }
    }

    #region privates

    private void OpenDoor()
    {
        gameObject.SetActive(false);
    }
    private void CloseDoor()
    {
        gameObject.SetActive(true);
    }
   private int CalcToIndex(int nGroupID, int nFlockID)
    {
        // Group 2 and flock 5 give index 205, the value compared with openFlockIndex and
        // closeFlockIndex.
        return 100 * nGroupID + nFlockID;
    }
    #endregion //privates

}
