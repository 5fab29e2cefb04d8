/*
 * Reward row that, for a list holding no gun, clones one gold-or-diamond entry per reward into the
 * grid and then hides the gun texture and the template.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIRewardItem : MonoBehaviour {

    public GameObject rewardPrefab;

    public UITexture txtGun;
    public UIGrid grid;

    void Awake()
    {
        rewardPrefab = transform.Find("Grid/Reward").gameObject;

        txtGun = transform.Find("txtGun").GetComponent<UITexture>();
        grid = transform.Find("Grid").GetComponent<UIGrid>();
        // Hidden children, including the template once it is deactivated, are skipped by
        // Reposition.
        grid.hideInactive = true;
    }
    public void UpdateReward(List<GoodsFactory.GoodsStandard> rewards)
    {
        int count = rewards.Count;
        for (int i = 0; i < count; i++)
        {
            // If any reward is a gun, the method returns before changing anything, leaving the
            // layout as Awake set it up.
            if (rewards[i].GoodsType == GoodsFactory.Types.TFire_Gun)
            {
                return;
            }
        }

        for (int i = 0; i < count; i++)
        {
            UINoGunItem reward = NGUITools.AddChild(grid.gameObject, rewardPrefab).GetComponent<UINoGunItem>();
            reward.gameObject.SetActive(true);
            reward.UpdateItem(rewards[i]);
        }
        txtGun.gameObject.SetActive(false);
        rewardPrefab.SetActive(false);
        grid.Reposition();
    }
}
