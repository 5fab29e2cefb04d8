/*
 * Drives a marquee highlight across the effects array from FixedUpdate. Setting the static isRun
 * starts it. It sweeps the whole array once per round for rounds rounds, then waits for stopIndex
 * and sweeps from the first effect up to that index. Only one effect is active at a time. When it
 * stops it clears isRun and stopIndex, stores the stopped effect in lastEffect and raises
 * MarqueePlayOver. The flags are static, so every instance shares them.
 */
using UnityEngine;

public class GambleEffect : MonoBehaviour {

    [System.NonSerialized]
    public static bool isRun = false;

    [System.NonSerialized]
    public static GameObject lastEffect;

    [System.NonSerialized]
    public static int stopIndex = -1;

    public static event EffectEvent MarqueePlayOver;
    public delegate void EffectEvent();

    [SerializeField]
    private GameObject[] effects;

    // 转动圈数
    [SerializeField]
    private int rounds = 3;
    /// <summary>
    /// Working copy of rounds. It counts down each time a round timer runs out and is restored when
    /// the marquee stops.
    /// </summary>
    private int roundsForFunc;

    // 转动总时间
    protected float everyRoundTime = 0.3f;
    protected float unknownFactor = 0.45f;

    private float timeForFunc;
    // 每一次转动时间
    private float timeForEveryOne;

    private bool runOnlyOnce;
    private int index;

    /// <summary>
    /// 初始化
    /// </summary>
    private void Awake()
    {
        roundsForFunc = rounds;
        timeForFunc = everyRoundTime;
        runOnlyOnce = true;
        index = 0;
        // Each slot gets an equal share of everyRoundTime. Example: with 8 effects and a 0.02 s
        // fixed step, 0.3 / 8 = 0.0375. A slot is lit on one step, its timer drops to -0.0025 on
        // the next and is reset on the third, so each slot lasts about three steps.
        timeForEveryOne = everyRoundTime / effects.Length;
    }

    /// <summary>
    /// 固定时间执行函数
    /// </summary>
    private void FixedUpdate()
    {
        if (isRun)
        {
            // 条件 转动圈数 总时间
            if (timeForFunc > 0 && roundsForFunc > 0)
            {
                // 总时间递进
                timeForFunc -= Time.deltaTime * unknownFactor;

                if (timeForEveryOne > 0)
                {
                    timeForEveryOne -= Time.deltaTime;

                    if (runOnlyOnce)
                    {
                        runOnlyOnce = false;

                        if (index < effects.Length)
                        {
                            effects[index].SetActive(true);

                            for (int i = 0; i < effects.Length; i++)
                            {
                                if (i != index)
                                    effects[i].SetActive(false);
                            }

                            index++;
                        }
                        else
                        {
                            // All slots have been shown this round, so the last one stays lit
                            // until the round timer runs out; the stop phase below cannot apply
                            // while rounds remain.
                            return;
                        }
                    }
                }
                else
                {
                    timeForEveryOne = everyRoundTime / effects.Length;
                    runOnlyOnce = true;
                }
            }
            else if (roundsForFunc > 0)
            {
                // Once roundsForFunc reaches 0, neither branch above runs again until the marquee
                // stops, and control stays in the stop phase.
                roundsForFunc--;
                timeForFunc = everyRoundTime;
                index = 0;
                timeForEveryOne = everyRoundTime / effects.Length;
                runOnlyOnce = true;
            }

            // With rounds used up but stopIndex still -1, nothing changes and the last lit effect
            // stays on until a stop index is set.
            if (roundsForFunc <= 0 && stopIndex != -1)
            {
                // 条件 转动圈数  目标index
                if (timeForEveryOne > 0)
                {
                    timeForEveryOne -= Time.deltaTime;

                    if (runOnlyOnce && index <= stopIndex)
                    {
                        runOnlyOnce = false;
                        effects[index].SetActive(true);
                        for (int i = 0; i < effects.Length; i++)
                        {
                            if (i != index)
                                effects[i].SetActive(false);
                        }
                        index++;
                    }
                    // index 到stopIndex解除禁锢
                    else if (index > stopIndex)
                    {
                        // 停止转动
                        isRun = false;
                        // 重置
                        roundsForFunc = rounds;

                        // Read before stopIndex is reset below, so stopIndex has to be a valid
                        // index into effects.
                        lastEffect = effects[stopIndex];

                        stopIndex = -1;
                        index = 0;
                        timeForEveryOne = everyRoundTime / effects.Length;

                        if (MarqueePlayOver != null)
                            MarqueePlayOver();
                    }
                }
                else
                {
                    timeForEveryOne = everyRoundTime / effects.Length;
                    runOnlyOnce = true;
                }
            }
        }
    }
}
