// Stand-in for the Tnk ad plugin (TnkAd.Plugin): no offerwall is published here and no offer can be completed,
// so the point balance stays 0. Each answer goes at once to the EventHandler on the active object named in the
// request (GameObject.Find); if there is none, nothing answers.
using UnityEngine;

namespace TnkAd
{
	public class Plugin
	{
		static readonly Plugin instance = new Plugin();

		// Publish state answered by queryPublishState: 0, "not published" (the offerwall is unavailable).
		const int NotPublished = 0;

		string interstitialHandler;

		public static Plugin Instance
		{
			get { return instance; }
		}

		static EventHandler Handler(string handlerName)
		{
			GameObject go = handlerName != null ? GameObject.Find(handlerName) : null;
			return go != null ? go.GetComponent<EventHandler>() : null;
		}

		public void queryPublishState(string handlerName)
		{
			EventHandler handler = Handler(handlerName);
			if (handler != null)
			{
				handler.onReturnQueryPublishState(NotPublished);
			}
		}

		public void queryPoint(string handlerName)
		{
			EventHandler handler = Handler(handlerName);
			if (handler != null)
			{
				handler.onReturnQueryPoint(0);
			}
		}

		// With no points nothing is bought: the balance stays 0 and there is no purchase sequence id (0).
		public void purchaseItem(int cost, string itemName, string handlerName)
		{
			EventHandler handler = Handler(handlerName);
			if (handler != null)
			{
				handler.onReturnPurchaseItem(0, 0);
			}
		}

		public void prepareInterstitialAd(string logicName, string handlerName)
		{
			interstitialHandler = handlerName;
			EventHandler handler = Handler(handlerName);
			if (handler != null)
			{
				handler.onLoad();
			}
		}

		// Shows the prepared ad; the viewer leaves it with its exit button.
		public void showInterstitialAd(string logicName)
		{
			EventHandler handler = Handler(interstitialHandler);
			if (handler != null)
			{
				handler.onShow();
				handler.onClose(TnkValue.INTERSTITIAL_CLOSE_EXIT);
			}
		}

		public void showAdList()
		{
			Debug.Log("Tnk offerwall: no offers");
		}
	}
}
