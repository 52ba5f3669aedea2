/*
 * Chooses between an ad-supported layout and an ad-free layout, based on whether the "removeads"
 * product is owned. Start begins store setup, and the store reports back through the static
 * methods, which forward to the instance stored in Awake. If setup fails, or succeeds without the
 * purchase, the banner starts and the free layout is applied. A later successful purchase removes
 * the banner and switches to the paid layout.
 */
using UnityEngine;

public class AppController : MonoBehaviour
{
	public GameObject m_RemoveAdsButton;
	public GameObject m_RestorePurchasesButton;
	public GameObject m_PauseButton;
	public GameObject m_DistanceLabel;
	public tk2dSlicedSprite m_MainMenuBackground;

	private static AppController s_Instance;

	public static void StoreInitFailed()
	{
		s_Instance._StoreInitFailed();
	}
	
	public static void StoreInitSuccess()
	{
		s_Instance._StoreInitSuccess();
	}
	
	public static void PurchaseSuccess()
	{
		s_Instance._PurchaseSuccess();
	}
	
	public static void PurchaseFailed()
	{
		s_Instance._PurchaseFailed();
	}

	private void Awake()
	{
		s_Instance = this;
	}

	private void Start()
	{
		StoreController.Init();
	}
	
	private void _StoreInitSuccess()
	{
		// Ads start only when the store has loaded and reports "removeads" as not owned.
		if (!StoreController.IsPurchased("removeads"))
		{
			AdBannerController.Init();
			SetupFreeVersion();
		}
		else
		{
			SetupPaidVersion();
		}
	}
	
	private void _StoreInitFailed()
	{
		// A failed store setup falls back to showing ads, because ownership cannot be checked.
		AdBannerController.Init();
		SetupFreeVersion();
	}
	
	private void _PurchaseSuccess()
	{
		// Ownership is checked again rather than assumed from the success callback.
		if (StoreController.IsPurchased("removeads"))
		{
			AdBannerController.Disable();
			SetupPaidVersion();
		}
	}
	
	/// <summary>
	/// A failed purchase leaves the current layout and banner unchanged.
	/// </summary>
	private void _PurchaseFailed()
	{
	}
	
	private void SetupFreeVersion()
	{
		m_RemoveAdsButton.SetActive(true);
		// Compared with the paid layout, the background sits 2 units lower and is 32 taller (202
		// against 170), and the pause button and distance label move down 4 units (for example y
		// -6 against -2).
		m_MainMenuBackground.transform.localPosition = new Vector3(0, -2, -10);
		m_MainMenuBackground.dimensions = new Vector2(144, 202);
		m_PauseButton.transform.localPosition = new Vector3(-2, -6, 0);
		m_DistanceLabel.transform.localPosition = new Vector3(1, -5, 0);
		m_RestorePurchasesButton.SetActive(false);
	}
	
	private void SetupPaidVersion()
	{	
		m_RemoveAdsButton.SetActive(false);
		m_MainMenuBackground.transform.localPosition = new Vector3(0, 0, -10);
		m_MainMenuBackground.dimensions = new Vector2(144, 170);
		m_PauseButton.transform.localPosition = new Vector3(-2, -2, 0);
		m_DistanceLabel.transform.localPosition = new Vector3(1, -1, 0);
		// The restore button stays hidden in both layouts.
		m_RestorePurchasesButton.SetActive(false);
	}
}
