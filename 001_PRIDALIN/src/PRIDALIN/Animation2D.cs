/*
 * Runs pooled tweens that animate Transforms, and loads named animation curves from Resources.
 * DoAnimate takes a TweenController from the pool, or creates one, and records it as active. It
 * then configures the controller and starts it. DeactivateAndAddToPool and
 * StopAndRemoveAllAnimations move controllers from the active list back into the pool, so a
 * controller is never in both lists. CacheAnimation2D should be called first: it pre-creates
 * controllers and fills the curve table, and only its first call does anything.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PRIDALIN
{
	public static class Animation2D
	{
		public enum AnimationMode
		{
			Position, LocalPosition, EulerAngles, LocalEulerAngles, LocalScale
		}
		#region UserAccessibleData

		/// <summary>
		/// Keyed by the TextAsset name; it stays empty until Init runs through CacheAnimation2D.
		/// </summary>
		private static Dictionary<string, PRIDALINAnimationCurve> predefinedCurves =  new Dictionary<string, PRIDALINAnimationCurve>();
		#endregion

		private static void Init()
		{
			TextAsset[] tAssets = Resources.LoadAll<TextAsset>("PRIDALINData/AnimationData");
			for (int i = 0; i < tAssets.Length; i++)
			{
				PRIDALINAnimationCurve curve = tAssets[i].text.DecodePRIDALINCurve();
				// Dictionary.Add throws on a repeated asset name, and the flag set before Init
				// stops the same assets from being added twice.
				predefinedCurves.Add(tAssets[i].name, curve);
				// Only the decoded curve is kept, so the source text asset can be released right
				// away.
				Resources.UnloadAsset(tAssets[i]);
			}
		}
		private static bool tweenControllerPoolInitiated = false;
		private static List<TweenController> pool = new List<TweenController>();

		private static List<TweenController> activeAnimationsTweens = new List<TweenController>();

		private static int Counter = 0;

		private static TweenController CreateNew()
		{
			// The counter gives each new hidden GameObject a unique name, such as
			// TweenController_1 and then TweenController_2.
			++Counter;
			GameObject g = new GameObject("TweenController_" + Counter);
			g.hideFlags = HideFlags.HideInHierarchy;
			// Pooled controllers outlive scene loads, so the static lists never refer to destroyed
			// objects when scenes change.
			UnityEngine.Object.DontDestroyOnLoad(g);
			return g.AddComponent<TweenController>();
		}

		private static TweenController GetFromPool()
		{
			if (pool.Count > 0)
			{
				// Takes the oldest pooled entry; RemoveAt(0) shifts the rest down by one.
				TweenController _tweenController = pool[0];
				pool.RemoveAt(0);
				return _tweenController;
			}
			else
			{
				return CreateNew();
			}
		}
		
		public static void StopAndRemoveAllAnimations(this Transform transform)
		{
			// Walks backwards because each DeactivateAndAddToPool call removes an entry from
			// activeAnimationsTweens.
			for(int i = activeAnimationsTweens.Count - 1; i >= 0; i--)
				if(activeAnimationsTweens[i].objTransform == transform)
					activeAnimationsTweens[i].DeactivateAndAddToPool();
		}

		public static void DeactivateAndAddToPool(this TweenController tweenCntrlr)
		{
			// Without this guard, a second call would add the same controller to the pool twice
			// and hand it out twice.
			if (pool.Contains(tweenCntrlr))
			{
				return;
			}
			tweenCntrlr.enabled = false;
			pool.Add(tweenCntrlr);
			// Cancels any delayed start still pending, so a pooled controller cannot begin
			// animating by itself.
			tweenCntrlr.CancelInvoke("InitAnimationDelay");
			activeAnimationsTweens.Remove(tweenCntrlr);
		}


		private static void CheckIfTweenControllerInitated_IfNotThenInitiate(int size)
		{
			if (!tweenControllerPoolInitiated)
			{
				tweenControllerPoolInitiated = true;
				for (int i = 0; i < size; i++)
				{
					DeactivateAndAddToPool(CreateNew());
				}
				Init();
			}
		}

		public static void CacheAnimation2D(int size)
		{
			// For example, a request for 50 becomes 30; the size has no effect after the first
			// call.
			if (size > 30)
			{
				size = 30; //no more than 30.
			}
			CheckIfTweenControllerInitated_IfNotThenInitiate(size);
		}
		private static void ActivateTweenController(this TweenController tweenCntrl, Transform objTransform, Vector3 to, AnimationMode animationMode, bool repeat, float delay, float timeLength, PRIDALINAnimationCurve pridalinAnimationCurve, Vector3 DeviationOfEachCoordinate)
		{
			tweenCntrl.objTransform = objTransform;
			tweenCntrl.To = to;
			tweenCntrl.animationMode = animationMode;
			tweenCntrl.Repeat = repeat;
			tweenCntrl.Delay = delay;
			tweenCntrl.timeLength = timeLength;
			tweenCntrl.pridalinAnimationCurve = pridalinAnimationCurve;
			tweenCntrl.DeviationOfEachCoordinate = DeviationOfEachCoordinate;
			tweenCntrl.InitAnimation();
		}

		public static void DoAnimate(this Transform myTransform, Vector3 to, AnimationMode animationMode, bool repeat, float delay, PRIDALINAnimationCurve pridalinAnimCurve, float LengthOfAnimation, Vector3 DeviationOfEachCoordinate)
		{
			TweenController tweenController = GetFromPool();
			activeAnimationsTweens.Add(tweenController);
			ActivateTweenController(tweenController, myTransform, to, animationMode, repeat, delay, LengthOfAnimation, pridalinAnimCurve, DeviationOfEachCoordinate);
		}
		
	}
}
