/*
 * One row of a PvP kill feed. UpdateItem puts each name in the blue label when its flag is true
 * and in the yellow label otherwise. It then sizes the background and lays out the kill icon,
 * victim labels and combo badge from left to right using label widths. The other overload copies
 * only texts and combo visibility.
 */
using UnityEngine;
using ConstData;

public class UIPVPKillItem : MonoBehaviour {
	public UISprite sprBg;

	public UISprite sprKillIcon;
	
	public UILabel lblAttackBlue;
	public UILabel lblAttackYellow;

	public UILabel lblDeadBlue;
	public UILabel lblDeadYellow;

	public UISprite sprCombo;
	public UILabel lblCombo;
	
	public Transform caechTr;

	void Awake(){
		caechTr = this.transform;

		sprBg = caechTr.GetComponent<UISprite>();

		sprKillIcon = caechTr.Find("Sprite").GetComponent<UISprite>();

		lblAttackBlue = caechTr.Find("lblAttackBlue").GetComponent<UILabel>();
		lblAttackYellow = caechTr.Find("lblAttackYellow").GetComponent<UILabel>();

		lblDeadBlue = caechTr.Find("lblDeadBlue").GetComponent<UILabel>();
		lblDeadYellow = caechTr.Find("lblDeadYellow").GetComponent<UILabel>();

		sprCombo = caechTr.Find("sprCombo").GetComponent<UISprite>();
		lblCombo = caechTr.Find("sprCombo/lblCombo").GetComponent<UILabel>();
	}

	public void UpdateItem(string atkName, bool atkIsPolice, string deadName, bool deadIsPolice, int combo){
		// Each pair gets text in one label and an empty string in the other, and layout below adds
		// both widths of the pair.
		lblAttackBlue.text = atkIsPolice ? atkName : string.Empty;
		lblAttackYellow.text = atkIsPolice ? string.Empty : atkName;

		lblDeadBlue.text = deadIsPolice ? deadName : string.Empty;
		lblDeadYellow.text = deadIsPolice ? string.Empty : deadName;

		// The combo badge appears only for a combo of 2 or more; lower values hide it and blank
		// its label.
		sprCombo.enabled = combo > 1;
		lblCombo.text = combo <= 1?  string.Empty : ConstStringTable.GetNumIntern(combo);

		// The width is the sum of the four name labels plus 36, and another 36 with a combo. For
		// example, names 80 and 60 wide give 176, or 212 with a combo.
		int distance = lblAttackBlue.width + lblAttackYellow.width + lblDeadBlue.width + lblDeadYellow.width + 36;

		//combo
		distance = combo <= 1 ? distance : distance + 36;
		
		sprBg.SetDimensions(distance, sprBg.height);

		int killX = lblAttackBlue.width + lblAttackYellow.width;

		// The kill icon starts right after the attacker name, the victim labels follow the icon,
		// and the combo badge follows the victim name.
		sprKillIcon.transform.localPosition = new Vector2(killX, 0);
		lblDeadBlue.transform.localPosition = new Vector2(killX + sprKillIcon.width, 0);
		lblDeadYellow.transform.localPosition = new Vector2(killX + sprKillIcon.width, 0);

		if(combo > 1){
			int comboX = killX + sprKillIcon.width + lblDeadBlue.width + lblDeadYellow.width;
			sprCombo.transform.localPosition = new Vector2(comboX, 0);
		}
	}

	/// <summary>
	/// Positions and background size are not recomputed here, so they stay as this row last laid
	/// them out.
	/// </summary>
	public void UpdateItem(UIPVPKillItem item){
		lblAttackBlue.text = item.lblAttackBlue.text;
		lblAttackYellow.text = item.lblAttackYellow.text;
		
		lblDeadBlue.text = item.lblDeadBlue.text;
		lblDeadYellow.text = item.lblDeadYellow.text;
		
		sprCombo.enabled = item.sprCombo.enabled;
		lblCombo.text = item.lblCombo.text;
		
	}
}
