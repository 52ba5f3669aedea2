// Stand-in for the 2D Toolkit plug-in: sprites, sliced sprites, text meshes and UI items as plain
// holders of what the game sets. Nothing is drawn; the host program taps UI items.
using System;
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public Vector3 scale = new Vector3(1, 1, 1);
	public Color color = Color.white;

	public string spriteName { get; private set; }

	public void SetSprite(string name)
	{
		spriteName = name;
	}
}

public class tk2dSlicedSprite : MonoBehaviour
{
	public Color color = Color.white;
	public Vector2 dimensions;
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = string.Empty;
}

public class tk2dUIItem : MonoBehaviour
{
	public event Action OnDown;
	public event Action OnRelease;
	public event Action OnClick;

	// A tap from the host: pressed, released, clicked.
	public void Tap()
	{
		OnDown?.Invoke();
		OnRelease?.Invoke();
		OnClick?.Invoke();
	}
}
