// Replacement for the HOTween tween library: only the members that src/ calls. Tweens move Vector3
// fields of their target over time with the ease, on the engine's frames (a hidden behaviour runs them).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween
{
	public enum EaseType { Linear, EaseOutQuad, EaseOutBack }

	public class TweenParms
	{
		internal List<KeyValuePair<string, Vector3>> m_props = new List<KeyValuePair<string, Vector3>>();
		internal List<bool> m_relative = new List<bool>();
		internal EaseType m_ease = EaseType.EaseOutQuad;
		internal float m_delay;
		internal int m_loops = 1;
		internal Action m_onStepComplete;
		internal Action m_onComplete;

		public TweenParms Prop(string name, Vector3 value, bool relative = false)
		{
			m_props.Add(new KeyValuePair<string, Vector3>(name, value));
			m_relative.Add(relative);
			return this;
		}

		public TweenParms Ease(EaseType ease) { m_ease = ease; return this; }
		public TweenParms Delay(float delay) { m_delay = delay; return this; }
		/// <summary>-1 loops for ever.</summary>
		public TweenParms Loops(int loops) { m_loops = loops; return this; }
		public TweenParms OnStepComplete(Action callback) { m_onStepComplete = callback; return this; }
		public TweenParms OnComplete(Action callback) { m_onComplete = callback; return this; }
	}

	public class Tweener
	{
		internal float m_delay;
		internal float m_duration;
		object m_target;
		TweenParms m_parms;
		float m_elapsed;
		int m_loopsDone;
		Vector3[] m_from;

		internal Tweener(object target, float duration, TweenParms parms)
		{
			m_target = target;
			m_duration = duration;
			m_parms = parms;
			m_delay = parms.m_delay;
		}

		/// <summary>Advances the tween; false once it is complete.</summary>
		internal bool Step(float deltaTime)
		{
			m_elapsed += deltaTime;
			if(m_elapsed < m_delay)
				return true;
			float t = m_duration > 0f ? Math.Min(1f, (m_elapsed - m_delay) / m_duration) : 1f;
			List<KeyValuePair<string, Vector3>> props = m_parms.m_props;
			if(m_from == null)
			{
				m_from = new Vector3[props.Count];
				for(int i = 0; i < props.Count; i++)
					m_from[i] = (Vector3)Field(i).GetValue(m_target);
			}
			for(int i = 0; i < props.Count; i++)
			{
				Vector3 change = m_parms.m_relative[i] ? props[i].Value : props[i].Value - m_from[i];
				Field(i).SetValue(m_target, m_from[i] + change * Ease(t));
			}
			if(t < 1f)
				return true;
			if(m_parms.m_onStepComplete != null)
				m_parms.m_onStepComplete();
			if(m_parms.m_loops < 0 || ++m_loopsDone < m_parms.m_loops)
			{
				m_elapsed = m_delay;
				return true;
			}
			if(m_parms.m_onComplete != null)
				m_parms.m_onComplete();
			return false;
		}

		FieldInfo Field(int i) { return m_target.GetType().GetField(m_parms.m_props[i].Key); }

		float Ease(float t)
		{
			switch(m_parms.m_ease)
			{
			case EaseType.EaseOutQuad:
				return t * (2f - t);
			case EaseType.EaseOutBack:
				t -= 1f;
				return t * t * (2.70158f * t + 1.70158f) + 1f;
			default:
				return t;
			}
		}
	}

	/// <summary>Tweens and callbacks one after another; they wait until Play.</summary>
	public class Sequence
	{
		List<Tweener> m_items = new List<Tweener>();
		float m_duration;

		public void Append(Tweener tweener)
		{
			HOTween.Kill(tweener);
			tweener.m_delay += m_duration;
			m_duration = tweener.m_delay + tweener.m_duration;
			m_items.Add(tweener);
		}

		public void InsertCallback(float time, Action callback)
		{
			m_items.Add(new Tweener(null, 0f, new TweenParms().Delay(time).OnComplete(callback)));
		}

		public void AppendCallback(Action callback)
		{
			InsertCallback(m_duration, callback);
		}

		public void Play()
		{
			foreach(Tweener tweener in m_items)
				HOTween.Add(tweener);
		}
	}

	public static class HOTween
	{
		static List<Tweener> s_tweens = new List<Tweener>();
		static Runner s_runner;

		class Runner : MonoBehaviour
		{
			void Update()
			{
				foreach(Tweener tweener in s_tweens.ToArray())
					if(s_tweens.Contains(tweener) && !tweener.Step(Time.deltaTime))
						s_tweens.Remove(tweener);
			}
		}

		public static Tweener To(object target, float duration, TweenParms parms)
		{
			Tweener tweener = new Tweener(target, duration, parms);
			Add(tweener);
			return tweener;
		}

		public static void Kill(Tweener tweener)
		{
			s_tweens.Remove(tweener);
		}

		internal static void Add(Tweener tweener)
		{
			if(s_runner == null)
				s_runner = new GameObject("HOTween").AddComponent<Runner>();
			s_tweens.Add(tweener);
		}
	}
}
