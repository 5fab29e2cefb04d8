using UnityEngine;

/// <summary>
/// Level-up panel of the clearance screen: the hero's level, health and defence before and after
/// the run.
/// </summary>
public class UIUpgrade : MonoBehaviour
{
	public void Init(int preLevel, int level)
	{
		SetText("lblPreLevel", preLevel);
		SetText("lblLevel", level);
	}

	public void InitInfo(int preHp, int hp, int preDefense, int defense)
	{
		SetText("lblPreHp", preHp);
		SetText("lblHp", hp);
		SetText("lblPreDefense", preDefense);
		SetText("lblDefense", defense);
	}

	private void SetText(string path, int value)
	{
		transform.Find(path).GetComponent<UILabel>().text = value.ToString();
	}
}
