// Stands in for HOTween 1.x's Tweener: tweens fields or properties of its target by name, through reflection
// (float, int, Vector3, Color), eased. A target that is a destroyed UnityEngine.Object stops the tween silently.
using System;
using System.Collections.Generic;
using System.Reflection;
using Holoville.HOTween.Core;
using UnityEngine;

namespace Holoville.HOTween
{
	public class Tweener : ABSTweenComponent
	{
		class PropTween
		{
			public PropertyInfo property;
			public FieldInfo field;
			public Type type;
			public object endValue;
			public object from;
			public object to;
		}

		readonly object target;
		readonly EaseType easeType;
		readonly List<PropTween> props = new List<PropTween>();

		internal Tweener(object p_target, float p_duration, TweenParms p_parms)
		{
			target = p_target;
			duration = p_duration;
			easeType = p_parms.easeType;
			p_parms.ApplyTo(this);
			foreach (TweenParms.PropSpec spec in p_parms.props)
			{
				PropTween prop = Find(spec.name);
				if (prop == null)
				{
					Debug.LogWarning("HOTween : property or field \"" + spec.name + "\" not found on " + target);
					continue;
				}
				if (prop.type != typeof(float) && prop.type != typeof(int) && prop.type != typeof(Vector3) && prop.type != typeof(Color))
				{
					Debug.LogWarning("HOTween : no plugin for \"" + spec.name + "\" of type " + prop.type.Name);
					continue;
				}
				prop.endValue = spec.value;
				props.Add(prop);
			}
		}

		PropTween Find(string name)
		{
			const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				PropertyInfo p = t.GetProperty(name, flags);
				if (p != null) return new PropTween { property = p, type = p.PropertyType };
				FieldInfo f = t.GetField(name, flags);
				if (f != null) return new PropTween { field = f, type = f.FieldType };
			}
			return null;
		}

		protected override bool TargetGone()
		{
			UnityEngine.Object o = target as UnityEngine.Object;
			return (object)o != null && o == null;
		}

		protected override void Startup()
		{
			foreach (PropTween p in props)
			{
				p.from = p.property != null ? p.property.GetValue(target, null) : p.field.GetValue(target);
				p.to = Convert(p.endValue, p.type);
			}
		}

		protected override void Apply(float time)
		{
			float f = duration <= 0f ? 1f : EaseCurves.Evaluate(easeType, time, duration);
			foreach (PropTween p in props)
			{
				object value = Lerp(p.from, p.to, f);
				if (p.property != null) p.property.SetValue(target, value, null);
				else p.field.SetValue(target, value);
			}
		}

		static object Convert(object value, Type type)
		{
			if (type == typeof(float)) return System.Convert.ToSingle(value);
			if (type == typeof(int)) return System.Convert.ToInt32(value);
			return value;
		}

		// Not clamped: eases may overshoot.
		static object Lerp(object a, object b, float f)
		{
			if (a is float)
			{
				float fa = (float)a;
				return fa + ((float)b - fa) * f;
			}
			if (a is int)
			{
				int ia = (int)a;
				return (int)Math.Round(ia + ((int)b - ia) * f);
			}
			if (a is Vector3)
			{
				Vector3 va = (Vector3)a;
				Vector3 vb = (Vector3)b;
				return new Vector3(va.x + (vb.x - va.x) * f, va.y + (vb.y - va.y) * f, va.z + (vb.z - va.z) * f);
			}
			Color ca = (Color)a;
			Color cb = (Color)b;
			return new Color(ca.r + (cb.r - ca.r) * f, ca.g + (cb.g - ca.g) * f, ca.b + (cb.b - ca.b) * f, ca.a + (cb.a - ca.a) * f);
		}
	}
}
