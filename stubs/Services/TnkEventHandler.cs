// Stand-in for the Tnk ad plugin's EventHandler: the MonoBehaviour base whose virtual callbacks the plugin
// calls on the handler object named in each request.
using UnityEngine;

namespace TnkAd
{
	public class EventHandler : MonoBehaviour
	{
		public virtual void onReturnQueryPoint(int point)
		{
		}

		public virtual void onReturnPurchaseItem(long curPoint, long seqId)
		{
		}

		public virtual void onReturnQueryPublishState(int state)
		{
		}

		public virtual void onClose(int type)
		{
		}

		public virtual void onFailure(int errCode)
		{
		}

		public virtual void onLoad()
		{
		}

		public virtual void onShow()
		{
		}

		public virtual void onVideoCompleted(bool skipped)
		{
		}
	}
}
