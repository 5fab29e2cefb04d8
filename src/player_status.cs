/*
 * Drives the player's HUD: name, health label and slider, a low-health warning with a heartbeat
 * sound at most once a second, and a directional hit indicator. It subscribes to damage, death and
 * battle-item messages in Awake and unsubscribes in OnDestroy. Each handler reloads health from
 * the agent's blackboard and refreshes the display.
 */
using UnityEngine;

public class player_status : MonoBehaviour
{
    Plane[] planes;

    UISlider sliderHP;

    UILabel labelHP;

    UILabel labelPlayerName;

    TweenAlpha tween;

    public GameObject hitEffect;

    /// <summary>
    /// 角色的最大生命值
    /// </summary>
    private float heroMaxHP;

    /// <summary>
    /// 角色的当前生命值
    /// </summary>
    private float heroCurHP;

    private string heroName;

    private GameObject objHPWarring;

    private object warningObj;

    private float warTime;

    private float warringRate = 0.2f;

    public void Show(bool bShow)
    {
        this.gameObject.SetActive(bShow);
    }

    void Awake()
    {
        sliderHP = this.transform.Find("slider_HP").GetComponent<UISlider>();
        labelHP = this.transform.Find("slider_HP/label_HP").GetComponent<UILabel>();
        labelPlayerName = this.transform.Find("label_playername").GetComponent<UILabel>();
        objHPWarring = UIHelper.Child(transform, "hpwarrning").gameObject;
        tween = hitEffect.GetComponent<TweenAlpha>();

        Messenger.AddListener<Agent, AgentActionInjury>("MSG_PLAYER_DAMAGE", onMSG_PLAYER_DAMAGE);
        Messenger.AddListener<Agent, AgentActionDeath>("MSG_PLAYER_DEATH", onMSG_PLAYER_DEATH);
        Messenger.AddListener<Agent>("MSG_BATTLEITEM_USE", OnBattleItemUse);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener<Agent, AgentActionInjury>("MSG_PLAYER_DAMAGE", onMSG_PLAYER_DAMAGE);
        Messenger.RemoveListener<Agent, AgentActionDeath>("MSG_PLAYER_DEATH", onMSG_PLAYER_DEATH);
        Messenger.RemoveListener<Agent>("MSG_BATTLEITEM_USE", OnBattleItemUse);
    }

    /// <summary>
    /// Max health arrives as an int but is stored as a float, so the ratios below use float
    /// division.
    /// </summary>
    public void Init(float curHp, int maxHp, string name)
    {
        heroCurHP = curHp;
        heroMaxHP = maxHp;
        heroName = name;
        RefreshUI();
    }

    public void RefreshUI()
    {
        labelPlayerName.text = heroName;
        labelHP.text = heroCurHP.ToString();
        sliderHP.value = heroCurHP / heroMaxHP;
        // The warning shows at 20% or below, so 20 of 100 gives 0.2 and turns it on. With a max
        // health of zero, the ratio is NaN or infinite, compares false, and leaves the warning
        // off.
        float rate = heroCurHP / heroMaxHP;
        if (rate <= warringRate)
        {
            if (!objHPWarring.activeSelf)
            {
                objHPWarring.SetActive(true);
            }
        }
        else
        {
            if (objHPWarring.activeSelf)
            {
                objHPWarring.SetActive(false);
            }
        }
    }

    private void OnBattleItemUse(Agent player)
    {
        // Health is truncated to a whole number, so 37.8 becomes 37.
        heroCurHP = (int)player.BlackBoard.Health;
        RefreshUI();
    }

    public void onMSG_PLAYER_DEATH(Agent player, AgentActionDeath info)
    {
        heroCurHP = 0;
        RefreshUI();
        // RefreshUI has just turned the warning on because health is zero, so it is switched off
        // afterwards.
        objHPWarring.SetActive(false);
    }

    public void onMSG_PLAYER_DAMAGE(Agent player, AgentActionInjury info)
    {
        heroCurHP = (int)player.BlackBoard.Health;
        RefreshUI();
        EffectShow(player, info);
    }

    public void EffectShow(Agent player, AgentActionInjury info)
    {
        if (player.IsAlive)
        {
            if (BattleMgr.Ins.uiBattle == null)
                return;
            Agent enemy = info.Attacker;
            //方位表明攻击者在玩家的哪个方位
            Vector3 direction = enemy.Position - player.Position;
            // The bearing to the attacker is flattened, so a height difference does not tilt the
            // indicator.
            direction.y = 0;
            Quaternion blood_quaternion = Quaternion.LookRotation(direction);
            hitEffect.SetActive(true);
            // The angle is player yaw minus attacker bearing, minus the indicator's current z. The
            // rotation therefore lands on an absolute angle instead of adding to the previous
            // hit's angle.
            hitEffect.transform.RotateAround(BattleMgr.Ins.uiBattle.Sight.transform.localPosition, BattleMgr.Ins.uiBattle.Sight.transform.forward,
                                             player.Transform.rotation.eulerAngles.y - blood_quaternion.eulerAngles.y - hitEffect.transform.rotation.eulerAngles.z);
            tween.ResetToBeginning();
            tween.PlayForward();
        }
    }

    public bool IsVisibleFrom(Bounds bounds, Camera camera)
    {
        // Frustum planes are recomputed on every call and kept in the field.
        planes = GeometryUtility.CalculateFrustumPlanes(camera);
        return GeometryUtility.TestPlanesAABB(planes, bounds);
    }

    void Update()
    {
        // warTime starts at zero, so the heartbeat plays as soon as the warning appears and then
        // at most once a second.
        if (objHPWarring != null
            && objHPWarring.activeSelf && warTime <= Time.time)
        {
            warTime = Time.time + 1.0f;
            SoundMgr.Instance.PlayClip("fight_heart");
        }
    }

}
