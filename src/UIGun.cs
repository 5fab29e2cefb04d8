/*
 * Shows gun models under a fixed attach point, spawning each from the PreLoad pool once per model
 * name and caching it. ChangeGun deactivates and resets the previous gun before activating the
 * chosen one. UnInitialize returns all cached guns to the pool and resets their poses.
 */
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;

public class UIGun 
{
    Dictionary<string, GameObject> gunModels = null;
    Transform gunPoint = null;
    public GameObject CurGunModel = null;
    SpawnPool PreLoadPool = null;

    public UIGun(Transform tr)
    {
        gunModels = new Dictionary<string, GameObject>();
        gunPoint = tr;
        PreLoadPool = PoolManager.Pools["PreLoad"];
    }

    public void UnInitialize()
    {
        // The cache and CurGunModel are left as they are.
        foreach (var model in gunModels)
        {
            PreLoadPool.Despawn(model.Value.transform, PreLoadPool.transform);
            model.Value.GetComponentInChildren<MeshRenderer>(true).transform.localEulerAngles = new Vector3(0f, -90f, -90f);
            model.Value.transform.localPosition = Vector3.zero;
        }
    }

    public void ChangeGun(string modelName, float size)
    {
        GameObject gunModel = null;
        if (!gunModels.TryGetValue(modelName, out gunModel))
        {
            // The spawn name is the last path segment of modelName, while the cache key is the
            // full modelName.
            string bossName = modelName.Substring(modelName.LastIndexOf("/") + 1);
            gunModel = PreLoadPool.Spawn(bossName).gameObject;
            gunModel.transform.SetParent(gunPoint);
            gunModel.transform.localPosition = Vector3.zero;
            gunModel.transform.localEulerAngles = Vector3.zero;
            // Only the first active MeshRenderer found under the gun gets this rotation.
            gunModel.GetComponentInChildren<MeshRenderer>().transform.localEulerAngles = new Vector3(-90f, 0f, 0f);
            gunModel.transform.localScale = new Vector3(size, size, size);
            UnGfx.SetLayerRecursively(gunPoint.transform, gunPoint.gameObject.layer);
            gunModels.Add(modelName, gunModel);
        }

        // Reselecting the current gun returns early so its pose is not reset.
        if (CurGunModel == gunModel)
        {
            return;
        }

        if (CurGunModel != null)
        {
            CurGunModel.SetActive(false);
            CurGunModel.transform.localPosition = Vector3.zero;
            CurGunModel.transform.localEulerAngles = Vector3.zero;
        }

        CurGunModel = gunModel;
        CurGunModel.SetActive(true);

    }
}
