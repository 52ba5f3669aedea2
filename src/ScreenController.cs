using UnityEngine;

public class ScreenController : MonoBehaviour
{
	public string m_ScreenName = string.Empty;
	/// <summary>
	/// The control that the back key stands for on this screen.
	/// </summary>
	public string m_BackCtrlName = string.Empty;

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			GUIController.ScreenKeyEvent(this, m_BackCtrlName);
		}
	}
}
