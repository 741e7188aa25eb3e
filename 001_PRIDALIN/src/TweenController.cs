/*
 * Tweens one Transform value from its current value to To over timeLength seconds. animationMode
 * picks world or local Euler angles, position, local position or local scale. A caller sets the
 * hidden fields and calls InitAnimation, which disables the component, builds per-axis curves and
 * schedules InitAnimationDelay after Delay seconds. That method reads the start value and
 * re-enables the component, so Update runs only with timing set. Update maps elapsed time through
 * the curves. At each leg's end it snaps to To, then reverses if Repeat is set or returns the
 * component to Animation2D's pool.
 */
using UnityEngine;

public class TweenController : MonoBehaviour
{

    [HideInInspector]
    public Transform objTransform;

    [HideInInspector]
    public Vector3 To;

    [HideInInspector]
    public PRIDALIN.Animation2D.AnimationMode animationMode;

    [HideInInspector]
    public bool Repeat;

    [HideInInspector]
    public float Delay;

    [HideInInspector]
    public float timeLength;

    [HideInInspector]
    public Vector3 DeviationOfEachCoordinate;

    [HideInInspector]
    public PRIDALIN.PRIDALINAnimationCurve pridalinAnimationCurve;
    /// <summary>
    /// InitAnimation rebuilds this copy's curves from the public one, and Update evaluates only
    /// this copy.
    /// </summary>
    PRIDALIN.PRIDALINAnimationCurve _pridalinAnimationCurve;

    /// <summary>
    /// Copies the keys and multiplies the value of every key except the first and last by
    /// deviation, so the endpoints stay put while the middle is scaled. Keys 0, 0.5, 1 with
    /// deviation 2 become 0, 1, 1. Curves of two or fewer keys keep their values.
    /// </summary>
    public AnimationCurve SpeedCurve(AnimationCurve curve, float deviation){

        AnimationCurve newCurve = new AnimationCurve();

        Keyframe[] keys = curve.keys;
        Keyframe[] scaledKeys = new Keyframe[keys.Length];

        int keyCount=keys.Length;

        for(int i=0;i<keyCount;i++){

            scaledKeys[i] = keys[i];
            if(i>=1 && i<keyCount-1)
                scaledKeys[i].value = keys[i].value * deviation;

        }

        newCurve.keys = scaledKeys;

        return newCurve;
    }


    /// <summary>
    /// Call only after the public fields are set. Disabling first stops Update from a previous run
    /// until InitAnimationDelay enables the component again.
    /// </summary>
    public void InitAnimation(){
        enabled = false;

        if(_pridalinAnimationCurve == null)
            _pridalinAnimationCurve = new PRIDALIN.PRIDALINAnimationCurve();

        _pridalinAnimationCurve.Curve_X = null;
        _pridalinAnimationCurve.Curve_Y = null;
        _pridalinAnimationCurve.Curve_Z = null;

        _pridalinAnimationCurve.Curve_X = SpeedCurve(pridalinAnimationCurve.Curve_X, DeviationOfEachCoordinate.x);
        _pridalinAnimationCurve.Curve_Y = SpeedCurve(pridalinAnimationCurve.Curve_Y, DeviationOfEachCoordinate.y);
        _pridalinAnimationCurve.Curve_Z = SpeedCurve(pridalinAnimationCurve.Curve_Z, DeviationOfEachCoordinate.z);

        // Cached reciprocal so Update multiplies instead of dividing: a timeLength of 2 gives 0.5.
        Inverse_timeLength = 1f/timeLength;

        // Invoke finds the method by its string name, so renaming InitAnimationDelay stops the
        // delayed start without any compile error.
        Invoke("InitAnimationDelay",Delay);
    }
    Vector3 animationStepXYZ = Vector3.zero;

    /// <summary>
    /// Records the leg start in both ActualFrom and _TheStartPos, and stores the per-axis distance
    /// to _to. Update adds curve output times this distance to _TheStartPos.
    /// </summary>
    void FindAnimationStep(Vector3 _from, Vector3 _to){
        
        ActualFrom = _from;
        _TheStartPos = ActualFrom;
        animationStepXYZ.x = _to.x-_from.x;
        animationStepXYZ.y = _to.y-_from.y;
        animationStepXYZ.z = _to.z-_from.z;
    }

    /// <summary>
    /// Maps Unity's 0–360 angles to a signed range: 350 becomes -10, while 180.5 stays. With both
    /// ends converted, a tween from 350 to 10 covers +20 degrees rather than -340.
    /// </summary>
    float ChangeToMyFormatFloat( float angleOnly) {

        if (angleOnly > 180.9f)
            angleOnly -= 360f;
        
        return angleOnly;
    }

    Vector3 ChangeToMyFormat( Vector3 angleOnly) {

        angleOnly.x = ChangeToMyFormatFloat(angleOnly.x);
        angleOnly.y = ChangeToMyFormatFloat(angleOnly.y);
        angleOnly.z = ChangeToMyFormatFloat(angleOnly.z);

        return angleOnly;
    }

    bool isAnimationGoingReverse=false;
    float Loops = 0;

    /// <summary>
    /// If the transform was destroyed during the delay, the component goes back to the pool. Loop
    /// state is reset, so a reused component starts with a fresh forward leg.
    /// </summary>
    void InitAnimationDelay(){

        if(!objTransform){PRIDALIN.Animation2D.DeactivateAndAddToPool(this); return;}


        Vector3 From = Vector3.zero;

        Loops = 0;
        isAnimationGoingReverse = false;

        switch(animationMode){
            case PRIDALIN.Animation2D.AnimationMode.EulerAngles:
                 From = ChangeToMyFormat( objTransform.eulerAngles );
                break;
            case PRIDALIN.Animation2D.AnimationMode.LocalEulerAngles:
                 From = ChangeToMyFormat(  objTransform.localEulerAngles );
                break;
            case PRIDALIN.Animation2D.AnimationMode.Position:
                 From = objTransform.position;
                break;
            case PRIDALIN.Animation2D.AnimationMode.LocalPosition:
                From = objTransform.localPosition;
                break;
            case PRIDALIN.Animation2D.AnimationMode.LocalScale:
                From = objTransform.localScale;
                break;
        }

        // Only the angle modes convert To, to match the signed start angle.
        switch(animationMode){
            case PRIDALIN.Animation2D.AnimationMode.EulerAngles:
                To = ChangeToMyFormat(To);
                break;
            case PRIDALIN.Animation2D.AnimationMode.LocalEulerAngles:
                To = ChangeToMyFormat(To);
                break;
        }

        // StartPosition and ActualTo keep both ends for Repeat, because each reversal overwrites
        // To.
        StartPosition = From;
        ActualTo = To;

        FindAnimationStep( From, To );

        enabled = true;

        // Elapsed time counts from here, so Delay does not shorten the tween.
        timeAnimationStarted = Time.time;

    }

    float Inverse_timeLength;
    float timeAnimationStarted;

    Vector3 StartPosition;
    Vector3 ActualTo;
    Vector3 _TheStartPos;
    Vector3 ActualFrom;
    /// <summary>
    /// StepStage is elapsed time divided by timeLength, and Loops counts finished legs, so
    /// StepStage minus Loops runs from 0 to 1 within the current leg.
    /// </summary>
    void Update(){
        if(!objTransform){PRIDALIN.Animation2D.DeactivateAndAddToPool(this); return;}

        Vector3 myValue = Vector3.zero;


        PRIDALIN.Animation2D.AnimationMode mode = animationMode;

        switch(mode){
            case PRIDALIN.Animation2D.AnimationMode.EulerAngles:
                 myValue = ChangeToMyFormat( objTransform.eulerAngles );
                break;
            case PRIDALIN.Animation2D.AnimationMode.LocalEulerAngles:
                 myValue = ChangeToMyFormat(  objTransform.localEulerAngles );
                break;
            case PRIDALIN.Animation2D.AnimationMode.Position:
                 myValue = objTransform.position;
                break;
            case PRIDALIN.Animation2D.AnimationMode.LocalPosition:
                myValue = objTransform.localPosition;
                break;
            case PRIDALIN.Animation2D.AnimationMode.LocalScale:
                myValue = objTransform.localScale;
                break;
        }

        float StepStage = (Time.time - timeAnimationStarted) * Inverse_timeLength;

        // At the leg's end the value snaps exactly to To, instead of staying at the last sampled
        // point.
        if(StepStage-Loops > 1){

            mode = animationMode;
            switch(mode){
                case PRIDALIN.Animation2D.AnimationMode.EulerAngles:
                    objTransform.eulerAngles = To;
                    break;
                case PRIDALIN.Animation2D.AnimationMode.LocalEulerAngles:
                    objTransform.localEulerAngles = To;
                    break;
                case PRIDALIN.Animation2D.AnimationMode.Position:
                    objTransform.position = To;
                    break;
                case PRIDALIN.Animation2D.AnimationMode.LocalPosition:
                    objTransform.localPosition = To;
                    break;
                case PRIDALIN.Animation2D.AnimationMode.LocalScale:
                    objTransform.localScale = To;
                    break;
            }

            // Loops rises by one per leg. Each reversal starts from ActualFrom, the last value the
            // curves produced, and heads for the other end.
            if(Repeat){

                Loops++;
                if(!isAnimationGoingReverse){

                    isAnimationGoingReverse = true;
                    To = StartPosition;
                    FindAnimationStep( ActualFrom, To );

                }else{

                    isAnimationGoingReverse = false;
                    To = ActualTo;

                    FindAnimationStep( ActualFrom, To );

                }

            }else{PRIDALIN.Animation2D.DeactivateAndAddToPool(this); return;}
        }

        // Example: with timeLength 2, 3 s elapsed and Loops at 1, StepStage is 1.5 and TimeStage
        // is 0.5 on the second leg.
        float TimeStage = StepStage - Loops;

        if(_pridalinAnimationCurve!=null){
            // The curves rebuild every axis, so the value read from the transform above is fully
            // replaced. ActualFrom follows the result for a later reversal.
            ActualFrom.x = myValue.x =  _TheStartPos.x + animationStepXYZ.x * _pridalinAnimationCurve.Curve_X.Evaluate( TimeStage );
            ActualFrom.y = myValue.y =  _TheStartPos.y + animationStepXYZ.y * _pridalinAnimationCurve.Curve_Y.Evaluate( TimeStage );
            ActualFrom.z = myValue.z =  _TheStartPos.z + animationStepXYZ.z * _pridalinAnimationCurve.Curve_Z.Evaluate( TimeStage );
        }else{Debug.Log("Animation Curve : _pridalinAnimationCurve is null at "+objTransform.name);PRIDALIN.Animation2D.DeactivateAndAddToPool(this); return;}

            mode = animationMode;
            switch(mode){
          case PRIDALIN.Animation2D.AnimationMode.EulerAngles:
              objTransform.eulerAngles = myValue;
              break;
          case PRIDALIN.Animation2D.AnimationMode.LocalEulerAngles:
              objTransform.localEulerAngles = myValue;
              break;
          case PRIDALIN.Animation2D.AnimationMode.Position:
              objTransform.position = myValue;
              break;
          case PRIDALIN.Animation2D.AnimationMode.LocalPosition:
              objTransform.localPosition = myValue;
              break;
          case PRIDALIN.Animation2D.AnimationMode.LocalScale:
              objTransform.localScale = myValue;
              break;
        }

    }
}
