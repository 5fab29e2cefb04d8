/*
 * Shows boss models in the UI, spawning each from the PreLoad pool once per config ID and caching
 * it under the key Boss_ plus the ID. ChangeModel deactivates the previous model and activates the
 * chosen one. It also strips gameplay components from newly spawned instances so they only
 * display. UnInitialize returns every cached model to the pool and empties the cache, and
 * PlayAnimation acts on the current model.
 */
using UnityEngine;
using System.Collections.Generic;
using SkillSystem;
using PathologicalGames;

public class UIBoss 
{
    Dictionary<string, GameObject> bossModels = null;
    SpawnPool PreLoadPool = null;
    GameObject curBossModel = null;
    Animation curBossAnim;

	public UIBoss()
	{
        bossModels = new Dictionary<string, GameObject>();
        PreLoadPool = PoolManager.Pools["PreLoad"];
	}
	public void Initialize(int configID, Transform trParent, int size)
	{
        ChangeModel(configID, trParent, size);
	}
    public void UnInitialize()
    {
        foreach (var model in bossModels)
        {
            PreLoadPool.Despawn(model.Value.transform, PreLoadPool.transform);
            model.Value.transform.localPosition = Vector3.zero;
            model.Value.SetActive(false);
        }
        // The cache is cleared so the next ChangeModel for any ID spawns a new instance.
        bossModels.Clear();
        curBossModel = null;
    }
	public void ChangeModel(int configID, Transform trParent, int size)
	{
        GameObject bossModel = null;
        if (!bossModels.TryGetValue(string.Concat("Boss_", configID), out bossModel))
        {
            ModelRes modelInfo = DataCenter.Instance.ModelResDB[configID];
            // The pool name is the last path segment of resPath; for example, Models/Boss/Golem
            // gives Golem.
            string bossName = modelInfo.resPath.Substring(modelInfo.resPath.LastIndexOf("/") + 1);
            bossModel = PreLoadPool.Spawn(bossName).gameObject;
            InitUIComponent(bossModel);
            bossModels.Add(string.Concat("Boss_", configID), bossModel);

            // Parent, pose and scale are set only on first spawn; later calls with another
            // trParent or size reuse the cached model as it was first placed.
            bossModel.transform.SetParent(trParent);
            bossModel.transform.localPosition = Vector3.zero;
            bossModel.transform.localEulerAngles = Vector3.zero;
            bossModel.transform.localScale = new Vector3(size, size, size);
        }

        // The layer is set on every call, including for cached models.
        UnGfx.SetLayerRecursively(bossModel.transform, LayerMask.NameToLayer("UI"));

        if (curBossModel != null)
        {
            curBossModel.SetActive(false);
        }

        curBossModel = bossModel;
        curBossModel.SetActive(true);

	}
    /// <summary>
    /// Destroys the sensor, enemy, skill launcher, navigation and body components when present,
    /// leaving other components such as Animation in place.
    /// </summary>
    private void InitUIComponent(GameObject go)
    {
        var sensors = go.GetComponent<ComponentSensors>();
        if (sensors != null)
        {
            GameObject.Destroy(sensors);
        }
        var en = go.GetComponent<ComponentEnemy>();
        if (en != null)
        {
            GameObject.Destroy(en);
        }
        var ski = go.GetComponent<SkillLauncher>();
        if (ski != null)
        {
            GameObject.Destroy(ski);
        }
        var nav = go.GetComponent<UnityEngine.NavMeshAgent>();
        if (nav != null)
        {
            GameObject.Destroy(nav);
        }
        var obs = go.GetComponent<UnityEngine.NavMeshObstacle>();
        if (obs != null)
        {
            GameObject.Destroy(obs);
        }
        var body = go.GetComponent<ComponentBody>();
        if (body != null)
        {
            GameObject.Destroy(body);
        }
    }

    public void PlayAnimation(string name)
    {
        // Requires ChangeModel to have set curBossModel; a clip name missing from the Animation
        // leaves playback unchanged.
        curBossAnim = curBossModel.GetComponent<Animation>();
        if (curBossAnim[name] != null)
        {
            curBossAnim[name].wrapMode = WrapMode.Loop;
            curBossAnim.Play(name);
        }
    }
}
