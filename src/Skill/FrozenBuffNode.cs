/*
 * Applies a run-speed modifier to the owner that ramps in, holds, then ramps out, writing it to
 * Owner.BuffRunSpeedModifier on every Update and cutting it to a third in PVP levels. Begin
 * advances the fade-in by the time since the previous Begin, so repeated triggers within FadeTime
 * stack toward SpeedAdden. Once the stacked fade-in reaches FadeTime the node switches to Holden,
 * and later Begins are ignored until End resets everything to None.
 */
using LuaInterface;
using SkillNodeInspector;
using System;
using UnityEngine;

namespace Skill
{
    public class FrozenBuffNode : SkillNode
    {
        public float FadeTime;
        public float FadeOutTime;
        public float HoldTime;
        public float SpeedAdden = 0.1f;

        [NonSerialized]
        float passFadeInTime;

        [NonSerialized]
        float currSpeedAdden;

        enum BuffState{
            None,
            FadeIn,
            Holden,
            FadeOut,
        }

        [NonSerialized]
        BuffState _state;

        [NonSerialized]
		float passTime;

        /// <summary>
        /// Starting at -10 makes the first Begin count as a fresh trigger whenever FadeTime is at
        /// most 10 seconds.
        /// </summary>
        [NonSerialized]
        float lastExecTime = -10;

        protected override void Begin()
        {
            base.Begin();

            if (_state == BuffState.FadeOut || _state == BuffState.Holden)
                return;

            float passDt = 0;
            // A trigger at least FadeTime after the last one adds no fade-in time. With FadeTime
            // 2, a last Begin at 5 and now 6, passDt is 1.
            if (Time.timeSinceLevelLoad - lastExecTime >= FadeTime)
            {
                passDt = 0;
            }
            else
            {
                passDt = Time.timeSinceLevelLoad - lastExecTime;
            }
            lastExecTime = Time.timeSinceLevelLoad;
            passFadeInTime += passDt;
            float delta = 1;
            // delta scales the step: FadeTime 2 with passDt 1 adds half of SpeedAdden, and a
            // FadeTime of 0.1 or less adds the full amount.
            if(FadeTime > 0.1f)
                delta = Mathf.Min(1, passDt / FadeTime);
            currSpeedAdden += SpeedAdden * delta;
            if (passFadeInTime >= FadeTime || FadeTime < 0.001f)
            {
                currSpeedAdden = SpeedAdden;
                _state = BuffState.Holden;
            }
            else
            {
                _state = BuffState.FadeIn;
            }
            passTime = 0;
        }

        public override void Update()
        {
            if (_state == BuffState.FadeIn)
            {
                // With no new trigger, the fade-in decays toward zero once half of FadeOutTime has
                // passed, and the node ends after FadeTime.
                if (passTime >= FadeOutTime * 0.5f)
                {
                    currSpeedAdden = Mathf.Lerp(currSpeedAdden, 0, 2 * Time.deltaTime / passFadeInTime);
                }
                if (passTime >= FadeTime)
                {
                    End();
                    return;
                }
            }
            else if (_state == BuffState.Holden)
            {
                if (passTime >= HoldTime)
                {
                    _state = BuffState.FadeOut;
                }
            }
            else if (_state == BuffState.FadeOut)
            {
                if (passTime > HoldTime + FadeOutTime)
                {
                    End();
                    
                    return;
                }
                if (FadeOutTime >= 0.001f)
                {
                    // frac runs from 0 to 1 over FadeOutTime after the hold. For example, HoldTime
                    // 1, FadeOutTime 2 and passTime 2 give frac 0.5 and half of SpeedAdden.
                    float frac = (passTime - HoldTime) / FadeOutTime;
                    currSpeedAdden = SpeedAdden - SpeedAdden * (frac);
                }
                else
                {
                    currSpeedAdden = SpeedAdden;
                }
            }
            else
            {
                Debugger.LogError("BUG:SkillNode被多个launcher使用！");
            }
            passTime += Time.deltaTime;

            Owner.BuffRunSpeedModifier = currSpeedAdden;
            if(LevelSys.Instance.GetLevelType() == LevelType.Level_PVP_Type)
            {
                Owner.BuffRunSpeedModifier = currSpeedAdden * 0.333f;
            }
        }

        protected override void End()
        {
            // Clearing the modifier and returning to None lets the next Begin start a new fade-in
            // instead of being ignored.
            Owner.BuffRunSpeedModifier = 0;
            passTime = 0;
            passFadeInTime = 0;
            currSpeedAdden = 0;
            _state = BuffState.None;
            base.End();
        }
    }
}
