/*
 * Holds references to the parts of one boss entry, found by fixed child paths in Awake; bossType
 * and config are never set in this class, so the code that fills an entry must assign them.
 */
using UnityEngine;

public class UIBossChallengeItem : MonoBehaviour
{
    public int bossType;
    public GameObject sprFrame;
    public UISprite sprIcon;
    public UILabel lblName;
    public UILabel lblDiff;
    public GameObject diffGo;

    public BossChallengeConfig config;

    public GameObject Lock;
    public UILabel lblLock;
    public GameObject effect;

    /// <summary>
    /// Paths are relative to the entry itself, so each clone of the panel template finds its own
    /// children.
    /// </summary>
    private void Awake()
    {
        sprFrame = transform.Find("sprFrame").gameObject;
        sprIcon = transform.Find("sprIcon").GetComponent<UISprite>();
        lblDiff = transform.Find("Difficulty/lblDiff").GetComponent<UILabel>();
        diffGo = transform.Find("Difficulty").gameObject;
        lblName = transform.Find("lblName").GetComponent<UILabel>();
        Lock = transform.Find("Lock").gameObject;
        lblLock = transform.Find("Lock/lblLock").GetComponent<UILabel>();
        effect = transform.Find("sprFrame/effect").gameObject;
    }
}
