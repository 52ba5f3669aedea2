/*
 * Passes store requests to Billing and reports each result to AppController. Init and Purchase
 * report either success or failure, while RestorePurchases reports success only when something is
 * owned and reports nothing otherwise. The static calls go through the instance that Awake sets,
 * and IsPurchased asks Billing directly.
 */
using UnityEngine;

public class StoreController : MonoBehaviour
{
	private static StoreController s_Instance;

	public static void Init()
	{
		s_Instance._Init();
	}

	public static bool IsPurchased(string productId)
	{
		return System.Array.IndexOf(Billing.GetOwned(), productId) >= 0;
	}

	public static void Purchase(string productId)
	{
		s_Instance._Purchase(productId);
	}

	public static void RestorePurchases()
	{
		s_Instance._RestorePurchases();
	}

	private void Awake()
	{
		s_Instance = this;
	}

	private void _Init()
	{
		if (Billing.Init())
		{
			AppController.StoreInitSuccess();
		}
		else
		{
			AppController.StoreInitFailed();
		}
	}

	private void _Purchase(string productId)
	{
		if (Billing.Purchase(productId))
		{
			AppController.PurchaseSuccess();
		}
		else
		{
			AppController.PurchaseFailed();
		}
	}

	private void _RestorePurchases()
	{
		if (Billing.GetOwned().Length > 0)
		{
			AppController.PurchaseSuccess();
		}
	}
}
