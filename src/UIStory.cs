/*
 * Story dialog that caches its icon and two labels under sprBg in Awake and fills them through
 * SetContent.
 */
using UnityEngine;

public class UIStory : UIBase {

    public GameObject btnClose;

    private UISprite sprIcon;
    private UILabel lblName;
    private UILabel lblContent;

    private Transform caechTr;

	/// <summary>
	/// new hides the base Awake, and base.Awake still runs first.
	/// </summary>
	private new void Awake() {
		base.Awake();
        caechTr = transform;
	
        sprIcon = caechTr.Find("sprBg/sprIcon").GetComponent<UISprite>();
        lblName = caechTr.Find("sprBg/lblName").GetComponent<UILabel>();
        lblContent = caechTr.Find("sprBg/lblContent").GetComponent<UILabel>();
        // btnClose is pointed at the sprBg object itself, replacing any value set in the
        // inspector.
        btnClose = caechTr.Find("sprBg").gameObject;  
	}
 
    public void SetContent(string iconName, string name, string content){
        sprIcon.spriteName = iconName;
        // Resizes the sprite to the new icon's own size.
        sprIcon.MakePixelPerfect();
        lblName.text = name;
        lblContent.text = content;
    }
}
