/*
 * Builds a grid of cell centres for the tutorial level, places the player and target on it, and
 * walks the player along two scripted paths while drawing a trail behind it. Start calls Init,
 * which reads the grid size from Loadmap, fills charPoss through CreateLayout and builds the
 * walls. Update creates the LineRenderer lazily, keeps its last segment stretched from posLine to
 * the player, and turns a drag into a swipe direction: a right swipe starts listpoint1, and a down
 * swipe afterwards starts listpoint2. Each step is a 0.1 s lerp coroutine that calls SetPosLine to
 * add a trail vertex and then starts the next step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Tutorial : MonoBehaviour
{

	/// <summary>
	/// Row and column counts of the loaded level; they size charPoss and set the cell width and
	/// height.
	/// </summary>
	private int r;
	private int c;
	private float width;
	private float height;
	/// <summary>
	/// World-space centre of each grid cell, indexed [row, column]; the hard-coded cells used here
	/// need at least 7 rows and 4 columns.
	/// </summary>
	public Vector2[,] charPoss;
	public GameObject player;
	public GameObject target;
	public Transform mapHolder;
	public GameObject endTut;
	public GameObject hand;
	public GameObject firework;
	public Text text1;
	public Text text2;



	void Start()
	{
		Init(Mode.Tutorial, 1);
	}

	

	public void Init(Mode mode, int lvl)
	{
		Level level = Loadmap.Instance.GetLevel(mode, lvl);
		r = level.getRow();
		c = level.getCol();
		// The grid spans 5.4 by 7.0 world units split evenly, so with 6 columns each cell is 0.9
		// wide.
		width = 5.4f / c;
		height = 7.0f / r;
		float scale = width * 4f / 2.756318f;//4f(table scale on x)/original size
		charPoss = new Vector2[r, c];
		CreateLayout();
		LevelGenerator.GenerateWall(level, mapHolder, wallPrefab);
		// The player starts on cell (6,1), which is also the first trail point and the first
		// waypoint of listpoint1.
		player.transform.position = charPoss[6, 1];
		target.transform.position = charPoss[2, 2];
		posLine = charPoss[6, 1];
	}

	private void CreateLayout()
	{
		for (int i = 0; i < r; i++)
		{
			for (int j = 0; j < c; j++)
			{
				// Column j sets x and row i sets y, each offset by half a cell to reach the
				// centre; with width 0.9, column 1 gets x = 0.45 + 0.9 = 1.35.
				Vector2 charPos = new Vector2(width / 2 + j * width, height / 2 + i * height);
				charPoss[i, j] = charPos;
			}
		}
	}


	//***** Input *****/
	bool isOne = false;
	bool isTwo = false;
	Vector3 startPos = new Vector3();
	Vector3 currentPos = new Vector3();
	[SerializeField]
	private GameObject wallPrefab;
	public GameObject right;
	public GameObject low;
	public Material mat;
	LineRenderer lineRenderer = null;
	Vector3 startVertex = new Vector3();
	public Vector3 posLine = new Vector3();
	/// <summary>
	/// Waypoints are stored as (row, column); listpoint1 ends on (5,3), where listpoint2 begins, so
	/// the second path carries on from the end of the first.
	/// </summary>
	Vector2[] listpoint1 = {
		new Vector2(6f, 1f),
		new Vector2(6f, 2f),
		new Vector2(5f, 2f),
		new Vector2(5f, 3f),
	};
	Vector2[] listpoint2 = {
		new Vector2(5f, 3f),
		new Vector2(4f, 3f),
		new Vector2(3f, 3f),
		new Vector2(3f, 2f),
		new Vector2(2f, 2f),
	};

	/// <summary>
	/// numberLine is the index of the last fixed trail vertex; the vertex after it follows the
	/// player.
	/// </summary>
	int numberLine;
	int vertexCount = 2;

	private bool isMoving;
	void Update()
	{
		// Only the last two vertices are rewritten each frame, so earlier vertices keep the cell
		// they held when they were last written.
		if (lineRenderer == null)
			CreateLine(vertexCount);
		lineRenderer.SetPosition(numberLine, posLine);
		lineRenderer.SetPosition(numberLine + 1, player.transform.position);

		if (Input.GetMouseButtonDown(0))
		{
			startPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		}

		if (Input.GetMouseButton(0))
		{
			if (!isMoving)
			{
				currentPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

				// Only a drag longer than 0.2 world units counts as a swipe; shorter drags keep
				// being measured again while the button is held.
				Vector3 currMove = currentPos - startPos;
				if (Vector3.Magnitude(currMove) > 0.2f)
				{
					// Vector3.Angle gives 0 to 180 from up, and negating it for leftward drags
					// makes it signed: a drag of (0.5, 0) gives 90 (right) and a drag of (0, -0.5)
					// gives 180 (down). Up and left swipes do nothing.
					var angle = Vector3.Angle(currMove, Vector3.up);
					if (currMove.x < 0) angle *= -1;


					if (angle > -45 && angle <= 45) { }

					else if (angle > 45 && angle <= 135)//Right
					{
						// The right swipe is accepted once, before any other path; isMoving blocks
						// further swipes until the coroutine chain clears it.
						if (isOne == false && !isTwo)
						{
							isOne = true;
							isMoving = true;
							Move1(0);
							SoundManager.Instance.PlaySFX(SFX.swipe);
						}
					}
					else if (angle <= -45 && angle > -135) { }

					else if (angle <= -135 || angle > 135) //Down
					{
						// Down is accepted only after the first path; the second path's end never
						// clears isMoving, so no swipe is read after it.
						if (isOne == true && !isTwo)
						{
							isTwo = true;
							isMoving = true;
							Move2(0);
							SoundManager.Instance.PlaySFX(SFX.swipe);
						}
					}
				}
			}


		}
	}
	/// <summary>
	/// Called after each step: the reached cell becomes the new fixed vertex and one vertex is
	/// added for the player, e.g. going from 2 vertices (start, player) to 3 (start, cell, player).
	/// </summary>
	public void SetPosLine(Vector3 pos)
	{
		numberLine++;
		posLine = pos;
		vertexCount++;
		lineRenderer.SetVertexCount(vertexCount);
		lineRenderer.SetPosition(numberLine + 1, player.transform.position);
	}

	void CreateLine(int vertexCount)
	{
		lineRenderer = new GameObject("Line").AddComponent<LineRenderer>();
		lineRenderer.transform.SetParent(gameObject.transform);
		lineRenderer.sortingLayerName = "Default";
		lineRenderer.sortingOrder = 3;
		lineRenderer.material = mat;
		lineRenderer.SetVertexCount(vertexCount);
		lineRenderer.SetWidth(0.15f, 0.15f);
		lineRenderer.useWorldSpace = true;
	}
	private void Move1(int i)
	{
		right.SetActive(false);
		low.SetActive(false);
		text1.gameObject.SetActive(false);
		// Moves from waypoint i to i+1 by starting a coroutine, and that coroutine calls Move1
		// again for the next pair.
		StartCoroutine(Move1Object(charPoss[(int)listpoint1[i].x, (int)listpoint1[i].y], charPoss[(int)listpoint1[i + 1].x, (int)listpoint1[i + 1].y], i));
	}
	private void Move2(int i)
	{
		right.SetActive(false);
		low.SetActive(false);
		StartCoroutine(Move2Object(charPoss[(int)listpoint2[i].x, (int)listpoint2[i].y], charPoss[(int)listpoint2[i + 1].x, (int)listpoint2[i + 1].y], i));
	}
	IEnumerator Move1Object(Vector3 source, Vector3 target, int i)
	{
		Debug.Log(0);
		float startTime = Time.time; // Time.time contains current frame time, so remember starting point
		float duration = 0.1f;
		// The lerp fraction rises from 0 toward 1 over 0.1 s; the loop stops short of 1, so the
		// position is snapped to the target afterwards.
		while (Time.time < startTime + duration)
		{ // until duration passed
			player.transform.position = Vector3.Lerp(source, target, (Time.time - startTime) / duration); // lerp from A to B over duration
			yield return null; // wait for next frame
		}
		player.transform.position = target;
		SetPosLine(target);
		i++;
		// Four waypoints make three steps; after the last one the arrows and the second hint come
		// back and swiping is re-enabled.
		if (i < listpoint1.Length - 1)
			Move1(i);
		else
		{
			right.SetActive(true);
			low.SetActive(true);
			text2.gameObject.SetActive(true);
			hand.GetComponent<Animator>().SetTrigger("State2");
			isMoving = false;
		}

	}
	IEnumerator Move2Object(Vector3 source, Vector3 target, int i)
	{
		Debug.Log(0);
		float startTime = Time.time; // Time.time contains current frame time, so remember starting point
		float duration = 0.1f;
		while (Time.time < startTime + duration)
		{ // until duration passed
			player.transform.position = Vector3.Lerp(source, target, (Time.time - startTime) / duration); // lerp from A to B over duration
			yield return null; // wait for next frame
		}
		player.transform.position = target;
		SetPosLine(target);
		i++;
		// Five waypoints make four steps; the last one ends the tutorial with the end panel,
		// fireworks and the win sound.
		if (i < listpoint2.Length - 1)
			Move2(i);
		else
		{
			endTut.SetActive(true);
			firework.SetActive(true);
			SoundManager.Instance.PlaySFX(SFX.win);
		}

	}

	public void PlayGame()
	{
		SoundManager.Instance.PlaySFX(SFX.clickSFX);
		UnityEngine.SceneManagement.SceneManager.LoadScene("Loading");
	}
}
