/*
 * Slides a 30-point window along a precomputed cubic Hermite curve on a LineRenderer that hangs
 * under the dialog manager's camera. A public SetUp fills the points array and starts the timer.
 * Update advances the window each frame. When time runs out, Update calls onFinish and restarts
 * with the serialized time.
 */
using UnityEngine;
using System;
using Ixvorio.GProject.Client.Models;

/// <summary>
/// 演出用スクリプト
/// </summary>
public class SkillDialogLineEffect : MonoBehaviour
{
	[SerializeField]
	private GameObject SkillListDialog;

	[SerializeField]
	private Vector3[] points = new Vector3[50];

	[SerializeField]
	private float time;

	[SerializeField]
	private LineRenderer line;

	[SerializeField]
	private Vector3 deptPosition;

	[SerializeField]
	private Vector3 destPosition;

	[SerializeField]
	private Vector3 deptVector;

	[SerializeField]
	private Vector3 destVector;

	[SerializeField]
	private OnFinish onFinish;

	[SerializeField]
	private Color[] colors;

	private bool isOnDrowing = false;
	private float drawTime;
	private float drawTimer = 0f;

	public delegate void OnFinish();

	public void Awake()
	{
	}

	public void Start()
	{
		// Only one copy lives under the camera: if a child named skillDialogLine already exists,
		// this object destroys itself instead.
		GameObject dm = GameObject.Find("dialogManager");
		Camera cam = dm.GetComponentInChildren<Camera>();
		Transform sd = cam.transform.FindChild("skillDialogLine");

		if (sd != null)
		{
			UnityEngine.Object.Destroy(this.gameObject);
			return;
		}

		this.gameObject.transform.parent = cam.transform;
		this.gameObject.SetActive(false);
		line.renderer.material.renderQueue = 3101;
	}

	public void Update()
	{
		this.gameObject.SetActive(SkillListDialog.activeSelf);

		if (isOnDrowing && drawTimer < drawTime)
		{
			drawTimer += Time.deltaTime;
			// Progress maps to a start index: at halfway (0.5) c is 50 and idx is 25.
			float c = (drawTimer / drawTime) * 100;
			int idx = (int)(c * 0.5f);
			UpdatePoints(idx);

			if (drawTimer >= drawTime)
			{
				this.gameObject.SetActive(false);
				isOnDrowing = false;

				if (onFinish != null)
				{
					onFinish();
				}

				// Restarts straight away, so the sweep keeps looping.
				SetUp();
				drawTimer = 0f;
			}
		}
	}

	public void SetUp(float time, int monsterIdx, Vector3 destPos, Vector3 deptVec, Vector3 destVec)
	{
		this.gameObject.SetActive(true);
		destPosition = destPos;
		deptVector = deptVec;
		destVector = destVec;
		SetPoints(deptPosition, destPos, deptVec, destVec);
		isOnDrowing = true;
		drawTime = time;
		drawTimer = 0f;
	}

	public void SetUp(Vector3 pos)
	{
		line.SetColors(colors[0], colors[0]);
		line.SetWidth(0.01f, 0.01f);
		deptPosition = pos;
		// The departure point sits 70 units right of pos; destination and tangents keep their
		// stored values.
		deptPosition.x += 70f;
		this.gameObject.SetActive(true);
		SetPoints(deptPosition, destPosition, deptVector, destVector);
		isOnDrowing = true;
		drawTime = time;
		drawTimer = 0f;
	}

	private void SetUp()
	{
		this.gameObject.SetActive(true);
		isOnDrowing = true;
		drawTime = time;
		drawTimer = 0f;
	}

	private void UpdatePoints(int idx)
	{
		int c = 0;
		// Writes up to 30 points into line positions 0 to 29; near the array end the loop stops
		// early and higher positions keep earlier values.
		for (int i = idx; i < (30 + idx); i++)
		{
			if (i >= points.Length)
			{
				break;
			}
			line.SetPosition(c, points[i]);
			c++;
		}
	}

	private void SetPoints(Vector3 deptPos, Vector3 destPos, Vector3 deptVec, Vector3 destVec)
	{
		for (int i = 0; i < points.Length; i++)
		{
			// n runs from 1/Length up to exactly 1, so the last point equals destPos.
			float n = (i + 1f) * (1f / points.Length);
			float[] mixValues = { n * n * n, n * n, n };

			// Hermite form with end points deptPos and destPos and tangents deptVec and destVec;
			// only x and y are curved.
			points[i].x
			= (2f * deptPos.x + deptVec.x - 2f * destPos.x + destVec.x) * mixValues[0]
			+ (-3f * deptPos.x -2f * deptVec.x + 3f * destPos.x - destVec.x) * mixValues[1]
			+ (deptVec.x) * mixValues[2]
			+ (deptPos.x);

			points[i].y
			= (2f * deptPos.y + deptVec.y - 2f * destPos.y + destVec.y) * mixValues[0]
			+ (-3f * deptPos.y - 2f * deptVec.y + 3f * destPos.y - destVec.y) * mixValues[1]
			+ (deptVec.y) * mixValues[2]
			+ (deptPos.y);

			points[i].z = 200f;
		}
	}

	public void SetOnFinish(OnFinish o)
	{
		onFinish = o;
	}
}
