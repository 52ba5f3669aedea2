/*
 * Shows a banner ad from settings filled in on the component, and does so only through the Android
 * plugin calls, so the iOS fields are never read here. Awake stores the instance in a static
 * field, and the static Init and Disable forward to it. While the component is enabled it listens
 * for the plugin's ad received and ad failed events and logs them.
 */
using UnityEngine;

public class AdBannerController : MonoBehaviour
{
	public string m_iOSPublisherID;
	public string m_iOSAdUnitID;
	public string m_AndroidPublisherID;
	public string m_AndroidAdUnitID;
	public AdMobBannerType m_iOSBannerType;
	public AdMobAdPosition m_iOSBannerPosition;
	public AdMobAndroidAd m_AndroidBannerType;
	public AdMobAdPlacement m_AndroidBannerPosition;

	public string[] m_iOSTestDevices;
	public string[] m_AndroidTestDevices;

	/// <summary>
	/// Set in Awake; Init or Disable called before any instance has awoken would dereference null.
	/// </summary>
	private static AdBannerController s_Instance;
	
	private void Awake()
	{
		s_Instance = this;
	}
	
	public static void Init()
	{
		s_Instance._Init();
	}
	
	public static void Disable()
	{
		s_Instance._Disable();
	}
	
	private void _Init()
	{
		AdMobAndroid.init(m_AndroidPublisherID);
		// Test devices are registered only when the list has entries, and before the banner is
		// created.
		if (m_AndroidTestDevices.Length > 0)
		{
			AdMobAndroid.setTestDevices(m_AndroidTestDevices);
		}
		AdMobAndroid.createBanner(m_AndroidAdUnitID, m_AndroidBannerType, m_AndroidBannerPosition);
	}
	
	private void _Disable()
	{
		AdMobAndroid.destroyBanner();
	}
	
	private void OnEnable()
	{
		AdMobAndroidManager.receivedAdEvent += ReceivedAdEvent;
		AdMobAndroidManager.failedToReceiveAdEvent += FailedToReceiveAdEvent;
	}
	
	/// <summary>
	/// Unsubscribing mirrors OnEnable so the static events stop calling a disabled or destroyed
	/// component.
	/// </summary>
	private void OnDisable()
	{
		AdMobAndroidManager.receivedAdEvent -= ReceivedAdEvent;
		AdMobAndroidManager.failedToReceiveAdEvent -= FailedToReceiveAdEvent;
	}
	
	private void ReceivedAdEvent()
	{
		Debug.Log("ReceivedAdEvent");
	}
	
	private void FailedToReceiveAdEvent(string error)
	{
		Debug.Log("FailedToReceiveAdEvent " + error);
	}
}
