/*
 * A mutant's shot. Init gives it its damage and target; it then flies at speed toward the target
 * each frame, and on reaching it damages the player and destroys itself.
 */
using UnityEngine;

public class PiwPaw : MonoBehaviour
{
	public float speed = 30f;

	private float damage;
	private Transform target;

	public void Init(Vector3 direction, float damage, Transform target)
	{
		this.damage = damage;
		this.target = target;
		transform.rotation = Quaternion.LookRotation(direction);
	}

	void Update()
	{
		float step = speed * Time.deltaTime;
		if (Vector3.Distance(transform.position, target.position) <= step)
		{
			GameController.instance.DamagePlayer(damage);
			Destroy(gameObject);
			return;
		}
		transform.position += (target.position - transform.position).normalized * step;
	}
}
