/*
 * Button view for one lottery cost. Init stores the cost id, count and goods id, then shows the
 * dot when GoodsFactory reports the cost affordable, and fills the label and icon from the first
 * entry of the cost goods list.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class GambleLottoBtn : MonoBehaviour 
{

    private Transform _transform;
    [HideInInspector]
    public UITexture m_icoI;
    [HideInInspector]
    public GameObject m_dotI;
    [HideInInspector]
    public UILabel m_numT;

    [HideInInspector]
    public ObscuredInt m_CostID;
    [HideInInspector]
    public ObscuredInt m_Num;
    [HideInInspector]
    public GameGoodsID m_BtyID;

    void Awake()
    {
        _transform = transform;
        m_icoI = _transform.Find("Ico").GetComponent<UITexture>();
        m_dotI = _transform.Find("Dot").gameObject;
        m_numT = _transform.Find("Num").GetComponent<UILabel>();
    }

    public void Init(ObscuredInt CostID, ObscuredInt num, GameGoodsID BtytypeID)                   
    {
        m_BtyID = BtytypeID;
        m_Num = num;
        m_CostID = CostID;
        // Init may run before Awake, so the child lookups are done on demand.
        if (_transform == null)
            Awake();
        m_dotI.SetActive(GoodsFactory.CanCostGoods(CostID));
        GoodsFactory.GoodsStandard[] costdata = GoodsFactory.GetCostGoods(CostID);
        m_numT.text = costdata[0].Number + GoodsFactory.GetGoodsName(costdata[0]);
        UIHelper.SetTexture(m_icoI, GoodsFactory.GetIconName(costdata[0]), 30, 30);
    }
}
