/*
 * Builds and drives an endless looping road: 24 spline points are placed on a rough circle around
 * the origin, each spline segment gets its own road mesh, and Move advances a lead iterator along
 * the spline. Three more iterators are kept at fixed offsets ahead of it, and the one 75 units
 * ahead marks where cars and roadside objects are spawned into the level container. When the lead
 * iterator enters segment 6 or 18, the half of the loop it is not in gets new random points and
 * its meshes are rebuilt, so the road keeps changing ahead. Public access goes through static
 * methods on the single instance set in Awake, so Awake must run before any of them.
 */
using UnityEngine;

public class TrackController : MonoBehaviour
{

	/// <summary>
	/// Number of spline points, segments and meshes; the halves of 12 points and the regeneration
	/// triggers at segments 6 and 18 in _Move are derived from it.
	/// </summary>
	const int m_SegCnt = 24;

	public Material m_RoadMaterial;
	public Transform m_LevelContainer;
	public GameObject m_CarPrefab;
	public GameObject m_SideObjectPrefab;

	/// <summary>
	/// Set in Awake; every static method reads through it, so each throws if called before Awake.
	/// </summary>
	static TrackController s_Instance;

	UniSplineComponent m_UniSpline;

	/// <summary>
	/// m_Iterator1 is the player's position; _Move keeps m_Iterator2, m_Iterator3 and m_Iterator4
	/// at its offset plus 3, 25 and 75.
	/// </summary>
	BaseSpline.SplineIterator m_Iterator1;
	BaseSpline.SplineIterator m_Iterator2;
	BaseSpline.SplineIterator m_Iterator3;
	BaseSpline.SplineIterator m_Iterator4;

	/// <summary>
	/// Segment m_Iterator1 was in at the last _Move, so the regeneration check fires once per
	/// segment change.
	/// </summary>
	int m_SegIndex;

	int m_BlockIdx;
	int m_SideObjectIdx;

	/// <summary>
	/// Right-side spawn pattern: spawns left in the current pattern, pattern type (0 is a gap, 1 to
	/// 4 are car layouts) and a parity counter that alternates lanes for type 2. The left fields
	/// work the same way.
	/// </summary>
	int m_RightSeqLength;
	int m_RightBlockType;
	int m_RightCheckers;
	int m_LeftSeqLength;
	int m_LeftBlockType;
	int m_LeftCheckers;

	/// <summary>
	/// 0 or 1, chosen in _NewGame; 1 negates the angle so the points run the other way around the
	/// circle.
	/// </summary>
	int m_LoopDirection;
	/// <summary>
	/// Random-walk value clamped to -4..4 that shrinks or widens the radius of each new point.
	/// </summary>
	int m_RadGenPosition;

	Mesh[] m_Meshes;
	GameObject[] m_Renderers;

	#region Runtime Generation Parameters
	float m_Distance = 0;
	/// <summary>
	/// Each wait length counts down by the distance moved; when it reaches zero or below, the
	/// matching spawner runs and sets it again.
	/// </summary>
	float m_RightWaitLength = 0;
	float m_LeftWaitLength = 0;
	float m_SideWaitLength = 0;
	#endregion

	// called before start
	void Awake()
	{
		s_Instance = this;

		// The spline needs its 24 points before GenerateSpline, since that only changes existing
		// points by index.
		m_UniSpline = gameObject.AddComponent<UniSplineComponent> ();
		m_UniSpline.Spline.WrapMode = BaseSpline.SplineWrapMode.Loop;
		m_UniSpline.Spline.ReparamType = BaseSpline.SplineReparamType.Simple;
		m_UniSpline.Spline.StepCount = 16;
		m_UniSpline.Spline.AddPoints (m_SegCnt);
		// m_LoopDirection is still 0 here, so the first loop runs with a positive angle.
		GenerateSpline (-1);

		m_Iterator1 = m_UniSpline.Spline.GetIterator ();
		m_Iterator2 = m_UniSpline.Spline.GetIterator ();
		m_Iterator3 = m_UniSpline.Spline.GetIterator ();
		m_Iterator4 = m_UniSpline.Spline.GetIterator ();

		// One mesh and one child object per segment; GenerateMeshes rewrites these meshes in
		// place, which suits MarkDynamic.
		m_Meshes = new Mesh[m_SegCnt];
		m_Renderers = new GameObject[m_SegCnt];
		for (int i = 0; i < m_SegCnt; i++) {
			m_Meshes [i] = new Mesh ();
			m_Meshes [i].MarkDynamic ();
			m_Meshes [i].name = "TrackMesh_" + i;

			m_Renderers [i] = new GameObject ();
			m_Renderers [i].name = "TrackMesh_" + i;
			m_Renderers [i].transform.parent = transform;
			MeshRenderer mr = m_Renderers [i].AddComponent<MeshRenderer> ();
			mr.sharedMaterial = m_RoadMaterial;
			MeshFilter mf = m_Renderers [i].AddComponent<MeshFilter> ();
			mf.sharedMesh = m_Meshes [i];
		}

		// Meshes sample the built spline, so they are generated after GenerateSpline.
		GenerateMeshes (-1);

		// Stays hidden until NewGame activates it.
		gameObject.SetActive (false);
	}

	// Use this for initialization
	void Start ()
	{
	
	}

	public static void NewGame (int difficulty)
	{
		s_Instance._NewGame (difficulty);
	}

	void _NewGame (int difficulty)
	{
		s_Instance.gameObject.SetActive (true);

		// Chosen before GenerateSpline, which reads it for every point.
		m_LoopDirection = Random.Range (0, 2);

		m_Distance = 0;
		m_RightWaitLength = 0;
		m_LeftWaitLength = 0;
		m_SegIndex = 0;
		m_BlockIdx = 0;
		m_SideObjectIdx = 0;
		m_RightSeqLength = 0;
		m_RightBlockType = 0;
		m_RightCheckers = 0;
		m_LeftSeqLength = 0;
		m_LeftBlockType = 0;
		m_LeftCheckers = 0;

		// Restarting the walk at 0 starts the new loop near radius 200.
		m_RadGenPosition = 0;

		// Only the lead iterator is reset; the other three are placed relative to it on the next
		// Move.
		m_Iterator1.Reset ();

		GenerateSpline (-1);
		GenerateMeshes (-1);
	}

	public static void EndGame ()
	{
		s_Instance._EndGame ();
	}

	void _EndGame ()
	{
		s_Instance.gameObject.SetActive (false);
		// Removes every spawned car and roadside object, since the spawners parent all of them to
		// m_LevelContainer.
		foreach (Transform child in m_LevelContainer) {
			Destroy (child.gameObject);
		}
	}

	public static bool IsActive ()
	{
		// activeSelf reads only this object's own flag, which _NewGame and _EndGame toggle.
		return s_Instance.gameObject.activeSelf;
	}

	void GenerateTrackNode (int idx)
	{
		// 24 total track segments
		// 16 total in gameplay
		// IMPORTANT
		// This code requires at least 6
		// spline points in front of the player
		// to prevent artifacts and rather
		// then 3 would look better

		float loopMult = 1.0f;
		if (m_LoopDirection == 1)
			loopMult = -1.0f;

		// Random.Range with ints excludes the upper bound, so the step is -1, 0 or +1.
		m_RadGenPosition += Random.Range (-1, 2);
		// limit the road range
		if (m_RadGenPosition < -4)
			m_RadGenPosition = -4;
		else if (m_RadGenPosition > 4)
			m_RadGenPosition = 4;

		// Point idx sits at angle idx * 15 degrees (360 / 24) and radius 200 - 12.5 *
		// m_RadGenPosition, so 150 at +4 and 250 at -4. For idx 6 the direction is (0, 1, 0) with
		// loopMult 1 and (0, -1, 0) with loopMult -1.
		Vector3 dir = new Vector3 (Mathf.Cos (loopMult * 2.0f * Mathf.PI / m_SegCnt * idx), Mathf.Sin (loopMult * 2.0f * Mathf.PI / m_SegCnt * idx), 0);
		m_UniSpline.Spline.ChangePoint (idx, (200 - m_RadGenPosition * 12.5f) * dir);
	}

	void GenerateEmptyTrackNode (int idx)
	{
		float loopMult = 1.0f;
		if (m_LoopDirection == 1)
			loopMult = -1.0f;
		
		// Same angle as GenerateTrackNode but at the fixed radius 200, and m_RadGenPosition is
		// left untouched.
		Vector3 dir = new Vector3 (Mathf.Cos (loopMult * 2.0f * Mathf.PI / m_SegCnt * idx), Mathf.Sin (loopMult * 2.0f * Mathf.PI / m_SegCnt * idx), 0);
		m_UniSpline.Spline.ChangePoint (idx, 200 * dir);
	}

	void GenerateSpline (int part)
	{
		int s = 0;
		int e = 0;
		// Parts -1 and 0 regenerate points 0 to 11 and part 1 points 12 to 23; any other value
		// changes no points but still rebuilds the spline.
		switch (part) {
		case -1:
			s = 0;
			e = 12;
			break;
		case 0:
			s = 0;
			e = 12;
			break;
		case 1:
			s = 12;
			e = m_SegCnt;
			break;
		default:
			break;
		}

		for (int i = s; i < e; i++)
			GenerateTrackNode (i);

		// we need this for circular iteration in meshes
		if (part == -1) {
			s = 12;
			e = m_SegCnt;
			for (int i = s; i < e; i++)
				GenerateEmptyTrackNode (i);
		}

		m_UniSpline.Spline.Build ();
	}

	void GenerateMeshes (int part)
	{
		int s = 0;
		int e = 0;
		// Each range reaches two segments past the changed half and is wrapped below: part -1
		// covers -2..25 (segments 22, 23, 0 and 1 twice), part 0 covers 22, 23 and 0..13, and part
		// 1 covers 10..23, 0 and 1.
		switch (part) {
		case -1:
			s = -2;
			e = m_SegCnt + 2;
			break;
		case 0:
			s = -2;
			e = m_SegCnt / 2 + 2;
			break;
		case 1:
			s = m_SegCnt / 2 - 2;
			e = m_SegCnt + 2;
			break;
		default:
			break;
		}

		// Road width equals m_SegCnt, 24 units, so each edge lies 12 units from the spline.
		float roadWidth = m_SegCnt;

		BaseSpline.SplineIterator it = m_UniSpline.Spline.GetIterator ();
		BaseSpline.SplineIterator it2 = m_UniSpline.Spline.GetIterator ();

		for (int level = s; level < e; level++) {
			int idx = UtilFuncs.WrapIndex (level, 0, m_SegCnt - 1);
			m_Meshes [idx].Clear ();

			float len = it.GetSegmentLength (idx);
			// One quad per unit of length, rounded up: a 10.3-unit segment gives 11 steps of about
			// 0.936 and 66 vertices.
			int steps = Mathf.CeilToInt (len);
			int c1 = 0;
			int c2 = 0;
			// Each quad uses six unshared vertices, so the vertex, UV and index arrays are the
			// same size and each index equals its vertex position.
			Vector3[] vertices = new Vector3[steps * 2 * 3];
			Vector2[] UVs = new Vector2[steps * 2 * 3];
			int[] indicies = new int[steps * 2 * 3];
			float step = len / steps;

			// it2 starts one step ahead of it, so each quad spans from it to it2 and the last one
			// ends at the segment length.
			it.SetSegment (idx);
			it2.SetSegment (idx);
			it2.Iterate (step);
			for (int j = 0; j < steps; j++) {
				Vector3 pos1 = it.GetPosition ();
				Vector3 dir1 = it.GetTangent ();
				// Cross(back, t) for t = (x, y, 0) is (y, -x, 0), the tangent turned a quarter
				// turn in the XY plane; this side vector is the + side used for the right lanes
				// and the camera.
				Vector3 p1 = Vector3.Cross (Vector3.back, dir1).normalized;
				Vector3 pos2 = it2.GetPosition ();
				Vector3 dir2 = it2.GetTangent ();
				Vector3 p2 = Vector3.Cross (Vector3.back, dir2).normalized;

				// Two triangles per step: u is 1 on the + side and 0 on the - side, and v is 0 at
				// it and 1 at it2, so the texture repeats once per step. Every vertex is raised 2
				// along Vector3.forward.
				vertices [c1] = pos1 + 0.5f * roadWidth * p1 + 2 * Vector3.forward;
				UVs [c1] = new Vector2 (1.0f, 0);
				indicies [c2] = c1;
				c1++;
				c2++;
				vertices [c1] = pos1 - 0.5f * roadWidth * p1 + 2 * Vector3.forward;
				UVs [c1] = new Vector2 (0, 0);
				indicies [c2] = c1;
				c1++;
				c2++;
				vertices [c1] = pos2 - 0.5f * roadWidth * p2 + 2 * Vector3.forward;
				UVs [c1] = new Vector2 (0, 1);
				indicies [c2] = c1;
				c1++;
				c2++;
				vertices [c1] = pos1 + 0.5f * roadWidth * p1 + 2 * Vector3.forward;
				UVs [c1] = new Vector2 (1, 0);
				indicies [c2] = c1;
				c1++;
				c2++;
				vertices [c1] = pos2 - 0.5f * roadWidth * p2 + 2 * Vector3.forward;
				UVs [c1] = new Vector2 (0, 1);
				indicies [c2] = c1;
				c1++;
				c2++;
				vertices [c1] = pos2 + 0.5f * roadWidth * p2 + 2 * Vector3.forward;
				UVs [c1] = new Vector2 (1, 1);
				indicies [c2] = c1;
				c1++;
				c2++;

				it.Iterate (step);
				it2.Iterate (step);
			}
			m_Meshes [idx].vertices = vertices;
			m_Meshes [idx].triangles = indicies;
			m_Meshes [idx].uv = UVs;

			m_Meshes [idx].Optimize ();
			m_Meshes [idx].RecalculateNormals ();
			m_Meshes [idx].RecalculateBounds ();
		}
	}

	void GenerateBlocksRight ()
	{
		Vector3 pos = m_Iterator4.GetPosition ();
		Vector3 dir1 = m_Iterator4.GetTangent ().normalized;
		Vector3 dir2 = Vector3.Cross (Vector3.back, dir1).normalized;
		GameObject go;
		BlockCarController bc;
		BoxCollider2D bcol1;
		BoxCollider2D bcol2;

		float maxy = 0;

		// When a pattern is used up, a car pattern is followed by a gap of 1 or 2 spawns, and a
		// gap is followed by car type 1..4 lasting 1..5 spawns; type 2 also picks its starting
		// lane parity. At game start the type and length are 0, so the first pattern has cars.
		if (m_RightSeqLength == 0) {
			if (m_RightBlockType != 0) {
				m_RightBlockType = 0;
				m_RightSeqLength = Random.Range (1, 3);
			} else {
				m_RightBlockType = Random.Range (1, 5);
				m_RightSeqLength = Random.Range (1, 6);
				if (m_RightBlockType == 2)
					m_RightCheckers = Random.Range (0, 2);
			}
		}

		// Counts this spawn, so a length of 3 set above gives three calls in this pattern before
		// the next roll.
		m_RightSeqLength--;
		// Cars go at 6 plus or minus an offset along the side vector from the point 75 ahead: type
		// 1 puts two cars at 2.5 and 9.5, type 2 alternates between those lanes, type 3 puts one
		// at 4 and type 4 one at 8.
		switch (m_RightBlockType) {
		case 0:
			// A gap spawns nothing and waits 7 + 5 = 12 units.
			maxy = 7;
			break;
		case 1:
			go = (GameObject)Instantiate (m_CarPrefab, pos + 6 * dir2 - 3.5f * dir2, UtilFuncs.LookAt2D (dir1));
			go.transform.parent = m_LevelContainer;
			go.name = m_CarPrefab.name + "_" + m_BlockIdx++;
			bc = go.GetComponent<BlockCarController> ();
			bc.SetParameters (m_Distance + 100, false);
			bcol1 = go.GetComponent<BoxCollider2D> ();
			go = (GameObject)Instantiate (m_CarPrefab, pos + 6 * dir2 + 3.5f * dir2, UtilFuncs.LookAt2D (dir1));
			go.transform.parent = m_LevelContainer;
			go.name = m_CarPrefab.name + "_" + m_BlockIdx++;
			bc = go.GetComponent<BlockCarController> ();
			bc.SetParameters (m_Distance + 100, false);
			bcol2 = go.GetComponent<BoxCollider2D> ();

			// The taller collider of the pair sets the spacing to the next spawn.
			maxy = Mathf.Max (bcol1.size.y, bcol2.size.y);
			break;
		case 2:
			if (m_RightCheckers % 2 == 0) {
				go = (GameObject)Instantiate (m_CarPrefab, pos + 6 * dir2 - 3.5f * dir2, UtilFuncs.LookAt2D (dir1));
				go.transform.parent = m_LevelContainer;
				go.name = m_CarPrefab.name + "_" + m_BlockIdx++;
				bc = go.GetComponent<BlockCarController> ();
				bc.SetParameters (m_Distance + 100, false);
				bcol1 = go.GetComponent<BoxCollider2D> ();
			} else {
				go = (GameObject)Instantiate (m_CarPrefab, pos + 6 * dir2 + 3.5f * dir2, UtilFuncs.LookAt2D (dir1));
				go.transform.parent = m_LevelContainer;
				go.name = m_CarPrefab.name + "_" + m_BlockIdx++;
				bc = go.GetComponent<BlockCarController> ();
				bc.SetParameters (m_Distance + 100, false);
				bcol1 = go.GetComponent<BoxCollider2D> ();
			}

			maxy = bcol1.size.y;
			m_RightCheckers++;
			break;
		case 3:
			go = (GameObject)Instantiate (m_CarPrefab, pos + 6 * dir2 - 2 * dir2, UtilFuncs.LookAt2D (dir1));
			go.transform.parent = m_LevelContainer;
			go.name = m_CarPrefab.name + "_" + m_BlockIdx++;
			bc = go.GetComponent<BlockCarController> ();
			bc.SetParameters (m_Distance + 100, false);
			bcol1 = go.GetComponent<BoxCollider2D> ();

			maxy = bcol1.size.y;
			break;
		case 4:
			go = (GameObject)Instantiate (m_CarPrefab, pos + 6 * dir2 + 2 * dir2, UtilFuncs.LookAt2D (dir1));
			go.transform.parent = m_LevelContainer;
			go.name = m_CarPrefab.name + "_" + m_BlockIdx++;
			bc = go.GetComponent<BlockCarController> ();
			bc.SetParameters (m_Distance + 100, false);
			bcol1 = go.GetComponent<BoxCollider2D> ();

			maxy = bcol1.size.y;
			break;

		default:
			break;
		}

		m_RightWaitLength = maxy + 5;
	}

	void GenerateBlocksLeft ()
	{
		Vector3 pos = m_Iterator4.GetPosition ();
		Vector3 dir1 = m_Iterator4.GetTangent ().normalized;
		Vector3 dir2 = Vector3.Cross (Vector3.back, dir1).normalized;
		GameObject go;
		BlockCarController bc;
		BoxCollider2D bcol1;
		BoxCollider2D bcol2;
		float maxy = 0;

		// Same pattern choice as GenerateBlocksRight, but on the - side with lanes at -8 and -4,
		// cars flagged true, and a spacing of height plus 4 (a gap waits 11).
		if (m_LeftSeqLength == 0) {
			if (m_LeftBlockType != 0) {
				m_LeftBlockType = 0;
				m_LeftSeqLength = Random.Range (1, 3);
			} else {
				m_LeftBlockType = Random.Range (1, 5);
				m_LeftSeqLength = Random.Range (1, 6);
				if (m_LeftBlockType == 2)
					m_LeftCheckers = Random.Range (0, 2);
			}
		}

		m_LeftSeqLength--;
		switch (m_LeftBlockType) {
		case 0:
			maxy = 7;
			break;
		case 1:
			go = (GameObject)Instantiate (m_CarPrefab, pos - 6 * dir2 - 2 * dir2, UtilFuncs.LookAt2D (dir1));
			go.transform.parent = m_LevelContainer;
			go.name = m_CarPrefab.name + "_" + m_BlockIdx++;
			bc = go.GetComponent<BlockCarController> ();
			bc.SetParameters (m_Distance + 100, true);
			bcol1 = go.GetComponent<BoxCollider2D> ();
			go = (GameObject)Instantiate (m_CarPrefab, pos - 6 * dir2 + 2 * dir2, UtilFuncs.LookAt2D (dir1));
			go.transform.parent = m_LevelContainer;
			go.name = m_CarPrefab.name + "_" + m_BlockIdx++;
			bc = go.GetComponent<BlockCarController> ();
			bc.SetParameters (m_Distance + 100, true);
			bcol2 = go.GetComponent<BoxCollider2D> ();

			maxy = Mathf.Max (bcol1.size.y, bcol2.size.y);
			break;
		case 2:
			if (m_LeftCheckers % 2 == 0) {
				go = (GameObject)Instantiate (m_CarPrefab, pos - 6 * dir2 - 2 * dir2, UtilFuncs.LookAt2D (dir1));
				go.transform.parent = m_LevelContainer;
				go.name = m_CarPrefab.name + "_" + m_BlockIdx++;
				bc = go.GetComponent<BlockCarController> ();
				bc.SetParameters (m_Distance + 100, true);
				bcol1 = go.GetComponent<BoxCollider2D> ();
			} else {
				go = (GameObject)Instantiate (m_CarPrefab, pos - 6 * dir2 + 2 * dir2, UtilFuncs.LookAt2D (dir1));
				go.transform.parent = m_LevelContainer;
				go.name = m_CarPrefab.name + "_" + m_BlockIdx++;
				bc = go.GetComponent<BlockCarController> ();
				bc.SetParameters (m_Distance + 100, true);
				bcol1 = go.GetComponent<BoxCollider2D> ();
			}

			maxy = bcol1.size.y;
			m_LeftCheckers++;
			break;
		case 3:
			go = (GameObject)Instantiate (m_CarPrefab, pos - 6 * dir2 - 2 * dir2, UtilFuncs.LookAt2D (dir1));
			go.transform.parent = m_LevelContainer;
			go.name = m_CarPrefab.name + "_" + m_BlockIdx++;
			bc = go.GetComponent<BlockCarController> ();
			bc.SetParameters (m_Distance + 100, true);
			bcol1 = go.GetComponent<BoxCollider2D> ();

			maxy = bcol1.size.y;
			break;
		case 4:
			go = (GameObject)Instantiate (m_CarPrefab, pos - 6 * dir2 + 2 * dir2, UtilFuncs.LookAt2D (dir1));
			go.transform.parent = m_LevelContainer;
			go.name = m_CarPrefab.name + "_" + m_BlockIdx++;
			bc = go.GetComponent<BlockCarController> ();
			bc.SetParameters (m_Distance + 100, true);
			bcol1 = go.GetComponent<BoxCollider2D> ();

			maxy = bcol1.size.y;
			break;

		default:
			break;
		}

		m_LeftWaitLength = maxy + 4;
	}

	void GenerateRoadSide ()
	{
		Vector3 pos = m_Iterator4.GetPosition ();
		Vector3 dir1 = m_Iterator4.GetTangent ().normalized;
		Vector3 dir2 = Vector3.Cross (Vector3.back, dir1).normalized;

		GameObject go;
		SideObjectController soc;

		// Placed 14 to 19 units out on the + side, beyond the right lanes.
		go = (GameObject)Instantiate (m_SideObjectPrefab, pos + 14 * dir2 + Random.Range (0f, 5f) * dir2, UtilFuncs.LookAt2D (dir1));
		go.transform.parent = m_LevelContainer;
		go.name = m_SideObjectPrefab.name + "_" + m_SideObjectIdx++;
		soc = go.GetComponent<SideObjectController> ();
		soc.SetParameters (m_Distance + 100);

		// Integer Random.Range excludes the top, so the next object comes after 5 to 15 units.
		m_SideWaitLength = Random.Range (5, 16);
	}

	public static void Move (float len)
	{
		s_Instance._Move (len);
	}

	void _Move (float len)
	{

		m_Distance += len;
		m_Iterator1.Iterate (len);
		// The followers are set from the lead's new offset on each call rather than iterated, so
		// they never drift from it.
		m_Iterator2.SetOffset (m_Iterator1.GetOffset () + 3);
		m_Iterator3.SetOffset (m_Iterator1.GetOffset () + 25);
		m_Iterator4.SetOffset (m_Iterator1.GetOffset () + 75);

		#region on the right
		m_RightWaitLength -= len;
		// Each side spawns at most once per call, however large len is, because the spawner
		// overwrites any leftover negative wait.
		if (m_RightWaitLength <= 0) {
			GenerateBlocksRight ();
		}
		#endregion

		#region on the left
		m_LeftWaitLength -= len;
		if (m_LeftWaitLength <= 0) {
			GenerateBlocksLeft ();
		}
		#endregion

		#region on the sides (lake, trees, ...)
		m_SideWaitLength -= len;
		if (m_SideWaitLength <= 0) {
			GenerateRoadSide ();
		}
		#endregion

		int idx = m_Iterator1.GetSegment ();
		if (idx != m_SegIndex) {
			m_SegIndex = idx;
			// Entering segment 6 rebuilds points 12..23 while the player is in the other half, and
			// entering segment 18 rebuilds points 0..11.
			if (m_SegIndex == m_SegCnt / 4) {         
				GenerateSpline (1);
				GenerateMeshes (1);
			} else if (m_SegIndex == 3 * m_SegCnt / 4) {         
				GenerateSpline (0);
				GenerateMeshes (0);
			}
		
		}
	}

	public static Vector3 GetPosition ()
	{
		return s_Instance.m_Iterator1.GetPosition ();
	}

	public static Vector3 GetCamPosition ()
	{
		Vector3 pos = s_Instance.m_Iterator1.GetPosition ();
		Vector3 dir = s_Instance.m_Iterator1.GetTangent ();
		Vector3 r = Vector3.Cross (Vector3.back, dir).normalized;

		// 6 units along the side vector is the middle of the right lanes at 2.5 and 9.5.
		return pos + r * 6.0f;
	}

	// for idle camera rot
	public static Vector3 GetCamDirPosition ()
	{
		// Same offset as GetCamPosition, but taken 25 units ahead through m_Iterator3.
		Vector3 pos = s_Instance.m_Iterator3.GetPosition ();
		Vector3 dir = s_Instance.m_Iterator3.GetTangent ();
		Vector3 r = Vector3.Cross (Vector3.back, dir).normalized;

		return pos + r * 6.0f;
	}

	public static Vector3 GetDirection ()
	{
		return s_Instance.m_Iterator1.GetTangent ();
	}

	public static float distance {
		get {
			// Total of every len passed to Move since the last NewGame.
			return s_Instance.m_Distance;
		}
	}
}
