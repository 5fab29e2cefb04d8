/*
 * Health bar entry: Init fills the slider to curHp / maxHp and sets the name label, and Hide and
 * Show toggle its panel.
 */
using UnityEngine;

public class UIBloodItem : MonoBehaviour
{
    public UISlider SprSlider;
    public UILabel LblName;
    public UIPanel panel;

    public void Init(string name, float curHp, float maxHp)
    {
        SprSlider.value = curHp / maxHp;
        LblName.text = name;
    }
    public void Hide(){
        panel.Hide();
    }
    public void Show(){
        panel.Show();
    }
}
