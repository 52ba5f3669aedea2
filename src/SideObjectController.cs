/*
 * Destroys its object on the first Update where the track distance reaches the set distance.
 */
using UnityEngine;

public class SideObjectController : MonoBehaviour
{
	private float m_DestroyDistance;

	public void SetParameters(float destdist)
	{
		m_DestroyDistance = destdist;
	}

	private void Update()
	{
		if (m_DestroyDistance <= TrackController.distance)
		{
			Destroy(gameObject);
		}
	}
}
