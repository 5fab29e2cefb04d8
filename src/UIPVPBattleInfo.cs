/*
 * Drives the in-match PVP overlay: team and total kill labels, a row of kill icons for the owner,
 * a feed of recent kill messages and a timed combo banner. ShowDeathInfo takes feed rows from a
 * pool and records an expiry time for each. LateUpdate returns at most one expired row per frame
 * and hides the combo banner once its timer lapses. PlayKill redraws the icon row from the owner's
 * kill list and then calls ComboShow, which bumps the combo count and restarts the five-second
 * banner. Awake must run first because it resolves every child reference and creates the pool
 * lists.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPVPBattleInfo : UIBase
{
    UILabel lblTotalKill;
    UILabel lblPoliceKill;
    UILabel lblBanditKill;
    UILabel lblMatchTime;

    public GameObject sprMissionSuccess;
    public GameObject srpMissionDefeat;
    public GameObject sprBgPVP;
    public GameObject sprBgMelee;
    public GameObject Grid;

    /// <summary>
    /// Sprites under KillInfo/Grid in hierarchy order; PlayKill fills them from index 0, and Awake
    /// starts them all hidden.
    /// </summary>
    UISprite[] KillIcons;
    UISprite[] ComboLines;
    UISprite ComboTitle;
    GameObject ComboGo;
    Animation comboAnimation;

    /// <summary>
    /// Consecutive kills counted by ComboShow; LateUpdate resets it to 0 when the banner times out.
    /// </summary>
    int ComboNumber;
    float comboDisplayTime;

    UIPVPKillItem killItemPrefab;
    UIGrid grid;
    /// <summary>
    /// Hidden feed rows waiting for reuse; GetKillItem takes from the front and ReturnKillItemPool
    /// appends to the back.
    /// </summary>
    List<UIPVPKillItem> killItemPool;
    /// <summary>
    /// Rows currently shown, oldest first; index i pairs with txtDisplayList[i], the Time.time at
    /// which that row expires. Every expiry is the current time plus the same txtDisplayTime, so
    /// the list stays in ascending order and only its front needs checking.
    /// </summary>
    List<UIPVPKillItem> useItemList;
    List<float> txtDisplayList = new List<float>();

    int poolCount = 4;
    float txtDisplayTime = 3f;

    /// <summary>
    /// Most feed rows visible at once; adding a fourth drops the oldest immediately.
    /// </summary>
    int txtShowLimit = 3;

    void Awake()
    {
        base.Awake();
        lblTotalKill = transform.Find("MatchInfo/lblTotalKill").GetComponent<UILabel>();
        lblPoliceKill = transform.Find("MatchInfo/lblPoliceKill").GetComponent<UILabel>();
        lblBanditKill = transform.Find("MatchInfo/lblBanditKill").GetComponent<UILabel>();
        lblMatchTime = transform.Find("MatchInfo/lblMatchTime").GetComponent<UILabel>();
        KillIcons = transform.Find("KillInfo/Grid").GetComponentsInChildren<UISprite>();
        ComboLines = transform.Find("Combo/Line").GetComponentsInChildren<UISprite>();

        killItemPrefab = transform.Find("ActorDeath/Grid/KillItem").GetComponent<UIPVPKillItem>();
        grid = transform.Find("ActorDeath/Grid").GetComponent<UIGrid>();
        ComboTitle = transform.Find("Combo/Title/Sprite").GetComponent<UISprite>();
        ComboGo = transform.Find("Combo").gameObject;
        comboAnimation = ComboGo.GetComponent<Animation>();
        Grid = transform.Find("KillInfo/Grid").gameObject;
        for (int i = 0; i < KillIcons.Length; i++)
        {
            KillIcons[i].enabled = false;
        }
        ComboGo.SetActive(false);
        killItemPool = new List<UIPVPKillItem>(poolCount);
        useItemList = new List<UIPVPKillItem>();

    }

    /// <summary>
    /// Reuses the oldest pooled row, or, when the pool is empty, instantiates a copy of the
    /// template row as a new child of the grid; the caller activates the row and places it.
    /// </summary>
    UIPVPKillItem GetKillItem()
    {
        UIPVPKillItem item = null;
        if (killItemPool.Count <= 0)
        {
            GameObject go = NGUITools.AddChild(grid.gameObject, killItemPrefab.gameObject);
            item = go.GetComponent<UIPVPKillItem>();
        }
        else
        {
            item = killItemPool[0];
            killItemPool.RemoveAt(0);
        }
        return item;
    }

    void ReturnKillItemPool(UIPVPKillItem item)
    {
        item.gameObject.SetActive(false);
        // Moving the row out of the grid keeps the UIGrid from laying it out on the next
        // reposition.
        item.transform.parent = transform;

        killItemPool.Add(item);
    }

    void RemoveDeathTxt()
    {
        // Only the front row is checked, so at most one row is removed per frame; indexing
        // txtDisplayList[0] works because both lists grow and shrink together.
        if (useItemList.Count > 0 && Time.time > txtDisplayList[0])
        {
            ReturnKillItemPool(useItemList[0]);
            useItemList.RemoveAt(0);
            txtDisplayList.RemoveAt(0);
        }
    }

    void LateUpdate()
    {
        RemoveDeathTxt();
        if (ComboGo.activeSelf)
        {
            if (comboDisplayTime < Time.time)
            {
                ComboGo.SetActive(false);
                ComboNumber = 0;
            }
        }
    }


    public void ShowDeathInfo(string attackName, TeamType attackTeam, string deadName, TeamType deadTeram,int combo)
    {
        UIPVPKillItem item = GetKillItem();
        item.transform.parent = grid.transform;
        useItemList.Add(item);
        item.gameObject.SetActive(true);

        item.UpdateItem(attackName, attackTeam == TeamType.Good, deadName, deadTeram == TeamType.Good, combo);

        // Example: a kill at Time.time 10.0 gives an expiry of 13.0, after which RemoveDeathTxt
        // hands the row back to the pool.
        txtDisplayList.Add(Time.time + txtDisplayTime);

        // With the limit of 3, the fourth entry evicts the oldest row and its expiry together, so
        // the two lists stay aligned.
        if (txtDisplayList.Count > txtShowLimit)
        {
            txtDisplayList.RemoveAt(0);
            ReturnKillItemPool(useItemList[0]);
            useItemList.RemoveAt(0);
        }
        // Asks the UIGrid to re-lay out its children so the added and any removed row are
        // reflected.
        grid.repositionNow = true;
    }

    public void SetPoliceKill(int kill)
    {
        lblPoliceKill.text = ConstStringTable.GetNumIntern(kill);
    }
    public void SetBanditKill(int kill)
    {
        lblBanditKill.text = ConstStringTable.GetNumIntern(kill);
    }

    public void SetTotalKill(int targetKill)
    {
        lblTotalKill.text = targetKill.ToString();
    }

    /// <summary>
    /// Each ten kills become one "xiaomieshige" icon, each remaining five one "jishawuge" icon, and
    /// each leftover kill gets its own icon chosen by hit part. Example with 17 kills: 17/10 = 1,
    /// (17-10)/5 = 1, 17-10-5 = 2, so icon 0 is "xiaomieshige", icon 1 "jishawuge", and icons 2 and
    /// 3 reflect killList[15] and killList[16].
    /// </summary>
    public void PlayKill(PVPEntity ownerEntity)
    {
        //将所有的灰色方块清空  
        int i;
        for (i = 0; i < KillIcons.Length; i++)
        {
            KillIcons[i].enabled = false;
        }
        //根据当前的杀敌人数进行显示  
        int killcount = ownerEntity.killList.Count;
        int xiaomifengcount = killcount / 10;
        //显示击杀图片  
        int jishagecount = (killcount - xiaomifengcount * 10) / 5;

        int realkill = killcount - xiaomifengcount * 10 - jishagecount * 5;
        for (int j = 0; j < xiaomifengcount; j++)
        {
            KillIcons[j].spriteName = "xiaomieshige";
            KillIcons[j].enabled = true;

        }
        //显示击杀的个数  
        for (int j = 0; j < jishagecount; j++)
        {
            KillIcons[j + xiaomifengcount].spriteName = "jishawuge";
            KillIcons[j + xiaomifengcount].enabled = true;

        }

        for (int j = 0; j < realkill; j++)
        {
            // The leftover kills are the newest entries of killList, starting right after those
            // already folded into grouped icons.
            if (ownerEntity.killList[(xiaomifengcount * 10) + (jishagecount * 5) + j].killPart == BodyPart.Head)
            {
                KillIcons[j + xiaomifengcount + jishagecount].spriteName = "baotoujisha";
            }
            else
            {
                KillIcons[j + xiaomifengcount + jishagecount].spriteName = "xiaomie";
            }
            KillIcons[j + xiaomifengcount + jishagecount].enabled = true;
        }
        // The headshot sound depends only on the latest kill.
        if (ownerEntity.killList[killcount - 1].killPart == BodyPart.Head)
        {
            SoundMgr.Instance.PlayClip("fight_headshot");
        }

        ComboShow();

    }
    public UILabel GetMatchTimeLabel()
    {
        return lblMatchTime;
    }
    /// <summary>
    /// ComboNumber is incremented first, so it is always positive here; the banner is therefore
    /// always activated and its animation restarted from the beginning.
    /// </summary>
    public void ComboShow()
    {
        ComboNumber++;
        // Each new kill pushes the hide deadline five seconds past now; LateUpdate hides the
        // banner and zeroes the count once Time.time passes it.
        comboDisplayTime = Time.time + 5f;

        ComboGo.SetActive(ComboNumber > 0);
        comboAnimation.Stop();
        comboAnimation.Play("PVP_baotou");
        if (ComboGo.activeSelf)
        {
            for (int i = 0; i < ComboLines.Length; i++)
            {
                ComboLines[i].gameObject.SetActive(false);
            }
            // Lines light only while ComboNumber is below the number of lines; at or above that
            // count every line stays hidden after the reset loop above.
            for (int i = 0; i < ComboNumber; i++)
            {
                if (ComboNumber < ComboLines.Length)
                {
                    ComboLines[i].gameObject.SetActive(true);
                }
            }
            // Counts 1 to 6 pick a matching title sprite; 7 and above all share "A_7kill".
            if (ComboNumber < 7)
            {
                ComboTitle.spriteName = "A_" + ComboNumber + "kill";
            }
            else
            {
                ComboTitle.spriteName = "A_7kill";
            }

            // Only combos 2 to 5 play a sound, keyed by the count minus one, so a combo of 3
            // requests the clip built from GetNumIntern(2).
            if (ComboNumber >= 2 && ComboNumber <= 5)
            {
                SoundMgr.Instance.PlayClip("combo_" + ConstStringTable.GetNumIntern(ComboNumber - 1));
            }
        }
    }



}
