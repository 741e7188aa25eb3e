using UnityEngine;
using System;

namespace PRIDALIN
{
    /// <summary>
    /// One curve per axis, evaluated from 0 to 1 over a tween; the curve's value is the share of the
    /// way from the start to the target. Curve text assets read into it through DecodePRIDALINCurve.
    /// </summary>
    [Serializable]
    public class PRIDALINAnimationCurve
    {
        public AnimationCurve Curve_X = new AnimationCurve();
        public AnimationCurve Curve_Y = new AnimationCurve();
        public AnimationCurve Curve_Z = new AnimationCurve();
    }
}
