// Stand-in for the Leanplum Unity SDK (LeanplumSDK.Leanplum, Var<T>): no server, so no variable is ever changed remotely:
// every Var keeps the default it was defined with. Start() raises Started on the next frame.
using System;
using UnityEngine;

namespace LeanplumSDK {
	public static class Leanplum {
		public enum RegistrationMode {
			REGISTER_MODE_LAZY
		}

		public delegate void StartHandler(bool success);

		public static event StartHandler Started;

		static Leanplum() {
			// a fresh app has no listeners (objects destroyed by Engine.Reset never unsubscribe)
			Engine.OnReset += () => { Started = null; };
		}

		public static void SetRegistrationModeInDevelopmentMode(RegistrationMode mode) {
		}

		public static void SetUpdateCheckingEnabledInDevelopmentMode(bool enabled) {
		}

		public static void SetRealtimeUpdatesInDevelopmentModeEnabled(bool enabled) {
		}

		public static void SetAppVersion(string version) {
		}

		public static void SetAppIdForDevelopmentMode(string appId, string accessKey) {
		}

		public static void SetAppIdForProductionMode(string appId, string accessKey) {
		}

		public static void Start() {
			Engine.NextFrame(() => { if (Started != null) Started(true); });
		}

		public static void Track(string eventName) {
		}
	}

	public class Var<T> {
		private T value;

		public T Value {
			get { return value; }
		}

		public static Var<T> Define(string name, T defaultValue) {
			Var<T> v = new Var<T>();
			v.value = defaultValue;
			return v;
		}
	}
}
