// MainScene as its scene file would hold it, built in code.
using UnityEngine;

namespace Host
{
	public static class MainScene
	{
		public static void Build()
		{
			GameObject root = Scenes.UIRoot();
		}
	}
}
