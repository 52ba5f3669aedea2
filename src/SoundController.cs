/*
 * Holds one game-wide sound switch on the instance Awake sets, restores it from PlayerPrefs in
 * Start (on when nothing is stored) and writes it back only when it changes. Clicks and the hum
 * play only while it is on, but stopping the hum does not check it.
 */
using UnityEngine;

public class SoundController : MonoBehaviour
{
	private static SoundController s_Instance;

	private bool m_SoundOn;

	public static bool SoundOn
	{
		get
		{
			return s_Instance.m_SoundOn;
		}

		set
		{
			if (s_Instance.m_SoundOn != value)
			{
				s_Instance.m_SoundOn = value;
				s_Instance.StoreData();
			}
		}
	}

	public static void ButtonClick()
	{
		if (s_Instance.m_SoundOn)
		{
			AudioController.Play("click");
		}
	}

	public static void StartHumming()
	{
		if (s_Instance.m_SoundOn)
		{
			AudioController.Play("hum");
		}
	}

	public static void StopHumming()
	{
		AudioController.Stop("hum");
	}

	private void Awake()
	{
		s_Instance = this;
	}

	private void Start()
	{
		RestoreData();
	}

	private void RestoreData()
	{
		// On by default, as the music is.
		SoundOn = PlayerPrefs.GetInt("SoundOn", 1) == 1;
	}

	private void StoreData()
	{
		PlayerPrefs.SetInt("SoundOn", m_SoundOn ? 1 : 0);
	}
}
