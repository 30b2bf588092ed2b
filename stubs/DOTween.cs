// Stand-in for the DOTween library: the tweens that the game's scripts start, advanced by the
// player loop on scaled time.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
	public enum Ease { Linear, InOutElastic }

	public enum PathType { Linear }

	public enum PathMode { Full3D }

	// Moves from its start value by the eased share of its time and ends exactly on its end value.
	public class Tweener
	{
		internal readonly object target;
		private readonly float duration;
		private readonly Action<float> apply;
		private float elapsed;
		private int loops = 1;
		private Ease ease;

		internal Tweener(object target, float duration, Action<float> apply)
		{
			this.target = target;
			this.duration = duration;
			this.apply = apply;
			DOTween.tweens.Add(this);
		}

		public Tweener SetEase(Ease ease)
		{
			this.ease = ease;
			return this;
		}

		public Tweener SetLoops(int loops)
		{
			this.loops = loops;
			return this;
		}

		internal bool Advance(float seconds)
		{
			elapsed += seconds;
			if (elapsed >= duration && loops != -1)
			{
				apply(1);
				return false;
			}
			float share = elapsed % duration / duration;
			apply(ease == Ease.Linear ? share : InOutElastic(share));
			return true;
		}

		private static float InOutElastic(float t)
		{
			double wave = Math.Sin((20 * t - 11.125) * 2 * Math.PI / 4.5);
			return (float)(t < 0.5 ? -Math.Pow(2, 20 * t - 10) * wave / 2 : Math.Pow(2, 10 - 20 * t) * wave / 2 + 1);
		}
	}

	public static class DOTween
	{
		internal static readonly List<Tweener> tweens = new();

		public static void Kill(object targetOrId) => tweens.RemoveAll(tween => tween.target == targetOrId);

		internal static void Advance(float seconds)
		{
			// Each tween applies its value in the order started; the ended ones drop out.
			tweens.RemoveAll(tween => !tween.Advance(seconds));
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
		{
			float start = target.localPosition.y;
			return new Tweener(target, duration, share => target.localPosition.y = start + (endValue - start) * share);
		}

		public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
		{
			var start = target.anchoredPosition;
			return new Tweener(target, duration, share => target.anchoredPosition = new Vector2(start.x + (endValue.x - start.x) * share, start.y + (endValue.y - start.y) * share));
		}

		// From where the object stands through the points in straight lines, at even speed.
		public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType, PathMode pathMode, int resolution)
		{
			var points = new List<Vector3> { target.position };
			points.AddRange(path);
			var steps = new List<float>();
			for (int i = 1; i < points.Count; ++i)
			{
				steps.Add((points[i] - points[i - 1]).magnitude);
			}
			float length = steps.Sum();
			return new Tweener(target, duration, share =>
			{
				float left = share * length;
				int i = 1;
				while (i < points.Count - 1 && left > steps[i - 1])
				{
					left -= steps[i - 1];
					++i;
				}
				target.position = share >= 1 ? points[points.Count - 1] : steps[i - 1] == 0 ? points[i] : Vector3.Lerp(points[i - 1], points[i], left / steps[i - 1]);
			});
		}
	}
}
