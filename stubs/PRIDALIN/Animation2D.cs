// Replaces the maker's SDK tweening: moves a transform to a target along a curve on the frame loop.
using System;
using System.Collections;
using UnityEngine;

namespace PRIDALIN
{
	public class PRIDALINAnimationCurve : AnimationCurve
	{
		public PRIDALINAnimationCurve(params Keyframe[] keys) : base(keys) { }
	}

	public class Animation2D : MonoBehaviour
	{
		public enum AnimationMode { LocalPosition }

		// relative: the target is counted from where the transform is; axes: the share of the move
		// that each axis takes.
		public static void DoAnimate(Transform target, Vector3 to, AnimationMode mode, bool relative, float delay, PRIDALINAnimationCurve curve, float duration, Vector3 axes)
		{
			var runner = target.GetComponent<Animation2D>() ?? target.gameObject.AddComponent<Animation2D>();
			runner.StartCoroutine(Move(target, relative ? target.localPosition + to : to, delay, curve, duration, axes));
		}

		static IEnumerator Move(Transform target, Vector3 to, float delay, AnimationCurve curve, float duration, Vector3 axes)
		{
			yield return new WaitForSeconds(delay);
			Vector3 from = target.localPosition, move = to - from;
			float start = Time.time, done = 0;
			while (done < 1)
			{
				yield return null;
				done = Math.Min(1, (Time.time - start) / duration);
				float k = curve.Evaluate(done);
				target.localPosition = from + new Vector3(move.x * axes.x * k, move.y * axes.y * k, move.z * axes.z * k);
			}
		}
	}
}
