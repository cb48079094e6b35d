// Stand-in for the DOTween tween library: only the members that src/ calls. A tween moves its value
// over the frames that the engine stand-in runs and calls OnComplete at its end.
using System;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public enum Ease { Linear, InExpo }

	public enum LoopType { Restart, Yoyo }

	public class Tweener
	{
		float duration, delay, elapsed;
		int loops = 1;
		LoopType loopType;
		Ease ease;
		TweenCallback onComplete;
		internal Action begin;
		internal Action<float> apply;

		internal Tweener(float duration)
		{
			this.duration = duration;
			Engine.AddTween(Tick);
		}

		public Tweener OnComplete(TweenCallback action) { onComplete = action; return this; }
		public Tweener SetDelay(float delay) { this.delay = delay; return this; }
		/// <summary>
		/// The id is ignored here, so, unlike DOTween, no tween can be found or killed by it.
		/// </summary>
		public Tweener SetId(object id) => this;
		public Tweener SetEase(Ease ease) { this.ease = ease; return this; }
		/// <summary>
		/// A count of −1, endless in DOTween, ends the tween here on its first tick after the
		/// delay.
		/// </summary>
		public Tweener SetLoops(int loops, LoopType loopType) { this.loops = loops; this.loopType = loopType; return this; }

		bool Tick(float deltaTime)
		{
			elapsed += deltaTime;
			if (elapsed < delay) return true;
			begin?.Invoke();
			begin = null;
			float progress = Math.Min((elapsed - delay) / duration, loops);
			int loop = Math.Min((int)progress, loops - 1);
			float k = progress - loop;
			if (loopType == LoopType.Yoyo && loop % 2 == 1) k = 1 - k;
			apply(ease == Ease.InExpo && k > 0 ? MathF.Pow(2, 10 * k - 10) : k);
			if (progress < loops) return true;
			onComplete?.Invoke();
			return false;
		}
	}

	public static class DOTween
	{
		static Tweener To<T>(Func<T> getter, Action<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
		{
			T from = default;
			return new Tweener(duration) { begin = () => from = getter(), apply = k => setter(lerp(from, endValue, k)) };
		}

		public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration) =>
			To(getter, setter, endValue, duration, (a, b, k) => a + (b - a) * k);

		public static Tweener To(Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration) =>
			To(getter, setter, endValue, duration, (a, b, k) => a + (b - a) * k);

		/// <summary>Swings the value around where it starts, vibrato times, fading out to rest there.</summary>
		public static Tweener Shake(Func<Vector3> getter, Action<Vector3> setter, float duration, float strength, int vibrato, float randomness, bool ignoreZAxis) =>
			To(getter, setter, default, duration, (from, _, k) =>
				from + new Vector3(MathF.Sin(k * vibrato * MathF.Tau), MathF.Cos(k * vibrato * MathF.Tau), 0) * (strength * (1 - k)));
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration) =>
			DOTween.To(() => target.localPosition, v => target.localPosition = v, endValue, duration);

		public static Tweener DOScale(this Transform target, float endValue, float duration) =>
			DOTween.To(() => target.localScale, v => target.localScale = v, new Vector3(endValue, endValue, endValue), duration);
	}
}
