/*
 * Darkens a sliced sprite while its tk2d UI item is held and restores the colour on release or
 * click. On a click it also passes itself to GUIController and plays the button sound. Awake
 * caches the components that the event handlers use.
 */
using UnityEngine;

public class ButtonController : MonoBehaviour
{
	private tk2dUIItem m_UIItem;
	private tk2dSlicedSprite m_Sprite;
	private Color m_UpColor = Color.white;
	public Color m_DownColor;
	public TextController m_TextController;
	
	public string m_ScreenName = string.Empty;
	public string m_CtrlName = string.Empty;
	
	private void Awake()
	{
		m_UIItem = GetComponent<tk2dUIItem>();
		m_Sprite = GetComponent<tk2dSlicedSprite>();
		// The sprite's own colour replaces the white default, so release returns the button to its
		// authored colour.
		m_UpColor = m_Sprite.color;
	}
	
	private void OnEnable()
	{
		m_UIItem.OnClick += OnClick;
		m_UIItem.OnDown += OnDown;
		m_UIItem.OnRelease += OnRelease;
	}
	
	private void OnDisable()
	{
		m_UIItem.OnClick -= OnClick;
		m_UIItem.OnDown -= OnDown;
		m_UIItem.OnRelease -= OnRelease;
	}
	
	private void OnDown()
	{
		m_Sprite.color = m_DownColor;
	}
	
	private void OnRelease()
	{
		m_Sprite.color = m_UpColor;
	}
	
	private void OnClick()
	{
		// The colour is reset before the click is forwarded, so the button is no longer tinted
		// when the click is handled.
		m_Sprite.color = m_UpColor;
		GUIController.ButtonClick(this);
		SoundController.ButtonClick();
	}
}
