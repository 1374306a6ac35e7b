using UnityEngine;
using System.Reflection;

namespace Galmeza
{
	/// <summary>
	/// Component with one live instance: Awake makes this the Instance and then calls the
	/// subclass's private AwakeSingleton() where there is one.
	/// </summary>
	public class SingletonMonoBehaviour<T> : CustomMonoBehaviour where T : MonoBehaviour
	{
		static T instance;

		public static T Instance {
			get { return instance; }
		}

		protected virtual void Awake()
		{
			instance = this as T;
			MethodInfo awake = GetType().GetMethod("AwakeSingleton", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (awake != null) {
				awake.Invoke(this, null);
			}
		}
	}
}
