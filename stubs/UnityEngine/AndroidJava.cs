// Stand-in of the Unity engine: AndroidJavaClass and AndroidJavaObject, a plain Android player (calls are written to the console; results are blank).
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		private readonly string _className;

		public AndroidJavaObject(string className, params object[] args)
		{
			_className = className;
		}

		protected void Log(string what, string methodName, object[] args)
		{
			Console.WriteLine("AndroidJava: " + what + " " + _className + "." + methodName + "(" + string.Join(", ", Array.ConvertAll(args ?? new object[0], a => a == null ? "null" : a.ToString())) + ")");
		}

		/// <summary>A blank result: an empty string, a blank Java object, or the type's default.</summary>
		protected static T Blank<T>(string className)
		{
			if (typeof(T) == typeof(string))
				return (T)(object)"";
			if (typeof(T) == typeof(AndroidJavaObject))
				return (T)(object)new AndroidJavaObject(className);
			return default(T);
		}

		public void Call(string methodName, params object[] args)
		{
			Log("Call", methodName, args);
		}

		public T Call<T>(string methodName, params object[] args)
		{
			Log("Call", methodName, args);
			// Returns a blank value rather than the Java method's result, unlike Unity, which
			// calls the method through JNI.
			return Blank<T>(_className + "." + methodName + "()");
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Log("CallStatic", methodName, args);
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			Log("CallStatic", methodName, args);
			return Blank<T>(_className + "." + methodName + "()");
		}

		public T Get<T>(string fieldName)
		{
			return Blank<T>(_className + "." + fieldName);
		}

		public T GetStatic<T>(string fieldName)
		{
			return Blank<T>(_className + "." + fieldName);
		}

		/// <summary>
		/// Ignores the value, unlike Unity, which writes the Java field.
		/// </summary>
		public void Set<T>(string fieldName, T val)
		{
		}

		public void Dispose()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className)
			: base(className)
		{
		}
	}
}
