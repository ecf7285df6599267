/*
 * Maps a progress value, normally between 0 and 1, through a family of easing curves, each
 * stateless and independent of the others. Every curve has a one-argument form that returns an
 * eased weight, and most have a start/end overload that feeds that weight into an interpolation; a
 * few add a Vector3 overload. Overloads built on Mathf.Lerp or Vector3.Lerp clamp the weight to
 * [0,1], while those built on LerpUnclamped let overshoot and dips carry past start and end. The
 * in-out variants either double the input and pick a half, or reuse the in and out curves scaled
 * into half ranges.
 */
using UnityEngine;
using Random = UnityEngine.Random;

namespace LanroTra.Utilities
{
    public static class EaseFunctionHelper
    {
        public static float Linear(float value)
        {
            return value;
        }

        public static float Linear(float start, float end, float value)
        {
            // Because Linear returns its input unchanged, this is plain clamped Mathf.Lerp: a
            // value of 1.5 yields end.
            return Mathf.Lerp(start, end, Linear(value));
        }

        public static float Slerp(float value)
        {
            // Quarter sine: 0 gives 0, 0.5 gives about 0.707, and 1 gives 1, the same formula as
            // EaseOutSine.
            return Mathf.Sin(value * (Mathf.PI / 2));
        }

        public static float Slerp(float start, float end, float value)
        {
            return Mathf.Lerp(start, end, Slerp(value));
        }

        public static float Spring(float value)
        {
            // The clamp keeps the base of Pow(1 - value, 2.2) non-negative; a negative base with a
            // fractional exponent would give NaN.
            value = Mathf.Clamp01(value);
            // At 0 the sine term is 0, so the result is 0; at 1 the damping factor is 0, so the
            // result is exactly 1. At 0.5: sin(0.5π·0.5125) ≈ 0.721, times 0.5^2.2 ≈ 0.218 gives
            // 0.157, plus 0.5 gives 0.657, times 1.6 gives about 1.05, an overshoot past 1.
            value = (Mathf.Sin(value * Mathf.PI * (0.2f + 2.5f * value * value * value)) * Mathf.Pow(1f - value, 2.2f) + value) * (1f + (1.2f * (1f - value)));
            return value;
        }

        public static float Spring(float start, float end, float value)
        {
            // LerpUnclamped lets the Spring overshoot above 1 carry the result past end.
            return Mathf.LerpUnclamped(start, end, Spring(value));
        }

        //Modeled after the parabola y = x^2 
        public static float EaseInQuad(float value)
        {
            return value * value;
        }
        public static float EaseInQuad(float start, float end, float value)
        {
            return Mathf.LerpUnclamped(start, end, EaseInQuad(value));
        }

        //Modeled after the parabola y = -x^2 + 2x 
        public static float EaseOutQuad(float value)
        {
            // -v(v - 2) at 0.5 gives 0.75, rising fast and flattening toward 1.
            return -value * (value - 2);
        }
        public static float EaseOutQuad(float start, float end, float value)
        {
            return Mathf.LerpUnclamped(start, end, EaseOutQuad(value));
        }

        //Modeled after the piecewise quadratic
        //y = (1/2)((2x)^2)             ; [0, 0.5)
        //y = -(1/2)((2x-1)*(2x-3) - 1) ; [0.5, 1]
        public static float EaseInOutQuad(float value)
        {
            // Dividing by 0.5 maps the input onto [0,2], so value < 1 selects the first half. For
            // 0.25 this gives 0.5, then 0.125; for 0.75 it gives 1.5, which drops to 0.5, then
            // -0.5·(0.5·-1.5 - 1) = 0.875.
            value /= .5f;
            if (value < 1) return 0.5f * value * value;
            value--;
            return -0.5f * (value * (value - 2) - 1);
        }
        public static float EaseInOutQuad(float start, float end, float value)
        {
            return Mathf.LerpUnclamped(start, end, EaseInOutQuad(value));
        }

        //Modeled after the cubic y = x^3
        public static float EaseInCubic(float value)
        {
            return value * value * value;
        }
        public static float EaseInCubic(float start, float end, float value)
        {
            return Mathf.LerpUnclamped(start, end, EaseInCubic(value));
        }

        //Modeled after the cubic y = (x - 1)^3 + 1
        public static float EaseOutCubic(float value)
        {
            // Shifting by one puts the curve's flat end at input 1: 0.5 becomes -0.5, then -0.125
            // + 1 = 0.875.
            value--;
            return value * value * value + 1;
        }
        public static float EaseOutCubic(float start, float end, float value)
        {
            return Mathf.LerpUnclamped(start, end, EaseOutCubic(value));
        }

        //Modeled after the piecewise cubic
        //y = (1/2)((2x)^3)       ; [0, 0.5)
        //y = (1/2)((2x-2)^3 + 2) ; [0.5, 1]
        public static float EaseInOutCubic(float value)
        {
            // Input 0.75 doubles to 1.5, then after subtracting 2 becomes -0.5, giving 0.5·(-0.125
            // + 2) = 0.9375.
            value /= .5f;
            if (value < 1) return 0.5f * value * value * value;
            value -= 2;
            return 0.5f * (value * value * value + 2);
        }
        public static float EaseInOutCubic(float start, float end, float value)
        {
            return Mathf.LerpUnclamped(start, end, EaseInOutCubic(value));
        }

        //Modeled after the quartic x^4
        public static float EaseInQuart(float value)
        {
            return value * value * value * value;
        }

        public static float EaseInQuart(float start, float end, float value)
        {
            return Mathf.LerpUnclamped(start, end, EaseInQuart(value));
        }

        //Modeled after the quartic y = 1 - (x - 1)^4
        public static float EaseOutQuart(float value)
        {
            // Input 0.5 becomes -0.5; its fourth power is 0.0625, so the result is 1 - 0.0625 =
            // 0.9375.
            value--;
            return -(value * value * value * value - 1);
        }

        public static float EaseOutQuart(float start, float end, float value)
        {
            return Mathf.LerpUnclamped(start, end, EaseOutQuart(value));
        }

        //Modeled after the piecewise quartic
        //y = (1/2)((2x)^4)        ; [0, 0.5)
        //y = -(1/2)((2x-2)^4 - 2) ; [0.5, 1]
        public static float EaseInOutQuart(float value)
        {
            value /= .5f;
            if (value < 1) return 0.5f * value * value * value * value;
            // Subtracting 2 mirrors the second half so it rises toward 1 as the doubled input
            // reaches 2.
            value -= 2;
            return -0.5f * (value * value * value * value - 2);
        }

        public static float EaseInOutQuart(float start, float end, float value)
        {
            return Mathf.LerpUnclamped(start, end, EaseInOutQuart(value));
        }

        //Modeled after the quintic y = x^5
        public static float EaseInQuint(float value)
        {
            return value * value * value * value * value;
        }

        public static float EaseInQuint(float start, float end, float value)
        {
            return Mathf.LerpUnclamped(start, end, EaseInQuint(value));
        }

        //Modeled after the quintic y = (x - 1)^5 + 1
        public static float EaseOutQuint(float value)
        {
            // The odd power keeps the sign of the shifted value, so inputs below 1 give results
            // below 1.
            value--;
            return value * value * value * value * value + 1;
        }

        public static float EaseOutQuint(float start, float end, float value)
        {
            return Mathf.LerpUnclamped(start, end, EaseOutQuint(value));
        }

        //Modeled after the piecewise quintic
        //y = (1/2)((2x)^5)       ; [0, 0.5)
        //y = (1/2)((2x-2)^5 + 2) ; [0.5, 1]
        public static float EaseInOutQuint(float value)
        {
            value /= .5f;
            if (value < 1) return 0.5f * value * value * value * value * value;
            value -= 2;
            return 0.5f * (value * value * value * value * value + 2);
        }

        public static float EaseInOutQuint(float start, float end, float value)
        {
            return Mathf.LerpUnclamped(start, end, EaseInOutQuint(value));
        }

        //Modeled after quarter-cycle of sine wave
        public static Vector3 EaseInSine(Vector3 start, Vector3 end, float value)
        {
            // Vector3.Lerp clamps the eased weight, so inputs beyond [0,1] stop at start or end.
            return Vector3.Lerp(start, end, EaseInSine(value));
        }

        public static float EaseInSine(float value)
        {
            // 1 - cos(v·π/2) goes from 0 at input 0 to about 1 at input 1.
            return -1 * Mathf.Cos(value * (Mathf.PI / 2)) + 1;
        }

        public static float EaseInSine(float start, float end, float value)
        {
            return Mathf.Lerp(start, end, EaseInSine(value));
        }

        //Modeled after quarter-cycle of sine wave (different phase)
        public static Vector3 EaseOutSine(Vector3 start, Vector3 end, float value)
        {
            return Vector3.Lerp(start, end, EaseOutSine(value));
        }

        public static float EaseOutSine(float value)
        {
            return Mathf.Sin(value * (Mathf.PI / 2));
        }

        public static float EaseOutSine(float start, float end, float value)
        {
            return Mathf.Lerp(start, end, EaseOutSine(value));
        }

        //Modeled after half sine wave
        public static float EaseInOutSine(float value)
        {
            // Half cosine: 0 gives 0, 0.5 gives 0.5, and 1 gives 1.
            return -0.5f * (Mathf.Cos(Mathf.PI * value) - 1);
        }

        public static float EaseInOutSine(float start, float end, float value)
        {
            return Mathf.Lerp(start, end, EaseInOutSine(value));
        }

        //Modeled after the exponential function y = 2^(10(x - 1))
        public static float EaseInExpo(float start, float end, float value)
        {
            return Mathf.Lerp(start, end, EaseInExpo(value));
        }

        public static float EaseInExpo(float value)
        {
            // At input 0 this gives 2^-10, about 0.00098, rather than exactly 0; at 1 it gives 1.
            return Mathf.Pow(2, 10 * (value - 1));
        }

        public static float EaseOutExpo(float start, float end, float value)
        {
            return Mathf.Lerp(start, end, EaseOutExpo(value));
        }

        public static float EaseOutExpo(float value)
        {
            // At input 1 this gives 1 - 2^-10, about 0.99902.
            return -Mathf.Pow(2, -10 * value) + 1;
        }

        //Modeled after the piecewise exponential
        //y = (1/2)2^(10(2x - 1))         ; [0,0.5)
        //y = -(1/2)*2^(-10(2x - 1))) + 1 ; [0.5,1]
        public static float EaseInOutExpo(float start, float end, float value)
        {
            return Mathf.Lerp(start, end, EaseInOutExpo(value));
        }

        public static float EaseInOutExpo(float value)
        {
            // Input 0.5 doubles to exactly 1 and takes the second branch: value becomes 0, giving
            // 0.5·(-1 + 2) = 0.5.
            value /= 0.5f;
            if (value < 1) return 0.5f * Mathf.Pow(2, 10 * (value - 1));
            value--;
            return 0.5f * (-Mathf.Pow(2, -10 * value) + 2);
        }

        //Modeled after shifted quadrant IV of unit circle
        public static float EaseInCirc(float start, float end, float value)
        {
            return Mathf.Lerp(start, end, EaseInCirc(value));
        }

        public static float EaseInCirc(float value)
        {
            // Inputs outside [-1,1] make the square-root argument negative and produce NaN.
            return 1 - Mathf.Sqrt(1 - (value * value));
        }

        //Modeled after shifted quadrant II of unit circle
        public static Vector3 EaseOutCirc(Vector3 start, Vector3 end, float value)
        {
            return Vector3.Lerp(start, end, EaseOutCirc(value));
        }

        public static float EaseOutCirc(float value)
        {
            // Input 0.5 becomes -0.5, giving sqrt(0.75) ≈ 0.866.
            value--;
            return Mathf.Sqrt(1 - (value * value));
        }

        public static float EaseOutCirc(float start, float end, float value)
        {
            return Mathf.Lerp(start, end, EaseOutCirc(value));
        }

        //Modeled after the piecewise circular function
        //y = (1/2)(1 - sqrt(1 - 4x^2))           ; [0, 0.5)
        //y = (1/2)(sqrt(-(2x - 3)*(2x - 1)) + 1) ; [0.5, 1]
        public static float EaseInOutCirc(float value)
        {
            value /= .5f;
            if (value < 1) return -0.5f * (Mathf.Sqrt(1 - value * value) - 1);
            // Reflecting with 2 - value reuses the first-half circle: 0.75 doubles to 1.5,
            // reflects to 0.5, and gives 0.5·(0.866 + 1) ≈ 0.933.
            value = 2 - value;
            return 0.5f * (Mathf.Sqrt(1 - value * value) + 1);
        }

        public static float EaseInOutCirc(float start, float end, float value)
        {
            return Mathf.Lerp(start, end, EaseInOutCirc(value));
        }

        public static float EaseInBounce(float value)
        {
            // Mirrors the out-bounce in both input and output, so the bounces happen near the
            // start.
            return 1 - EaseOutBounce(1 - value);
        }

        public static float EaseInBounce(float start, float end, float value)
        {
            return Mathf.Lerp(start, end, EaseInBounce(value));
        }

        public static float EaseOutBounce(float value)
        {
            // Four parabolas split at about 0.364, 0.727 and 0.909, resting on bases 0.75, 0.9375
            // and 0.984375. The `value -=` runs before the second factor reads value, so both
            // factors use the shifted value. At 0.5: -0.0455 squared times 7.5625 is 0.0156, plus
            // 0.75 gives 0.766. At 1 the result is 1.
            if (value < 1 / 2.75f)
                return 7.5625f * value * value;
            else if (value < 2 / 2.75f)
                return 7.5625f * (value -= 1.5f / 2.75f) * value + .75f;
            else if (value < 2.5f / 2.75f)
                return 7.5625f * (value -= 2.25f / 2.75f) * value + .9375f;
            return 7.5625f * (value -= 2.625f / 2.75f) * value + .984375f;
        }
        
        public static float EaseOutBounce(float start, float end, float value)
        {
            return Mathf.Lerp(start, end, EaseOutBounce(value));
        }

        public static float EaseInOutBounce(float value)
        {
            // Input 0.25 gives EaseInBounce(0.5) = 1 - 0.766 = 0.234, halved to 0.117.
            if (value < 0.5f)
                return EaseInBounce(value * 2) * 0.5f;

            return EaseOutBounce((value * 2) - 1) * 0.5f + 0.5f;
        }
       
        public static float EaseInOutBounce(float start, float end, float value)
        {
            return Mathf.Lerp(start, end, EaseInOutBounce(value));
        }

        //Modeled after the overshooting cubic y = x^3-x*sin(x*pi)
        public static float EaseInBack(float value)
        {
            value /= 1;
            // x³ - x·sin(πx) dips below zero before rising: at 0.5 it gives 0.125 - 0.5 = -0.375.
            return value * value * value - value * Mathf.Sin(value * Mathf.PI);
        }

        public static float EaseInBack(float start, float end, float value)
        {
            // LerpUnclamped keeps the dip, so the result moves behind start first.
            return Mathf.LerpUnclamped(start, end, EaseInBack(value));
        }

        //Modeled after overshooting cubic y = 1-((1-x)^3-(1-x)*sin((1-x)*pi))
        public static float EaseOutBack(float value)
        {
            // Mirroring turns the dip into an overshoot: 0.5 gives 1 - (-0.375) = 1.375.
            return 1 - EaseInBack(1 - value);
        }

        public static float EaseOutBack(float start, float end, float value)
        {
            return Mathf.LerpUnclamped(start, end, EaseOutBack(value));
        }

        //Modeled after the piecewise overshooting cubic function:
        //y = (1/2)((2x)^3-(2x)*sin(2*x*pi))           ; [0, 0.5)
        //y = (1/2)*(1-((1-x)^3-(1-x)*sin((1-x)*pi))+1) ; [0.5, 1]
        public static float EaseInOutBack(float value)
        {
            // Input 0.25 gives EaseInBack(0.5)·0.5 = -0.1875.
            if (value < 0.5f)
                return EaseInBack(value * 2) * 0.5f;

            return EaseOutBack((value * 2) - 1) * 0.5f + 0.5f;
        }

        public static float EaseInOutBack(float start, float end, float value)
        {
            return Mathf.LerpUnclamped(start, end, EaseInOutBack(value));
        }

        public static float Punch(float amplitude, float value)
        {
            // Both endpoints return 0, so the punch starts and ends at rest.
            if (value == 0)
            {
                return 0;
            }
            if (value == 1)
            {
                return 0;
            }
            float period = 0.3f;
            // Asin(0) is 0, so s is 0 and the sine has no phase shift.
            float s = period / (2 * Mathf.PI) * Mathf.Asin(0);
            // The factor -0.5·2 is -1, flipping the sign. At 0.1: 2^-1 = 0.5, times sin(2π/3) ≈
            // 0.866, gives -0.433·amplitude.
            return (amplitude * Mathf.Pow(2, -10 * value) * Mathf.Sin((value * 1 - s) * (2 * Mathf.PI) / period)) * -0.5f * 2;
        }

        //Modeled after the damped sine wave y = sin(13pi/2*x)*Mathf.Pow(2, 10 * (x - 1))

        public static float EaseInElastic(float value)
        {
            var s = 1.70158f;
            var p = 0f;
            var a = 1f;
            // Exact 0 and 1 are returned at the ends; the formula alone would leave a residue of
            // about 2^-10 at input 0.
            if (value == 0) return 0;
            if (value == 1) return 1;
            if (p == 0) p = 0.3f;
            if (a < 1f)
            {
                a = 1f;
                s = p / 4;
            }
            else
            {
                // With a equal to 1, asin(1) is π/2, so s = p/4 = 0.075.
                s = p / (2 * Mathf.PI) * Mathf.Asin(1 / a);
            }
            // The shift keeps the exponent 10(value - 1) at or below 0 on [0,1], so the
            // oscillation grows to full size at the end.
            value = value - 1;
            return -(a * Mathf.Pow(2, 10 * value) * Mathf.Sin((value * 1 - s) * (2 * Mathf.PI) / p));
        }

        public static float EaseInElastic(float start, float end, float value)
        {
            // LerpUnclamped lets the oscillation swing beyond start and end.
            return Mathf.LerpUnclamped(start, end, EaseInElastic(value));
        }

        //Modeled after the damped sine wave y = sin(-13pi/2*(x + 1))*Mathf.Pow(2, -10x) + 1

        public static float EaseOutElastic(float value)
        {
            var s = 1.70158f;
            var p = 0f;
            var a = 1f;
            if (value == 0) return 0;
            if (value == 1) return 1;
            if (p == 0) p = 0.3f;
            if (a < 1f)
            {
                a = 1f;
                s = p / 4;
            }
            else
            {
                s = p / (2 * Mathf.PI) * Mathf.Asin(1 / a);
            }
            // The decaying term 2^(-10v) shrinks the oscillation around 1 as the input grows.
            return a * Mathf.Pow(2, -10 * value) * Mathf.Sin((value * 1 - s) * (2 * Mathf.PI) / p) + 1;
        }

        public static float EaseOutElastic(float start, float end, float value)
        {
            return Mathf.LerpUnclamped(start, end, EaseOutElastic(value));
        }

        //Modeled after the piecewise non-linear
        //y = (1/2)*sin(13pi/2*(2*x))*Mathf.Pow(2, 10 * ((2*x) - 1))                      ; [0,0.5)
        //y = (1/2)*(sin(-13pi/2*((2x-1)+1))*Mathf.Pow(2,-10(2*x-1)) + 2)                 ; [0.5, 1]

        public static float EaseInOutElastic(float value)
        {
            var s = 1.70158f;
            var p = 0f;
            var a = 1f;
            if (value == 0) return 0;
            // The division happens inside the condition, so value is now on [0,2], and 2 means the
            // original input was 1.
            if ((value /= 1 / 2f) == 2) return 1;
            // The period is 0.3·1.5 = 0.45 over the doubled range, so s becomes 0.45/4 = 0.1125.
            if (p == 0) p = (0.3f * 1.5f);
            if (a < 1f)
            {
                a = 1;
                s = p / 4;
            }
            else
            {
                s = p / (2 * Mathf.PI) * Mathf.Asin(1 / a);
            }
            // `value -= 1` inside Pow runs before Sin reads value, so both use the shifted value
            // in [-1,0).
            if (value < 1) return -0.5f * (a * Mathf.Pow(2, 10 * (value -= 1)) * Mathf.Sin((value * 1 - s) * (2 * Mathf.PI) / p));
            // Here the shifted value lies in [0,1], so the oscillation decays toward a final 1.
            return a * Mathf.Pow(2, -10 * (value -= 1)) * Mathf.Sin((value * 1 - s) * (2 * Mathf.PI) / p) * 0.5f + 1;
        }

        public static float EaseInOutElastic(float start, float end, float value)
        {
            return Mathf.LerpUnclamped(start, end, EaseInOutElastic(value));
        }
    }
}
