/*
 * Battle HUD that reacts to enemy death and damage messages. It shows pooled floating damage
 * numbers, counts kill combos with sound and a combo panel, plays headshot effects, flashes a red
 * rim on hit agents and drives a health bar for friendly tank agents. Awake builds the TextMesh
 * pools, Start fetches the combo and Boom objects from BattleMgr.Ins.uiBattle, and
 * OnEnable/OnDisable attach and detach the two Messenger listeners. The handlers and the Timer
 * callbacks they schedule share the combo count, pool cursors and flash flags. PlayScore shows
 * short-lived score text in front of the game camera.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIHUDRoot : MonoBehaviour
{
    public int ComboNum { get; set; }
    /// <summary>
    /// Size of both TextMesh pools; it is read only in Awake. PlayScore cycles through five slots,
    /// so this must stay at least 5.
    /// </summary>
    public int listSum = 5;
    List<TextMesh> numList;
    List<TextMesh> scoreList;
    /// <summary>
    /// Next slot in numList; it wraps to 0 before use once it reaches listSum, so the oldest number
    /// is reused.
    /// </summary>
    int index;
    /// <summary>
    /// Last used score slot, counting 1 to 5.
    /// </summary>
    int indexScore;
    /// <summary>
    /// Timer handle that hides the combo panel; it is created on the first counted kill and
    /// re-armed on later ones.
    /// </summary>
    System.Object showCombo;

    UIPanel combo;
    UILabel comboLabel;
    Animation comboAnim;
    ParticleSystem[] effect2;
    /// <summary>
    /// Flash guards: while one is true, further hits on the matching target skip the rim flash
    /// until its 0.5 s timer clears it.
    /// </summary>
    bool IsOn = false;
    bool BossOn = false;
    bool DoorOn = false;

    /// <summary>
    /// Timer handles that restore the rim colour, one per flash kind, created once and reset on
    /// later flashes.
    /// </summary>
    System.Object bossTakeDamage;
    System.Object doorTakeDamage;
    System.Object takeDamage;
    /// <summary>
    /// Character sizes for Normal damage text and for every other DamageType.
    /// </summary>
    float whiteSize = 0.35f;
    float redSize = 0.8f;
    /// <summary>
    /// One-shot flags for the tank damage effect stages; nothing in this class sets them back to
    /// true.
    /// </summary>
    bool first = true, second = true;

    void Awake()
    {

        // Pool objects are instantiated once, inactive, and reused by cursor instead of being
        // created per hit.
        numList = new List<TextMesh>(listSum);
        scoreList = new List<TextMesh>(listSum);
        GameObject objNUM = Resources.Load("Prefabs/HUD") as GameObject;
        GameObject objScore = Resources.Load("Prefabs/Score") as GameObject;
        for (int i = 0; i < listSum; i++)
        {

            GameObject obj = GameObject.Instantiate(objNUM) as GameObject;
            TextMesh num = obj.GetComponent<TextMesh>();
            num.fontSize = 100;
            num.gameObject.SetActive(false);
            numList.Add(num);

            GameObject obj1 = GameObject.Instantiate(objScore) as GameObject;
            TextMesh num1 = obj1.GetComponent<TextMesh>();
            num1.fontSize = 100;
            num1.gameObject.SetActive(false);
            scoreList.Add(num1);
        }


    }

    void Start()
    {


        combo = BattleMgr.Ins.uiBattle.Combo;
        comboLabel = UnGfx.GetComponentInChildren<UILabel>(combo.gameObject, "comboLabel");
        comboAnim = comboLabel.GetComponent<Animation>();


        // Cached so that each headshot can restart every particle system under Boom.
        effect2 = BattleMgr.Ins.uiBattle.Boom.GetComponentsInChildren<ParticleSystem>();

    }

    void OnEnable()
    {
        Messenger.AddListener<Agent, AgentActionDeath>("MSG_ENEMY_DEATH", OnEnemyDeath);
        Messenger.AddListener<Agent, AgentActionInjury>("MSG_ENEMY_DAMAGE", OnEnemyDamage);
    }

    void OnDisable()
    {
        // Pending timers are removed so their callbacks do not fire while the HUD is disabled; the
        // handle fields keep their values.
        if (showCombo != null && Timer.Instance != null)
        {
            Timer.Instance.Remove(showCombo);
        }
        if (bossTakeDamage != null && Timer.Instance != null)
        {
            Timer.Instance.Remove(bossTakeDamage);
        }
        if (doorTakeDamage != null && Timer.Instance != null)
        {
            Timer.Instance.Remove(doorTakeDamage);
        }
        if (takeDamage != null && Timer.Instance != null)
        {
            Timer.Instance.Remove(takeDamage);
        }
        Messenger.RemoveListener<Agent, AgentActionDeath>("MSG_ENEMY_DEATH", OnEnemyDeath);
        Messenger.RemoveListener<Agent, AgentActionInjury>("MSG_ENEMY_DAMAGE", OnEnemyDamage);
    }


    void OnEnemyDeath(Agent target, AgentActionDeath info)
    {
        // A friendly tank's death sets the health bar to 0 of its max hp.
        if (target.Team == TeamType.Good && target.AgentType == EAgentType.Tank)
        {
            var eData = target.BlackBoard.ModelData.EAttr;
            BattleMgr.Ins.uiBattle.bloodCar.Init(eData.name, 0, eData.hp);
        }

        // Only kills by the owner agent show a number and count toward the combo; any other kill
        // returns here.
        if (info.Attacker != null && info.Attacker.IsOwner)
        {
            //show
            if (index >= listSum)
            {
                index = 0;
            }
            // The slot is reset and restarted even if its previous number is still animating,
            // because the cursor simply reuses it.
            numList[index].GetComponent<DamageNum>().Reset();
            numList[index].text = info.Damage.ToString();
            // Any non-Normal damage type is drawn red, bold and at redSize; Normal damage is white
            // at whiteSize.
            if (info.DamageType != DamageType.Normal)
            {
                numList[index].color = Color.red;
                numList[index].fontStyle = FontStyle.Bold;
                numList[index].characterSize = redSize;
            }
            else
            {
                numList[index].color = Color.white;
                numList[index].fontStyle = FontStyle.Normal;
                numList[index].characterSize = whiteSize;
            }

            numList[index].transform.localScale = Vector3.one * 0.1f;
            numList[index].gameObject.SetActive(true);
            numList[index].GetComponent<DamageNum>().PlayDotween();
            index++;
        }
        else
        {
            return;
        }

        ComboNum = ComboNum + 1;

        // Kills 2 through 8 play clips combo_1 to combo_7; for example, the third kill plays
        // combo_2. Later kills play no combo clip.
        if (ComboNum >= 2 && ComboNum <= 8)
        {
            Client.StartMonoCoroutine(PlayComboClip("combo_" + (ComboNum - 1), 1));
        }

        if (combo != null)
        {
            combo.Show();
            comboLabel.text = ConstStringTable.GetNumIntern(ComboNum);
            comboAnim.Play();
        }

        // The first counted kill creates a 5 s timer and later kills reset it, so the panel hides
        // and the count returns to 0 five seconds after the last owner kill.
        if (showCombo == null)
        {
            showCombo = Timer.Instance.Add(5f, 1, () =>
            {
                if (combo != null)
                {
                    combo.Hide();
                    ComboNum = 0;
                }
            });
        }
        else
        {
            Timer.Instance.Reset(showCombo, 5f, 1);
        }
        // A headshot kill plays a sound and restarts the Boom animation, its alpha tween from the
        // beginning and each of its particle systems.
        if (info.BodyPart == BodyPart.Head)
        {
            SoundMgr.Instance.PlayClip("fight_headshot");
            BattleMgr.Ins.uiBattle.Boom.SetActive(true);
            BattleMgr.Ins.uiBattle.Boom.GetComponent<Animation>().Play();

            BattleMgr.Ins.uiBattle.Boom.GetComponent<TweenAlpha>().ResetToBeginning();
            BattleMgr.Ins.uiBattle.Boom.GetComponent<TweenAlpha>().PlayForward();


            // Stop before Play restarts systems that are still emitting from an earlier headshot.
            for (int i = 0; i < effect2.Length; i++)
            {
                effect2[i].Stop();
                effect2[i].Play();
            }
        }
    }

    /// <summary>
    /// True during a combo clip's 1 s window; combo clips requested during that window are dropped,
    /// not queued.
    /// </summary>
    bool isPlayCombo = false;
    IEnumerator PlayComboClip(string name, float delay)
    {
        if (!isPlayCombo)
        {
            isPlayCombo = true;
            SoundMgr.Instance.PlayClip(name);
            yield return new WaitForSeconds(delay);
            isPlayCombo = false;
            Client.StopMonoCoroutine(PlayComboClip(name, delay));
        }
    }

    void OnEnemyDamage(Agent target, AgentActionInjury info)
    {
        var eData = target.BlackBoard.ModelData.EAttr;

        // Enemies with id 200022 get a red rim on their AgentHuman renderer material. BossOn
        // blocks a new flash until the 0.5 s timer sets the rim back to black.
        if (eData.id == 200022)
        {
            if (!BossOn)
            {
                BossOn = true;
                AgentHuman boss = target as AgentHuman;
                boss.Renderer.material.SetColor("_RimColor", new Color32(255, 0, 0, 8));
                if (bossTakeDamage == null)
                {
                    bossTakeDamage = Timer.Instance.Add(0.5f, 1, () =>
                    {
                        BossOn = false;
                        boss.Renderer.material.SetColor("_RimColor", new Color32(0, 0, 0, 8));
                    });
                }
                else
                {
                    Timer.Instance.Reset(bossTakeDamage, 0.5f, 1);
                }
            }
        }
        else if (eData.id == 200031)
        {
            // For id 200031 the same flash uses the first Renderer in the target's children and is
            // guarded by DoorOn.
            if (!DoorOn)
            {
                DoorOn = true;
                target.gameObject.GetComponentInChildren<Renderer>().material.SetColor("_RimColor", new Color32(255, 0, 0, 8));
                if (doorTakeDamage == null)
                {
                    doorTakeDamage = Timer.Instance.Add(0.5f, 1, () =>
                    {
                        DoorOn = false;
                        target.gameObject.GetComponentInChildren<Renderer>().material.SetColor("_RimColor", new Color32(0, 0, 0, 8));
                    });
                }
                else
                {
                    Timer.Instance.Reset(doorTakeDamage, 0.5f, 1);
                }
            }
        }

        // A friendly tank updates the health bar with its current and max hp on every hit, and
        // because of the else below it never shows floating damage numbers.
        if (target.Team == TeamType.Good && target.AgentType == EAgentType.Tank)
        {
            BattleMgr.Ins.uiBattle.bloodCar.Init(eData.name, target.BlackBoard.Health, eData.hp);

            // Stage two runs once, when health falls to a third of max hp or less: it turns off
            // the poshun1 effect and starts poshun2.
            if (second && target.BlackBoard.Health / eData.hp <= 0.33f)
            {
                second = false;
                target.Transform.Find("Body_New/caikuangche/ef_caikuangche_poshun1").gameObject.SetActive(false);
                target.Transform.Find("Body_New/caikuangche/ef_caikuangche_poshun1").GetComponentInChildren<ParticleSystem>().Stop();
                target.Transform.Find("Body_New/caikuangche/ef_caikuangche_poshun2").gameObject.SetActive(true);
                target.Transform.Find("Body_New/caikuangche/ef_caikuangche_poshun2").GetComponentInChildren<ParticleSystem>().Stop();
                target.Transform.Find("Body_New/caikuangche/ef_caikuangche_poshun2").GetComponentInChildren<ParticleSystem>().Play();
            }

            // Stage one runs once, for a ratio in (0.33, 0.66] such as 0.5. A hit that moves the
            // ratio from above 0.66 straight to 0.2 runs only stage two.
            if (first && target.BlackBoard.Health / eData.hp <= 0.66f && target.BlackBoard.Health / eData.hp > 0.33f)
            {
                first = false;
                target.Transform.Find("Body_New/caikuangche/ef_caikuangche_poshun1").gameObject.SetActive(true);
                target.Transform.Find("Body_New/caikuangche/ef_caikuangche_poshun1").GetComponentInChildren<ParticleSystem>().Stop();
                target.Transform.Find("Body_New/caikuangche/ef_caikuangche_poshun1").GetComponentInChildren<ParticleSystem>().Play();
            }

            // The health bar is shown on the first hit to a friendly tank.
            if (!BattleMgr.Ins.uiBattle.bloodCar.gameObject.activeSelf)
            {
                BattleMgr.Ins.uiBattle.bloodCar.gameObject.SetActive(true);
            }
            // Same 0.5 s red rim flash as above; the callback checks target against null before
            // restoring the rim.
            if (!IsOn)
            {
                IsOn = true;
                target.gameObject.GetComponentInChildren<Renderer>().material.SetColor("_RimColor", new Color32(255, 0, 0, 8));
                if (takeDamage == null)
                {
                    takeDamage = Timer.Instance.Add(0.5f, 1, () =>
                    {
                        if (target != null)
                        {
                            IsOn = false;
                            target.gameObject.GetComponentInChildren<Renderer>().material.SetColor("_RimColor", new Color32(0, 0, 0, 8));
                        }
                    });
                }
                else
                {
                    Timer.Instance.Reset(takeDamage, 0.5f, 1);
                }
            }
        }

        else if (info.Attacker != null && info.Attacker.IsOwner)
        {
            //show
            if (index >= listSum)
            {
                index = 0;
            }
            // Same pooled number display as in OnEnemyDeath, used for hits by the owner on
            // anything other than a friendly tank.
            numList[index].GetComponent<DamageNum>().Reset();
            numList[index].text = info.Damage.ToString();
            if (info.DamageType != DamageType.Normal)
            {
                numList[index].color = Color.red;
                numList[index].fontStyle = FontStyle.Bold;
                numList[index].characterSize = redSize;
            }
            else
            {
                numList[index].color = Color.white;
                numList[index].fontStyle = FontStyle.Normal;
                numList[index].characterSize = whiteSize;
            }

            numList[index].transform.localScale = Vector3.one * 0.1f;
            numList[index].gameObject.SetActive(true);
            numList[index].GetComponent<DamageNum>().PlayDotween();
            index++;

        }
    }

    /// <summary>
    /// Animates a UILabel number above an enemy. It advances index, places the label at the enemy's
    /// screen position converted into this object's local space, pops it to 1.5x and back while it
    /// jumps by a random offset, then drifts it down and fades it out.
    /// </summary>
    void PlayNumAnim(Agent enemy, UILabel num)
    {

        index++;

        // A point two units above the enemy is projected to the screen, and z is cleared before
        // converting it back through the UI camera.
        var screenPos = Camera.main.WorldToScreenPoint(enemy.Transform.position + Vector3.up * 2);
        screenPos.z = 0;

        // 转化为UI对应的的本地坐标
        num.transform.localPosition = transform.InverseTransformPoint(UICamera.mainCamera.ScreenToWorldPoint(screenPos));
        // Random jump of up to 30 units sideways and 10 to 50 units up.
        float ranX = Random.Range(-30f, 30f);
        float ranY = Random.Range(10f, 50f);
        // 弹出
        TweenScale.Begin(num.gameObject, 0.25f, 1.5f * Vector3.one).AddOnFinished(
        () =>
        {
            // The finished callback is cleared first so that the new Begin on the same tween
            // component does not call it again.
            num.gameObject.GetComponent<TweenScale>().onFinished.Clear();
            TweenScale.Begin(num.gameObject, 0.25f, Vector3.one);

        });
        TweenPosition.Begin(num.gameObject, 0.25f, num.transform.localPosition + new Vector3(ranX, ranY, 0)).AddOnFinished(
        () =>
        {
            num.gameObject.GetComponent<TweenPosition>().onFinished.Clear();
            // Fall stage: t in [0.75, 1] gives k = t / 0.5 in [1.5, 2]. With t = 0.8 and ranY =
            // 30, k = 1.6, and the label moves 1.6 * ranX sideways and 78 units down over 0.8 s.
            float t = Random.Range(0.75f, 1.00f);
            float k = t / 0.5f;

            TweenPosition.Begin(num.gameObject, t, num.transform.localPosition + new Vector3(ranX * k, -ranY * (k + 1), 0));
            TweenAlpha.Begin(num.gameObject, t, 0).AddOnFinished(
            () =>
            {
                // At the end the label is hidden and its alpha and scale tweens are reset, with
                // alpha starting from 1 again, so the label can be animated again.
                num.gameObject.SetActive(false);
                num.gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
                num.gameObject.GetComponent<TweenAlpha>().from = 1;
                num.gameObject.GetComponent<TweenScale>().ResetToBeginning();
            });
        }
        );
    }
    /// <summary>
    /// Score slots cycle through scoreList[0] to scoreList[4]: indexScore runs 1 to 5 and wraps
    /// from 6 back to 1, so the sixth call reuses the first slot.
    /// </summary>
    public void PlayScore(float score, string type)
    {
        indexScore++;
        if (indexScore >= 6)
        {
            indexScore = 1;
        }
        var num = scoreList[indexScore - 1];
        ScoreAnimation(score, type, num);
    }

    void ScoreAnimation(float s, string t, TextMesh num)
    {
        // The text faces along the camera's forward direction and is placed 60 units ahead of the
        // camera, 10 up and 5 to the left, at 0.4 scale.
        var mainCam = GameCamera.Instance.MainCamera.transform;
        Vector3 f = mainCam.forward;
        num.transform.forward = f;
        num.transform.position = mainCam.position + num.transform.forward * 60 + num.transform.up * 10 + num.transform.right * -5;
        num.transform.localScale = Vector3.one * 0.4f;
        // The text reads type followed by score; only the type string compared below turns it red.
        num.text = t + s.ToString();
        if (t.CompareTo("爆头积分") == 0)
        {
            num.color = Color.red;
        }
        num.gameObject.SetActive(true);
        Client.StartMonoCoroutine(ShowTime(num));
    }

    /// <summary>
    /// After 0.5 s the text is hidden and its colour set back to white, which undoes any red score
    /// colour.
    /// </summary>
    IEnumerator ShowTime(TextMesh text)
    {
        yield return new WaitForSeconds(0.5f);
        text.color = Color.white;
        text.gameObject.SetActive(false);
        Client.StopMonoCoroutine(ShowTime(text));
    }
}
