/*
 * Moves one flying diamond. After a random push from its physics body it drifts for 0.6 seconds,
 * then moves straight to its target. On arrival it destroys itself and raises a shared static
 * event with its amount.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class FlyingCurrency : MonoBehaviour
{
	[SerializeField] private AnimationCurve animCurveX;
	[SerializeField] private AnimationCurve animCurveY;
	[SerializeField] private Image container;
	private Vector3 targetPosition;
	private Vector3 originalPosition;
	private double amountToGive;

	public static UnityEventDouble OnDiamondReached = new UnityEventDouble();

	[SerializeField]
	private Rigidbody rigid;

	public void DoDiamonds(Vector3 initPosition, Vector3 finalPosition, double amountGiving)
	{
		transform.position = initPosition;
		originalPosition = initPosition.GetClone();
		targetPosition = finalPosition;
		amountToGive = amountGiving;

		Vector3 randDir = new Vector3();
		// The horizontal push is roughly symmetric, while the vertical push is mostly downward
		// (-101 to 5).
		randDir.x = UnityEngine.Random.Range(-112.5f, 113f);
		randDir.y = UnityEngine.Random.Range(-101f, 5f);

		// Resetting the timer restarts the 0.6-second drift that comes before FixedUpdate starts
		// homing.
		timer = 0;
		rigid.AddForce(randDir, ForceMode.Force);
	}

	float timer;
	private void FixedUpdate()
	{
		timer += Time.deltaTime;
		if (timer < 0.6f) return;
		transform.position = Vector3.MoveTowards(transform.position, targetPosition, 9.6f * Time.deltaTime);

		if ((transform.position - targetPosition).magnitude < 0.1f)
		{
			Destroy(gameObject);
			OnDiamondReached.Invoke(amountToGive);
		}
	}
}
