/*
 * Builds one obstacle car from a random numbered sprite and its matching shadow. The sprites are
 * flipped when the car is on the left, and the car gets a random tint. It destroys itself once the
 * track distance reaches the value given to it. Each frame the shadow is kept at a fixed offset
 * from the car, and on a collision the car switches to its crash sprite. SetParameters must run
 * first, because it caches the sprite that the collision handler uses.
 */
using UnityEngine;

public class BlockCarController : MonoBehaviour
{
	private const int m_BlockCarCount = 31;
	
	public tk2dSprite m_ShadowSprite;
	
	private float m_DestroyDistance;
	private int m_CarIndex;
	private tk2dSprite m_Sprite;

	public void SetParameters(float destdist, bool left)
	{
		// The integer Random.Range excludes its upper bound, so the index runs from 1 to 31.
		m_CarIndex = Random.Range(1, m_BlockCarCount+1);
		m_DestroyDistance = destdist;
		m_Sprite = GetComponent<tk2dSprite>();
		// The index is zero-padded to two digits, so 7 gives "Car_07" and "CarShadow_07".
		m_Sprite.SetSprite(string.Format("Car_{0:00}", m_CarIndex));
		m_ShadowSprite.SetSprite(string.Format("CarShadow_{0:00}", m_CarIndex));
		if (left)
		{
			// A y scale of -1 mirrors the car and its shadow vertically.
			m_Sprite.scale = new Vector3(1.0f, -1.0f, 1.0f);
			m_ShadowSprite.scale = new Vector3(1.0f, -1.0f, 1.0f);
		}
		m_Sprite.color = GenerateColor();
	}
	
	private Color GenerateColor()
	{
		// Gives 0 to 13, so every value matches a case: seven full-strength colours and seven
		// half-strength ones.
		int rand = Random.Range(0, 14);
		
		switch(rand)
		{
		case 0:
			return new Color(1.0f, 0.0f, 0.0f);
		case 1:
			return new Color(1.0f, 1.0f, 0.0f);
		case 2:
			return new Color(0.0f, 1.0f, 0.0f);
		case 3:
			return new Color(0.0f, 1.0f, 1.0f);
		case 4:
			return new Color(0.0f, 0.0f, 1.0f);
		case 5:
			return new Color(1.0f, 0.0f, 1.0f);
		case 6:
			return new Color(1.0f, 1.0f, 1.0f);
		case 7:
			return new Color(0.5f, 0.0f, 0.0f);
		case 8:
			return new Color(0.5f, 0.5f, 0.0f);
		case 9:
			return new Color(0.0f, 0.5f, 0.0f);
		case 10:
			return new Color(0.0f, 0.5f, 0.5f);
		case 11:
			return new Color(0.0f, 0.0f, 0.5f);
		case 12:
			return new Color(0.5f, 0.0f, 0.5f);
		case 13:
			return new Color(0.5f, 0.5f, 0.5f);
		}

		return Color.white;
	}

	private void Update()
	{
		// The car is removed once the shared track distance reaches the threshold passed in
		// SetParameters.
		if (m_DestroyDistance <= TrackController.distance)
		{
			Destroy(gameObject);
		}
	}
	
	private void LateUpdate()
	{
		// Each of x and y moves by 0.2 × 1.4142 ≈ 0.283, a diagonal offset of about 0.4, and z is
		// raised by 1.
		m_ShadowSprite.transform.position = transform.position + 0.2f*new Vector3(1.4142f, 1.4142f, 0) + Vector3.forward;
		m_ShadowSprite.transform.rotation = transform.rotation;
	}
	
	void OnCollisionEnter2D(Collision2D clsn)
	{
		// The crash sprite keeps the car's index, so the wreck matches the car that was shown.
		m_Sprite.SetSprite(string.Format("CarCrash_{0:00}", m_CarIndex));
	}
}
