/*
 * Moves its GameObject through timed motions, each started as a coroutine by a public method and
 * ending with an optional callback. The world position captured in Awake is the shared anchor:
 * shakes, plain moves and there-and-back moves start from it or snap back to it, while MoveFromTo
 * uses only its own endpoints. Nothing stops several of these from running at once, each writing
 * the position every frame.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Animate : MonoBehaviour
{
	private Vector3 startPosition = Vector3.zero;
	public Vector3 StartPosition { get { return startPosition; } }

	void Awake()
	{
		// Taken once; nothing in this class updates it later, so it stays the anchor even after
		// moves.
		startPosition = this.transform.position;
	}

	public void Shake(float milliseconds, float shakeAmount, float speed, System.Action OnComplete)
	{
		StartCoroutine(DoShake(milliseconds, shakeAmount, speed, OnComplete));
	}

	public void MoveFromTo(Vector3 beginPosition, Vector3 position, float speed, System.Action OnComplete)
	{
		StartCoroutine(DoMoveFromTo(beginPosition, position, speed, OnComplete));
	}

	public void MoveTo(Transform target, float speed, System.Action OnComplete)
	{
		// The target's position is read once here, so later movement of the target is not
		// followed.
		StartCoroutine(DoMove(target.transform.position, speed, OnComplete));
	}

	public void MoveTo(Vector3 worldPosition, float speed, System.Action OnComplete)
	{
		StartCoroutine(DoMove(worldPosition, speed, OnComplete));
	}

	public void WaitFor(float amount, System.Action OnComplete)
	{
		StartCoroutine(WaitForRoutine(amount, OnComplete));
	}

	public void MoveToAndBack(Transform other, float speed, float distance, System.Action OnIntermediate, System.Action OnComplete)
	{
		StartCoroutine(DoGoTowardsAndBack(other, speed, distance, OnIntermediate, OnComplete));
	}
	IEnumerator WaitForRoutine(float amount, System.Action OnComplete)
	{
		float t = amount;
		// If amount is zero or negative the loop is skipped and the callback runs inside the
		// StartCoroutine call itself; otherwise the wait ends on the first frame where the summed
		// deltas reach amount.
		while (t > 0)
		{
			yield return new WaitForEndOfFrame();
			t -= Time.deltaTime;
		}
		if (OnComplete != null)
			OnComplete();
	}

	IEnumerator DoShake(float shakeLength, float magnitude, float speed, System.Action OnComplete)
	{
		float timer = 0;
		Vector3 currentPos = gameObject.transform.position;
		// The timer advances by deltaTime times speed, so shakeLength 1 with speed 2 lasts about
		// 0.5 s.
		while (timer < shakeLength)
		{
			// insideUnitCircle has no z, so the offset stays in the x/y plane, within magnitude of
			// where the shake began.
			Vector3 random = Random.insideUnitCircle * magnitude;
			gameObject.transform.position = currentPos + random;
			timer += Time.deltaTime * speed;
			yield return null;
		}
		// Snaps to the Awake anchor, not to currentPos, so a shake started elsewhere ends at the
		// anchor.
		this.transform.position = StartPosition;
		if (OnComplete != null)
			OnComplete();
	}

	IEnumerator DoGoTowardsAndBack(Transform other, float speed, float distance, System.Action OnHalfwayComplete, System.Action OnComplete)
	{
		float timer = 0;
		this.transform.position = StartPosition;
		// With the anchor at (0,0,0), other at (10,0,0) and distance 2, the peak is (2,0,0); if
		// other sits on the anchor the direction is zero and the object stays put for both legs.
		Vector3 dir = (other.transform.position - StartPosition);
		Vector3 gotoPos = dir.normalized * distance;
		Debug.DrawRay(startPosition, dir);
		while (timer < 1)
		{
			this.transform.position = Vector3.Lerp(StartPosition, StartPosition + gotoPos, timer);
			timer += Time.deltaTime * speed;
			yield return null;
		}
		// Fires between the outward leg and the return leg.
		if (OnHalfwayComplete != null)
			OnHalfwayComplete();
		timer = 0;
		while (timer < 1)
		{
			this.transform.position = Vector3.Lerp(StartPosition + gotoPos, StartPosition, timer);
			timer += Time.deltaTime * speed;
			yield return null;
		}
		this.transform.position = StartPosition;
		if (OnComplete != null)
			OnComplete();
	}
	IEnumerator DoMove(Vector3 position, float speed, System.Action OnComplete)
	{
		float timer = 0;
		// Every move starts from the anchor, wherever the object is now; speed 2 takes about 0.5
		// s.
		this.transform.position = StartPosition;
		while (timer < 1)
		{
			this.transform.position = Vector3.Lerp(StartPosition, position, timer);
			timer += Time.deltaTime * speed;
			yield return null;
		}
		// The loop exits with timer at or past 1, so this places the object exactly on the target.
		this.transform.position = Vector3.Lerp(StartPosition, position, 1);
		if (OnComplete != null)
			OnComplete();
	}

	/// <summary>
	/// Same timing as DoMove, but between the given endpoints, ignoring the anchor.
	/// </summary>
	IEnumerator DoMoveFromTo(Vector3 beginPosition, Vector3 position, float speed, System.Action OnComplete)
	{
		float timer = 0;
		// The object jumps to the given start position first.
		this.transform.position = beginPosition;
		while (timer < 1)
		{
			this.transform.position = Vector3.Lerp(beginPosition, position, timer);
			timer += Time.deltaTime * speed;
			yield return null;
		}
		this.transform.position = Vector3.Lerp(beginPosition, position, 1);
		if (OnComplete != null)
			OnComplete();
	}
}
