using UnityEngine;

public class PlayerController : MonoBehaviour
{
	// Half the road's width of 24; the car is kept within it.
	private const float m_HalfRoadWidth = 12.0f;

	/// <summary>
	/// Speed along the road, indexed by difficulty 0..2.
	/// </summary>
	public float[] m_Speeds;
	public float m_SteeringSpeed;
	public Transform m_Camera;

	private static PlayerController s_Instance;

	private bool m_Running;
	private float m_Speed;
	// Sideways offset from the road's centre line; the right lane's centre is 6.
	private float m_Offset;

	public static void NewGame(int difficulty)
	{
		s_Instance._NewGame(difficulty);
	}

	public static void GameOver()
	{
		s_Instance.m_Running = false;
	}

	public static void PauseGame()
	{
		s_Instance.m_Running = false;
	}

	public static void ResumeGame()
	{
		s_Instance.m_Running = true;
	}

	public static void EndGame()
	{
		s_Instance.m_Running = false;
		s_Instance.gameObject.SetActive(false);
	}

	private void Awake()
	{
		s_Instance = this;
		// The car starts hidden, and NewGame shows it.
		gameObject.SetActive(false);
	}

	private void _NewGame(int difficulty)
	{
		m_Speed = m_Speeds[difficulty];
		m_Offset = 6.0f;
		gameObject.SetActive(true);
		m_Running = true;
	}

	private void Update()
	{
		if (!m_Running || !TrackController.IsActive())
		{
			return;
		}
		TrackController.Move(m_Speed * Time.deltaTime);
		m_Offset = Mathf.Clamp(m_Offset + Input.acceleration.x * m_SteeringSpeed * Time.deltaTime, -m_HalfRoadWidth, m_HalfRoadWidth);

		Vector3 dir = TrackController.GetDirection();
		Vector3 right = Vector3.Cross(Vector3.back, dir).normalized;
		transform.position = TrackController.GetPosition() + m_Offset * right;
		transform.rotation = UtilFuncs.LookAt2D(dir);

		m_Camera.position = TrackController.GetCamPosition();
		m_Camera.rotation = UtilFuncs.LookAt2D(TrackController.GetCamDirPosition() - m_Camera.position);
	}

	private void OnCollisionEnter2D(Collision2D clsn)
	{
		if (clsn.gameObject.GetComponent<BlockCarController>() != null)
		{
			GameController.GameOver();
		}
	}
}
