// MenuScene as its scene file would hold it, built in code.
using UnityEngine;

namespace Host
{
	public static class MenuScene
	{
		public static void Build()
		{
			GameObject root = Scenes.UIRoot();
		}
	}
}
