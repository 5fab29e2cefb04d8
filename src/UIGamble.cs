/*
 * Caches references to the gamble screen's widgets when the object wakes. Awake runs the base
 * setup first, then looks up each child by a fixed hierarchy path and stores it in the public
 * fields. The "constant/ActiveOne", "ActiveTwo" and "ActiveThree" panels each supply their own
 * start buttons, and only ActiveOne supplies the key labels.
 */
using UnityEngine;
using rallario;
using DG.Tweening;
using SimpleSQL;

public class UIGamble : UIBase {
    public GameObject activeOne, activeTwo, activeThree;

    public UITop top;
    public UILabel keyNumber;

    public UIGambleItem[] items;

    public UILabel lblKeyCount;
    public UITexture bgTxt;

    public GameObject rightContent;
    public GameObject forbidClick;
    public GameObject gambleOne, gambleTwo, gambleThree;

    public GameObject btnStart, btnTurn;
    public GambleLottoBtn btnGambleTwoStart, btnGambleTwoStartFive;
    public GambleLottoBtn btnGambleThreeStart, btnGambleThreeStartFive;


    private void Awake() {
        base.Awake();

        // Transform.Find returns null for a missing path, so renaming any child listed here makes
        // the following .gameObject or GetComponent call throw.
        rightContent = transform.Find("rightContent").gameObject;
        // GetComponentsInChildren skips inactive children by default and returns cells in
        // hierarchy order, so the array's length and order follow the scene.
        items = transform.Find("rightContent/awardItems").GetComponentsInChildren<UIGambleItem>();

        activeOne = transform.Find("btnsLeft/Grid/active1").gameObject;
        activeTwo = transform.Find("btnsLeft/Grid/active2").gameObject;
        activeThree = transform.Find("btnsLeft/Grid/active3").gameObject;

        top = transform.Find("constant/Top").GetComponent<UITop>();
        bgTxt = transform.Find("constant/Texture").GetComponent<UITexture>();
        // The click-blocking object is taken from inside the Top bar, not from a separate overlay.
        forbidClick = transform.Find("constant/Top/Container").gameObject;
        gambleOne = transform.Find("constant/ActiveOne").gameObject;
        gambleTwo = transform.Find("constant/ActiveTwo").gameObject;
        gambleThree = transform.Find("constant/ActiveThree").gameObject;

        btnStart = transform.Find("constant/ActiveOne/btnStart").gameObject;
        btnTurn = transform.Find("constant/ActiveOne/btnGetMore").gameObject;
        keyNumber = transform.Find("constant/ActiveOne/downKeyLabel").GetComponent<UILabel>();
        lblKeyCount = transform.Find("constant/ActiveOne/keyNum").GetComponent<UILabel>();
        
		// GetComponent returns null rather than throwing if a button object lacks GambleLottoBtn.
		btnGambleTwoStart = transform.Find("constant/ActiveTwo/btnStart").GetComponent<GambleLottoBtn>();
		btnGambleTwoStartFive = transform.Find("constant/ActiveTwo/btnStartFive").GetComponent<GambleLottoBtn>();
		btnGambleThreeStart = transform.Find("constant/ActiveThree/btnStart").GetComponent<GambleLottoBtn>();
		btnGambleThreeStartFive = transform.Find("constant/ActiveThree/btnStartFive").GetComponent<GambleLottoBtn>();
    }
}
