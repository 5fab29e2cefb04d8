/*
 * Singleton that shows the honor shop panel from a shop response and the player's data list. The
 * first LoadUI loads the prefab, and LoadHonorShop fills it; later calls reactivate and refill the
 * panel. When a panel is held, Close clears it and the instance, so the next access starts over.
 */
using UnityEngine;

public class HonorShopMgr
{
    static private HonorShopMgr instance;
    public static HonorShopMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new HonorShopMgr();
            }
            return instance;
        }
    }

    private UIHonorShop honor;
    private bool isExist;
    private rallario.CSQueryShopRes PVPShop;
    private rallario.CSGetPlayerDataRes honorData;

    public void LoadUI(rallario.CSQueryShopRes res, rallario.CSGetPlayerDataRes dataRes)
    {
        PVPShop = res;
        honorData = dataRes;
        if (isExist)
        {
            honor.gameObject.SetActive(true);
            honor.SetShopItem(PVPShop);
            // Scans every entry and writes the honor label for each one whose DataID is 8888; if
            // none matches, the label keeps its earlier text.
            for (int i = 0; i < honorData.data_list.Count; i++)
            {
                if (honorData.data_list[i].DataID == 8888)
                {
                    honor.myHonorNum.text = ConstStringTable.GetNumIntern(honorData.data_list[i].DataNum);
                }
            }
        }
        else
        {
            isExist = true;
            UIManager.Instance.LoadUI("UI/Prefab/HonorShop",LoadHonorShop);
        }
       
    }
    private void LoadHonorShop(UIBase obj)
    {
        honor = obj as UIHonorShop;
        honor.SetShopItem(PVPShop);
        for (int i = 0; i < honorData.data_list.Count; i++)
        {
            if (honorData.data_list[i].DataID == 8888)
            {
                honor.myHonorNum.text = ConstStringTable.GetNumIntern(honorData.data_list[i].DataNum);
            }
        }
    }


    public void Close()
    {
        if (honor != null)
        {
            honor.Close(20f);
            honor = null;
            // The instance and PVPShop are reset only when a panel exists, but isExist is cleared
            // either way.
            instance = null;
            PVPShop = null;
        }
        isExist = false;
    }
}
