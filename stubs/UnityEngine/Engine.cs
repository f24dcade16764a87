// Stand-in for the Unity engine's API (namespace UnityEngine), not the engine: one scene of named
// game objects with components, SendMessage by method name, and the log on standard output and
// error. Only the members that src/ and the example use.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		// There is one scene here and it is never unloaded, so every object already outlives loads.
		public static void DontDestroyOnLoad(Object target)
		{
		}

		public static implicit operator bool(Object exists) => exists is not null;
	}

	public class GameObject : Object
	{
		private const BindingFlags Methods = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		private static readonly List<GameObject> scene = new List<GameObject>();
		private readonly List<Component> components = new List<Component>();

		public string name;
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			scene.Add(this);
		}

		public static GameObject Find(string name) => scene.Find(each => each.name == name);

		/// <summary>Adds the component and runs its Awake at once, as the engine does.</summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			MethodInfo awake = typeof(T).GetMethod("Awake", Methods, Type.EmptyTypes);
			if (awake != null)
			{
				Run(component, awake, null);
			}
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		/// <summary>
		/// Calls the method of that name on every component that has one, with the value where it
		/// takes a parameter; an exception from it is logged, not thrown, as the engine does.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			bool received = false;
			foreach (Component component in components.ToList())
			{
				MethodInfo method = component.GetType().GetMethod(methodName, Methods);
				if (method != null)
				{
					received = true;
					Run(component, method, method.GetParameters().Length == 0 ? null : new[] { value });
				}
			}
			if (!received)
			{
				Debug.LogError(string.Format("SendMessage {0} has no receiver!", methodName));
			}
		}

		private static void Run(Component component, MethodInfo method, object[] args)
		{
			try
			{
				method.Invoke(component, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;
	}

	public class MonoBehaviour : Component
	{
	}

	public class Transform : Component
	{
	}

	public static class Debug
	{
		public static void Log(object message) => Console.Out.WriteLine(message);

		public static void LogError(object message) => Console.Error.WriteLine(message);
	}

	// No input devices here: there are no axes to reset.
	public static class Input
	{
		public static void ResetInputAxes()
		{
		}
	}

	public static class Application
	{
		public static int targetFrameRate { get; set; } = -1;
	}
}
