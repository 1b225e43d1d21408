/*
 * Shop gem tab whose buttons each start one in-app purchase through InAppPurchaser with a fixed
 * product ID. The IDs match the constants InAppPurchaser registers.
 */
using UnityEngine;

public class GemTabManager : MonoBehaviour
{
    private static GemTabManager instance;
    public static GemTabManager Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        // The last instance to wake becomes the static Instance.
        instance = this;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void BuyInapp1()
    {
        InAppPurchaser.Instance.BuyProductID("sku_bka_inapp1");
    }

    public void BuyInapp2()
    {
        InAppPurchaser.Instance.BuyProductID("sku_bkafree_inapp2");
    }

    public void BuyInapp3()
    {
        InAppPurchaser.Instance.BuyProductID("sku_bka_inapp3");
    }

    public void BuyInapp4()
    {
        InAppPurchaser.Instance.BuyProductID("sku_bkafree_inapp4");
    }

    public void BuyInapp5()
    {
        InAppPurchaser.Instance.BuyProductID("sku_bka_inapp5");
    }
}
