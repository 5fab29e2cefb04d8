/*
 * Manages the hero and gun models shown in a UI preview. Both are spawned once from pools and
 * cached by key. ChangePlayer shows one hero and reparents every cached gun to that hero's hand_R
 * node. ChangeGun relies on that node, so ChangePlayer (or Initialize) must run first.
 * PlayUIAnimation plays a random menu clip, and UnInitialize despawns all cached models into the
 * PreLoad pool.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PathologicalGames;

public class UIPlayer
{

    private PlayerDataComp curPlayerData;
    private GameObject gunPoint;

    private GameObject curGunModel;
    private GameObject curPlayerModel;

    private AnimComponent curAnimComponent;

    /// <summary>
    /// Caches keyed by "Hero_" plus the config id for heroes and by model path for guns. Each key
    /// is spawned once and reused after that.
    /// </summary>
    private Dictionary<string, GameObject> gunModels;
    private Dictionary<string, GameObject> playerModels;

    private SpawnPool PreLoadPool;

    private MonoBehaviour curMB;

    public UIPlayer()
    {
        gunModels = new Dictionary<string, GameObject>();
        playerModels = new Dictionary<string, GameObject>();
        // Assumes a pool named PreLoad is already registered with PoolManager when this object is
        // constructed.
        PreLoadPool = PoolManager.Pools["PreLoad"];
    }
    public void Initialize(int configID, GameObject objParent, PlayerDataComp heroData, int size)
    {
        ChangePlayer(configID, objParent.transform, heroData, size);
    }

    /// <summary>
    /// 反初始化特效,回收特效实例,进入缓存
    /// </summary>
    public void UnInitialize()
    {
        // Despawns and hides every cached model, but leaves the dictionaries and the current-model
        // fields as they are.
        foreach (var item in playerModels) {

            PreLoadPool.Despawn(item.Value.transform, PreLoadPool.transform);
            item.Value.transform.localPosition = Vector3.zero;
            item.Value.SetActive(false);
        }

        foreach (var item in gunModels)
        {
            PreLoadPool.Despawn(item.Value.transform, PreLoadPool.transform);
            item.Value.transform.localPosition = Vector3.zero;
            item.Value.SetActive(false);
        }
    }

    public void ChangePlayer(int configID, Transform objParent, PlayerDataComp heroData, int size)
    {
        GameObject obj = null;
        if (!playerModels.TryGetValue("Hero_" + configID, out obj))
        {
            var attr = DataCenter.Instance.ModelResDB[configID];

            // Keeps only the text after the last "/". For example, "Models/Hero/hero01" becomes
            // "hero01". With no slash, LastIndexOf gives -1, so the whole string is kept.
            string ResPath = attr.resPath.Substring((attr.resPath.LastIndexOf("/")) + 1);

            obj = GbjPool.Instance.Spawn(ResPath).gameObject;

            ActorFactory.Instance.InitUIComponent(obj);
            playerModels.Add("Hero_" + configID, obj);
            obj.transform.SetParent(objParent);
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localEulerAngles = Vector3.zero;
            // The integer size scales the model uniformly on all three axes.
            obj.transform.localScale = new Vector3(size, size, size);

        }
        // Taken from the newly chosen hero every time, so guns always attach to the visible hero's
        // hand.
        gunPoint = obj.transform.FindNode("hand_R").gameObject;
       
        // Moves every cached gun, including hidden ones, under the new hand and resets its
        // position, rotation and scale.
        foreach (var gunobj in gunModels.Keys)
        {
            gunModels[gunobj].transform.SetParent(gunPoint.transform);
            gunModels[gunobj].transform.localPosition = Vector3.zero;
            gunModels[gunobj].transform.localEulerAngles = Vector3.zero;
            gunModels[gunobj].transform.localScale = Vector3.one;
            RecursiveSetLayerVal(gunPoint.transform, LayerMask.NameToLayer("UI"));
        }
        // RecursiveSetLayerVal changes children only, so the hero's root object keeps its own
        // layer.
        RecursiveSetLayerVal(obj.transform, LayerMask.NameToLayer("UI"));

        // Only one hero is active at a time. The previous one is hidden, not despawned.
        if (curPlayerModel != null)
        {
            curPlayerModel.SetActive(false);
        }
        curPlayerModel = obj;
        curAnimComponent = curPlayerModel.GetComponent<AnimComponent>();
        curPlayerModel.SetActive(true);
    }

    public void ChangeGun(string modelName)
    {
        GameObject obj = null;
        // New guns are parented to gunPoint, so a hero must already be shown. Cached guns are only
        // toggled.
        if (!gunModels.TryGetValue(modelName,out obj))
        {
            string ResPath = modelName.Substring((modelName.LastIndexOf("/")) + 1);

            obj = PreLoadPool.Spawn(ResPath).gameObject;
            obj.transform.SetParent(gunPoint.transform);
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localEulerAngles = Vector3.zero; 
            obj.GetComponentInChildren<MeshRenderer>().transform.localEulerAngles = new Vector3(0,0,0);

            obj.transform.localScale = Vector3.one;
            RecursiveSetLayerVal(gunPoint.transform, LayerMask.NameToLayer("UI"));

            gunModels.Add(modelName, obj);
        }
        // Choosing the gun already shown does nothing.
        if (curGunModel == obj)
        {
            return;
        }
        if (curGunModel != null)
        {
            curGunModel.SetActive(false);
        }
        curGunModel = obj;
        curGunModel.SetActive(true);



    }


    /// <summary>
    /// Walks the whole subtree below the node and sets the layer of every descendant, but not of
    /// the node itself.
    /// </summary>
    private void RecursiveSetLayerVal(Transform node, int layer)
    {
        if (node == null) return;
        for (int i = 0; i < node.childCount; i++)
        {
            Transform child = node.GetChild(i);
            if (child != null)
            {
                child.gameObject.layer = layer;
                RecursiveSetLayerVal(child, layer);
            }
        }
    }

    /// <summary>
    /// 播放自身的id动画
    /// </summary>
    public void PlayUIAnimation(MonoBehaviour mb)
    {
        curMB = mb;
        Play();
    }

    bool isPlay = false;

    private void Play()
    {
        if (curMB == null || curAnimComponent == null || isPlay)
            return;
        string clip = "MenuSalute";

        // Range(0, 10) returns 0 to 9. Values 3 to 9 choose MenuIdle01, so idle has a 7-in-10
        // chance and MenuSalute a 3-in-10 chance.
        if (UnityEngine.Random.Range(0, 10) > 2)
            clip = "MenuIdle01";

        // While isPlay is true, further Play calls are ignored. The timer callback clears it.
        isPlay = true;
        Timer.Instance.Add(curAnimComponent.PlayAnimation(clip), 1, () =>
        {
            isPlay = false;
        });
    }

}
