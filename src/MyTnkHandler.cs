using UnityEngine;
using System;
using TnkAd;

public class MyTnkHandler : TnkAd.EventHandler {
	public bool isOkToShow = true;
	public override void onReturnQueryPoint(int point) {
		Debug.Log("##### onReturnQueryPoint " + point);
		if (point > 0) {
			TnkAd.Plugin.Instance.purchaseItem(point, string.Empty, "testhandler");
			CharacterManager.Instance.AddGem(point);

            GameManager.Instance.DisplayError(Localization.Get("GetGems"), 2.0f);
        }
	}
	
	public override void onReturnPurchaseItem(long curPoint, long seqId) {
		Debug.Log("##### onReturnPurchaseItem point = " + curPoint);
		Debug.Log("##### onReturnPurchaseItem seqId = " + seqId);
	}

	public override void onReturnQueryPublishState(int state) {
		Debug.Log("##### onReturnQueryPublishState " + state);

        if (state == 0)
        {
            GameManager.Instance.objShop.transform.Find("FreeGems1").gameObject.SetActive(false);
        }
    }
	
	public override void onClose(int type) {
		Debug.Log("##### TnkAd.Listener onClose " + type);		
		if(type == TnkAd.TnkValue.INTERSTITIAL_CLOSE_EXIT) {
#if UNITY_WIN_PHONE || UNITY_METRO
            Application.Quit();
#else
            Application.Quit();
#endif
        }        
    }
	
	public override void onFailure(int errCode) {
		Debug.Log("##### TnkAd.Listener onFailure " + errCode);
	}

	public override void onLoad() {
		Debug.Log("##### TnkAd.Listener onLoad ");
		if(isOkToShow) {
			TnkAd.Plugin.Instance.showInterstitialAd("exit_full_banner" );			
		}else{
			
		}
	}
	
	public override void onShow() {
		Debug.Log("##### TnkAd.Listener onShow ");
	}

	public override void onVideoCompleted(bool skipped) {
		Debug.Log("#### onVideoCompleted "+ skipped);
	}
}
