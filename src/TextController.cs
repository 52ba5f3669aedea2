using UnityEngine;

public class TextController : MonoBehaviour
{
	public string m_ScreenName = string.Empty;
	public string m_CtrlName = string.Empty;
	/// <summary>
	/// Localization keys, one per text index: index 0 is shown at first.
	/// </summary>
	public string[] m_Keys = new string[0];

	private tk2dTextMesh m_TextMesh;

	public string text
	{
		set
		{
			m_TextMesh.text = value;
		}
	}

	public int textIndex
	{
		set
		{
			text = GameLocalization.GetString(m_Keys[value]);
		}
	}

	private void Awake()
	{
		m_TextMesh = GetComponent<tk2dTextMesh>();
		if (m_Keys.Length > 0)
		{
			textIndex = 0;
		}
	}

	// Labels that follow the game, such as the distance and the on/off settings, are asked for
	// when shown and every frame.
	private void OnEnable()
	{
		GUIController.GetControlText(this);
	}

	private void Update()
	{
		GUIController.GetControlText(this);
	}
}
