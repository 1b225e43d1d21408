// Stand-in for UnityEngine.AndroidJavaClass: a Java class handle with no Java VM behind it (see AndroidJavaObject).
namespace UnityEngine
{
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
