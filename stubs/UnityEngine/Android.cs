// Stands in for Unity's Android bridge (AndroidJavaObject, AndroidJavaClass, AndroidJNI): the device's Java side.
// A call on a Java class name that a stand-in registers goes to that stand-in (the Games SDK's registers itself the
// first time any Java class is used); any other call does nothing and returns the default (null, 0, false).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		static readonly Dictionary<string, Func<string, object[], object>> handlers = new Dictionary<string, Func<string, object[], object>>();
		static bool installed;

		readonly string className;

		// Calls on that Java class (static or on its objects, fields too) go to handler(methodOrFieldName, args).
		public static void Register(string className, Func<string, object[], object> handler)
		{
			handlers[className] = handler;
		}

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
		}

		public void Call(string methodName, params object[] args) { Invoke(methodName, args); }
		public T Call<T>(string methodName, params object[] args) { return As<T>(Invoke(methodName, args)); }
		public void CallStatic(string methodName, params object[] args) { Invoke(methodName, args); }
		public T CallStatic<T>(string methodName, params object[] args) { return As<T>(Invoke(methodName, args)); }
		public T GetStatic<T>(string fieldName) { return As<T>(Invoke(fieldName, new object[0])); }

		public void Dispose() { }

		object Invoke(string name, object[] args)
		{
			if (!installed)
			{
				installed = true;
				StandIns.GamesSdkService.Install();
			}
			Func<string, object[], object> handler;
			if (!handlers.TryGetValue(className, out handler))
				return null;
			return handler(name, args ?? new object[0]);
		}

		static T As<T>(object value)
		{
			return value is T ? (T)value : default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	public static class AndroidJNI
	{
		public static int AttachCurrentThread() { return 0; }
	}
}
