// Stand-in for the DOTween tweening library: tweens and sequences that move transforms, advanced each frame by a hidden behaviour.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public enum Ease { Linear, OutQuad }

	public enum PathType { Linear, CatmullRom }

	public enum PathMode { TopDown2D }

	public enum RotateMode { FastBeyond360 }

	public static class DOTween
	{
		internal static readonly List<Tween> tweens = new List<Tween>();

		/// <summary>
		/// Creates the hidden updater once per scene; a new scene starts with no live tweens.
		/// </summary>
		public static void Init() {
			if (UnityEngine.Object.FindObjectOfType<DOTweenComponent>() != null) {
				return;
			}
			tweens.Clear();
			new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
		}

		public static Sequence Sequence() {
			return new Sequence();
		}

		internal static void Update(float deltaTime) {
			foreach (Tween t in tweens.ToArray()) {
				if (!t.Advance(deltaTime)) {
					tweens.Remove(t);
				}
			}
		}
	}

	internal class DOTweenComponent : MonoBehaviour
	{
		private void Update() {
			DOTween.Update(Time.deltaTime);
		}
	}

	/// <summary>
	/// Plays on its own from creation (until appended to a sequence), loops restart from the start
	/// values, and a finished tween is dropped unless auto-kill is off.
	/// </summary>
	public class Tween
	{
		internal float duration;
		internal Ease ease = Ease.OutQuad;
		internal bool relative;
		private int loops = 1;
		private int loop;
		private float elapsed;
		private bool autoKill = true;
		private bool isPlaying = true;

		internal Tween() {
			DOTween.tweens.Add(this);
		}

		public Tween SetEase(Ease ease) {
			this.ease = ease;
			return this;
		}

		public Tween SetRelative() {
			relative = true;
			return this;
		}

		public Tween SetLoops(int loops) {
			this.loops = loops;
			return this;
		}

		public Tween SetAutoKill(bool autoKillOnCompletion) {
			autoKill = autoKillOnCompletion;
			return this;
		}

		public void Play() {
			isPlaying = true;
		}

		public void Restart() {
			elapsed = 0;
			loop = 0;
			Rewind();
			isPlaying = true;
		}

		/// <summary>
		/// Returns false once the tween is finished and killed.
		/// </summary>
		internal bool Advance(float deltaTime) {
			if (!isPlaying) {
				return true;
			}
			elapsed += deltaTime;
			int n = 0 < duration ? (int)(elapsed / duration) : loops;
			if (0 <= loops && loops <= n) {
				Goto(duration);
				isPlaying = false;
				return !autoKill;
			}
			if (n != loop) {
				Goto(duration);
				Rewind();
				loop = n;
			}
			Goto(elapsed - n * duration);
			return true;
		}

		internal virtual void Goto(float time) {
		}

		internal virtual void Rewind() {
		}
	}

	/// <summary>
	/// Moves one Vector3 value of a transform from its value at the tween's first update.
	/// </summary>
	public class Tweener : Tween
	{
		private readonly Func<Vector3> getter;
		private readonly Action<Vector3> setter;
		private readonly Vector3 endValue;
		private readonly Vector3[] path;
		private readonly PathType pathType;
		private readonly int resolution;
		private bool isStarted;
		private Vector3 from;
		private Vector3 to;
		private Plugins.Core.PathCore.Path startedPath;

		internal Tweener(Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration) {
			this.getter = getter;
			this.setter = setter;
			this.endValue = endValue;
			this.duration = duration;
		}

		internal Tweener(Func<Vector3> getter, Action<Vector3> setter, Vector3[] path, PathType pathType, int resolution, float duration) : this(getter, setter, Vector3.zero, duration) {
			this.path = path;
			this.pathType = pathType;
			this.resolution = resolution;
		}

		internal override void Goto(float time) {
			if (!isStarted) {
				isStarted = true;
				from = getter();
				to = relative ? from + endValue : endValue;
				if (path != null) {
					Vector3[] points = new Vector3[path.Length + 1];
					points[0] = from;
					Array.Copy(path, 0, points, 1, path.Length);
					startedPath = new Plugins.Core.PathCore.Path(pathType, points, resolution);
				}
			}
			float k = 0 < duration ? Math.Min(time / duration, 1f) : 1f;
			if (ease == Ease.OutQuad) {
				k = k * (2 - k);
			}
			setter(startedPath != null ? startedPath.PointAt(k) : from + (to - from) * k);
		}

		internal override void Rewind() {
			if (isStarted) {
				Goto(0);
			}
		}
	}

	/// <summary>
	/// Appended tweens run one after the other; each is applied once the sequence reaches it.
	/// </summary>
	public class Sequence : Tween
	{
		private readonly List<Tween> items = new List<Tween>();
		private readonly List<float> starts = new List<float>();

		public Sequence Append(Tween t) {
			DOTween.tweens.Remove(t);
			items.Add(t);
			starts.Add(duration);
			duration += t.duration;
			return this;
		}

		internal override void Goto(float time) {
			for (int i = 0; i < items.Count; i++) {
				if (starts[i] <= time) {
					items[i].Goto(Math.Min(time - starts[i], items[i].duration));
				}
			}
		}

		internal override void Rewind() {
			for (int i = items.Count - 1; 0 <= i; i--) {
				items[i].Rewind();
			}
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOLocalPath(this Transform target, Vector3[] path, float duration, PathType pathType, PathMode pathMode, int resolution, Color gizmoColor) {
			return new Tweener(() => target.localPosition, v => target.localPosition = v, (Vector3[])path.Clone(), pathType, resolution, duration);
		}

		public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode) {
			return new Tweener(() => target.localEulerAngles, v => target.localRotation = Quaternion.Euler(v), endValue, duration);
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) {
			return new Tweener(() => target.localScale, v => target.localScale = v, endValue, duration);
		}
	}
}
