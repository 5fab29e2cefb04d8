/*
 * Caches the labels, buttons and icon of a ranked info panel in Awake and exposes setters that
 * write formatted numbers and strings into them. Awake must finish before any setter runs, because
 * the setters read the cached components.
 */
using UnityEngine;

public class UIECSInfo : UIBase
{
	private Transform cacheTr;

	public GameObject btnAward;

	public GameObject btnRank;

	public GameObject btnShop;

	private UILabel lblKill;

	private UILabel lblVictory;

	private UILabel lblPercent;

	private UILabel lblMVP;

	private UITexture txtScoreIcon;

	private UILabel lblScoreName;

	private UILabel lblScore;

	private UILabel lblRank;

	private UILabel lblTime;

	private UILabel lblTimeTitle;

	public GameObject particleEffect;

	public UIECSInfo()
	{
	}

	private void Awake()
	{
		base.Awake();
		// Finds the effect object under the award button.
		this.particleEffect = base.transform.Find("btnAward/sprCanGet").gameObject;
		this.cacheTr = base.transform;
		this.btnAward = this.cacheTr.Find("btnAward").gameObject;
		this.btnRank = this.cacheTr.Find("btnRank").gameObject;
		this.btnShop = this.cacheTr.Find("btnShop").gameObject;
		// Field names don't match node names: lblKill is the Achievement/lblRank label and
		// receives the rank argument, and lblVictory is lblBattleNum and receives battleNum.
		this.lblKill = this.cacheTr.Find("Achievement/lblRank").GetComponent<UILabel>();
		this.lblVictory = this.cacheTr.Find("Achievement/lblBattleNum").GetComponent<UILabel>();
		this.lblPercent = this.cacheTr.Find("Achievement/lblPercent").GetComponent<UILabel>();
		this.lblMVP = this.cacheTr.Find("Achievement/lblMVP").GetComponent<UILabel>();
		this.txtScoreIcon = this.cacheTr.Find("RightTop/txtScoreIcon").GetComponent<UITexture>();
		this.lblScoreName = this.cacheTr.Find("RightTop/lblScoreName").GetComponent<UILabel>();
		this.lblScore = this.cacheTr.Find("RightTop/Score/lblNum").GetComponent<UILabel>();
		this.lblRank = this.cacheTr.Find("RightTop/Rank/lblNum").GetComponent<UILabel>();
		this.lblTime = this.cacheTr.Find("Time/lblTime").GetComponent<UILabel>();
		this.lblTimeTitle = this.cacheTr.Find("Time/Label").GetComponent<UILabel>();
	}

	public void SetAchievement(int rank, int battleNum, int percent, int mvp)
	{
		// Numbers go through ConstStringTable.GetNumIntern, and the percent value gets a trailing
		// % sign.
		this.lblKill.text = ConstStringTable.GetNumIntern(rank);
		this.lblVictory.text = ConstStringTable.GetNumIntern(battleNum);
		this.lblPercent.text = ConstStringTable.GetNumIntern(percent) + "%";
		this.lblMVP.text = ConstStringTable.GetNumIntern(mvp);
	}

	public void SetRank(string icon, string name, int rank, int score)
	{
		UIHelper.SetTexture(this.txtScoreIcon, icon, false);
		this.lblScoreName.text = name;
		this.lblRank.text = ConstStringTable.GetNumIntern(rank);
		this.lblScore.text = ConstStringTable.GetNumIntern(score);
	}

	/// <summary>
	/// Time text and title are written as given, with no formatting.
	/// </summary>
	public void SetTime(string str)
	{
		this.lblTime.text = str;
	}

	public void SetTimeTitle(string str)
	{
		this.lblTimeTitle.text = str;
	}
}
