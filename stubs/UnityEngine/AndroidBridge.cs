// Stand-in for Unity's Android bridge, standing in for the JVM: Java objects are C# objects behind
// handles, a Java class name maps to a C# class of the console stand-in (ConsoleStandIn.JavaClasses),
// and calls are dispatched by method name. Only the members that src/ uses, and a reference count
// for tests.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ConsoleStandIn;

namespace UnityEngine
{
	public struct jvalue
	{
		public bool z;
		public int i;
		public long j;
		public float f;
		public IntPtr l;
	}

	public static class AndroidJNI
	{
		private static readonly Dictionary<IntPtr, object> references = new Dictionary<IntPtr, object>();
		private static long lastReference;

		internal static IntPtr NewReference(object target)
		{
			if (target == null)
			{
				return IntPtr.Zero;
			}
			IntPtr reference = new IntPtr(++lastReference);
			references[reference] = target;
			return reference;
		}

		internal static object Dereference(IntPtr reference) => reference == IntPtr.Zero ? null : references[reference];

		/// <summary>The JNI type descriptor of a C# type that stands for a Java one.</summary>
		internal static string Descriptor(Type type)
		{
			if (type == typeof(void)) return "V";
			if (type == typeof(bool)) return "Z";
			if (type == typeof(int)) return "I";
			if (type == typeof(long)) return "J";
			if (type == typeof(float)) return "F";
			if (type.IsArray) return "[" + Descriptor(type.GetElementType());
			return "L" + JavaClasses.ByName.First(each => each.Value == type).Key.Replace('.', '/') + ";";
		}

		/// <summary>What the method returns; void for a constructor.</summary>
		internal static Type Returned(MethodBase method) => method is MethodInfo info ? info.ReturnType : typeof(void);

		private static string Signature(MethodBase method) =>
			"(" + string.Concat(method.GetParameters().Select(each => Descriptor(each.ParameterType))) + ")" + Descriptor(Returned(method));

		public static IntPtr FindClass(string name)
		{
			JavaClasses.ByName.TryGetValue(name.Replace('/', '.'), out Type type);
			return NewReference(type);
		}

		public static IntPtr NewGlobalRef(IntPtr obj) => NewReference(Dereference(obj));

		public static void DeleteLocalRef(IntPtr obj) => references.Remove(obj);

		public static void DeleteGlobalRef(IntPtr obj) => references.Remove(obj);

		/// <summary>Stand-in only, for tests: how many live references point to the object.</summary>
		public static int ReferencesTo(object target) => references.Values.Count(each => Equals(each, target));

		/// <summary>Zero unless the class has the method with exactly that signature, as JNI does.</summary>
		public static IntPtr GetMethodID(IntPtr clazz, string name, string sig) => FindMethod(clazz, name, sig, false);

		public static IntPtr GetStaticMethodID(IntPtr clazz, string name, string sig) => FindMethod(clazz, name, sig, true);

		private static IntPtr FindMethod(IntPtr clazz, string name, string sig, bool isStatic)
		{
			Type type = (Type)Dereference(clazz);
			if (type == null)
			{
				return IntPtr.Zero;
			}
			IEnumerable<MethodBase> candidates = name == "<init>"
				? type.GetConstructors()
				: type.GetMethods(BindingFlags.Public | (isStatic ? BindingFlags.Static : BindingFlags.Instance)).Where(each => each.Name == name);
			return NewReference(candidates.FirstOrDefault(each => Signature(each) == sig));
		}

		/// <summary>Each argument is read from the jvalue field that its type in the signature names.</summary>
		private static object Invoke(IntPtr methodID, jvalue[] args)
		{
			MethodBase method = (MethodBase)Dereference(methodID);
			ParameterInfo[] parameters = method.GetParameters();
			object[] values = new object[parameters.Length];
			for (int k = 0; k < parameters.Length; k++)
			{
				Type type = parameters[k].ParameterType;
				values[k] = type == typeof(bool) ? args[k].z
					: type == typeof(int) ? args[k].i
					: type == typeof(long) ? args[k].j
					: type == typeof(float) ? args[k].f
					: Dereference(args[k].l);
			}
			return method is ConstructorInfo constructor
				? constructor.Invoke(BindingFlags.DoNotWrapExceptions, null, values, null)
				: method.Invoke(null, BindingFlags.DoNotWrapExceptions, null, values, null);
		}

		public static IntPtr NewObject(IntPtr clazz, IntPtr methodID, jvalue[] args) => NewReference(Invoke(methodID, args));

		public static IntPtr NewStringUTF(string bytes) => NewReference(bytes);

		public static string GetStringUTFChars(IntPtr str) => (string)Dereference(str);

		public static IntPtr CallStaticObjectMethod(IntPtr clazz, IntPtr methodID, jvalue[] args) => NewReference(Invoke(methodID, args));

		public static void CallStaticVoidMethod(IntPtr clazz, IntPtr methodID, jvalue[] args) => Invoke(methodID, args);

		public static long CallStaticLongMethod(IntPtr clazz, IntPtr methodID, jvalue[] args) => (long)Invoke(methodID, args);

		public static bool CallStaticBooleanMethod(IntPtr clazz, IntPtr methodID, jvalue[] args) => (bool)Invoke(methodID, args);
	}

	public class AndroidJavaObject
	{
		private readonly object instance;
		private IntPtr rawObject;

		private protected AndroidJavaObject(object instance)
		{
			this.instance = instance;
		}

		/// <summary>Builds the Java object with the constructor that fits the arguments' types.</summary>
		public AndroidJavaObject(string className, params object[] args)
		{
			Type type = ClassFor(className);
			object[] values = Unwrap(args);
			// A java.lang.String built from a string is that string.
			instance = type == typeof(string)
				? (string)values[0]
				: FindMember(type.GetConstructors(), className, "<init>", values, typeof(void)).Invoke(BindingFlags.DoNotWrapExceptions, null, values, null);
		}

		private protected static Type ClassFor(string className) =>
			JavaClasses.ByName.TryGetValue(className.Replace('/', '.'), out Type type)
				? type
				: throw new Exception("java.lang.ClassNotFoundException: " + className);

		private static object[] Unwrap(object[] args) =>
			args.Select(each => each is AndroidJavaObject wrapped ? wrapped.instance : each).ToArray();

		/// <summary>
		/// The member of that name whose parameters take the arguments (primitives exactly, objects by
		/// assignment) and whose result fits the wanted return type.
		/// </summary>
		private static T FindMember<T>(IEnumerable<T> members, string className, string name, object[] values, Type wanted) where T : MethodBase
		{
			foreach (T member in members)
			{
				ParameterInfo[] parameters = member.GetParameters();
				Type returned = AndroidJNI.Returned(member);
				bool fits = parameters.Length == values.Length
					&& Enumerable.Range(0, values.Length).All(k => values[k] == null
						? !parameters[k].ParameterType.IsValueType
						: parameters[k].ParameterType.IsAssignableFrom(values[k].GetType()))
					&& (wanted == typeof(AndroidJavaObject) ? !returned.IsValueType : returned == wanted);
				if (fits)
				{
					return member;
				}
			}
			throw new Exception(string.Format("java.lang.NoSuchMethodError: no {0} in {1} for these arguments", name, className));
		}

		/// <summary>Calls the method on the object, or the static method where target is null.</summary>
		private protected static object Invoke(Type type, object target, string methodName, object[] args, Type wanted)
		{
			object[] values = Unwrap(args);
			BindingFlags kind = BindingFlags.Public | (target == null ? BindingFlags.Static : BindingFlags.Instance);
			MethodInfo method = FindMember(type.GetMethods(kind).Where(each => each.Name == methodName), type.Name, methodName, values, wanted);
			object result = method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, values, null);
			return wanted == typeof(AndroidJavaObject) && result != null ? new AndroidJavaObject(result) : result;
		}

		public void Call(string methodName, params object[] args) => Invoke(instance.GetType(), instance, methodName, args, typeof(void));

		public T Call<T>(string methodName, params object[] args) => (T)Invoke(instance.GetType(), instance, methodName, args, typeof(T));

		public IntPtr GetRawObject()
		{
			if (rawObject == IntPtr.Zero)
			{
				rawObject = AndroidJNI.NewReference(instance);
			}
			return rawObject;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		private readonly Type type;

		public AndroidJavaClass(string className) : base((object)null)
		{
			type = ClassFor(className);
		}

		public void CallStatic(string methodName, params object[] args) => Invoke(type, null, methodName, args, typeof(void));

		public T CallStatic<T>(string methodName, params object[] args) => (T)Invoke(type, null, methodName, args, typeof(T));
	}
}
