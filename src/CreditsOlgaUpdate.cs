/*
 * Swings an object between random left and right waypoints. Each leg aims at a random waypoint on
 * the opposite side and moves the pivot toward it at 2 units per second. On arrival it picks a
 * point on that side, and the pivot jumps there when the next leg starts. On top of the movement,
 * the pivot bobs vertically by a small sine term and the object rocks around z by a random angle
 * drawn at the start of each leg.
 */
using System;
using UnityEngine;

public class CreditsOlgaUpdate : MonoBehaviour
{
	private Vector3 m_RandomPosition = Vector3.zero;

	public Transform m_PivotPOS;

	private bool m_SwitchDirection;

	private int m_SwitchSign = 1;

	private int m_MoveToIndex = -1;

	private float OlgaYTimer;

	private Vector3 m_updatePOS = Vector3.zero;

	private float m_pingResult;

	private float m_angle;

	private bool m_OnLeft = true;

	/// <summary>
	/// Both arrays need five entries, because every index comes from Random.Range(0, 5).
	/// </summary>
	public Transform[] m_LeftPositions = new Transform[5];

	public Transform[] m_RightPositions = new Transform[5];

	private void Start()
	{
		this.m_RandomPosition = this.m_LeftPositions[UnityEngine.Random.Range(0, 5)].transform.position;
		this.m_updatePOS = this.m_PivotPOS.position;
	}

	private void Update()
	{
		if (this.m_SwitchDirection)
		{
			this.OlgaYTimer -= Time.deltaTime;
		}
		else if (!this.m_SwitchDirection)
		{
			this.OlgaYTimer += Time.deltaTime;
		}
		if (this.m_MoveToIndex == -1)
		{
			// The integer Range excludes 65, so the rocking amplitude is 35 to 64 degrees.
			this.m_angle = (float)UnityEngine.Random.Range(35, 65);
			this.m_PivotPOS.position = this.m_RandomPosition;
			this.m_MoveToIndex = UnityEngine.Random.Range(0, 5);
		}
		if (this.m_OnLeft)
		{
			this.m_updatePOS = Vector3.MoveTowards(this.m_PivotPOS.position, this.m_RightPositions[this.m_MoveToIndex].transform.position, Time.deltaTime * 2f);
			if (this.m_RightPositions[this.m_MoveToIndex].transform.position == this.m_PivotPOS.position)
			{
				this.m_RandomPosition = this.m_RightPositions[UnityEngine.Random.Range(0, 5)].transform.position;
				this.m_MoveToIndex = -1;
				this.m_OnLeft = false;
			}
		}
		else if (!this.m_OnLeft)
		{
			this.m_updatePOS = Vector3.MoveTowards(base.transform.position, this.m_LeftPositions[this.m_MoveToIndex].transform.position, Time.deltaTime * 2f);
			if (this.m_LeftPositions[this.m_MoveToIndex].transform.position == this.m_PivotPOS.position)
			{
				this.m_RandomPosition = this.m_LeftPositions[UnityEngine.Random.Range(0, 5)].transform.position;
				this.m_MoveToIndex = -1;
				this.m_OnLeft = true;
			}
		}
		// This tiny offset is added again every frame to a position taken from the current one, so
		// it builds up into a slow drift rather than a fixed shift.
		this.m_updatePOS.y = this.m_updatePOS.y + Mathf.Sin(this.OlgaYTimer) * 0.001f * (float)this.m_SwitchSign;
		this.m_PivotPOS.position = this.m_updatePOS;
		base.transform.rotation = Quaternion.Euler(0f, 0f, Mathf.Sin(Time.realtimeSinceStartup * 0.5f) * this.m_angle);
		// The threshold is drawn again every frame between 1.5 and 3.5; the timer rises until it
		// passes the threshold, then falls back to 0, and the bob sign flips each time.
		if (this.OlgaYTimer >= UnityEngine.Random.Range(1.5f, 3.5f))
		{
			this.m_SwitchDirection = true;
			this.m_SwitchSign = -1;
		}
		else if (this.OlgaYTimer <= 0f)
		{
			this.m_SwitchDirection = false;
			this.m_SwitchSign = 1;
		}
	}
}
