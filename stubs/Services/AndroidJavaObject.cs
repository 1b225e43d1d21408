// Stand-in for UnityEngine.AndroidJavaObject: there is no Android device or Java VM here, so every call is
// logged and does nothing (GetStatic returns the type's default).
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		protected readonly string className;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
			Debug.Log("AndroidJavaObject " + className + ": no Java VM");
		}

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			Debug.Log("AndroidJavaObject " + className + "." + fieldName + ": no Java VM");
			return default(FieldType);
		}

		public void Call(string methodName, params object[] args)
		{
			Debug.Log("AndroidJavaObject " + className + "." + methodName + "(): no Java VM");
		}

		public void Dispose()
		{
		}
	}
}
