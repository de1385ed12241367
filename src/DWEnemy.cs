/*
 * Base of every enemy the weapons can hit. It carries the dead and behind flags and the static
 * kill event: an enemy calls FireZombieKilled when it dies, and the game controller counts it.
 */
using UnityEngine;

public abstract class DWEnemy : MonoBehaviour {

	public static event EventExtensions.EventDelegate<DWEnemy> ZombieKilledEvent;

	public bool isDead;

	/// <summary>
	/// Set once the player has passed the enemy.
	/// </summary>
	public bool behind;

	public static void FireZombieKilled(DWEnemy enemy) {
		EventExtensions.EventExtensions.Fire(ZombieKilledEvent, enemy);
	}

	public abstract void Init(int tier, Transform player);

	public abstract void Damage(float dmg, int weaponType);

	/// <summary>
	/// dmg is a fraction of the current health.
	/// </summary>
	public abstract void DamagePercent(float dmg, int weaponType);

	public abstract void DamageFatal(int weaponType, float dmg = 0f);

	public abstract void Stun(float duration);

	public abstract void Kill();

	public abstract bool IsBehind();

	public abstract Transform GetBodyAnchor();

	public abstract GSReward GetReward();

	protected abstract void Die();
}
