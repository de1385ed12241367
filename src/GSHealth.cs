/*
 * The robot's health for one run. Setup fills it to maxHealth; Damage lowers it, never below
 * zero, except while an invulnerability granted by Invulnerability lasts.
 */
using UnityEngine;

public class GSHealth : MonoBehaviour
{
	public float maxHealth = 100f;

	public float health;

	private float invulnerableUntil;

	public void Setup()
	{
		health = maxHealth;
		invulnerableUntil = 0f;
	}

	/// <summary>
	/// Protects for duration seconds from now; a longer protection already running is kept.
	/// </summary>
	public void Invulnerability(float duration)
	{
		invulnerableUntil = Mathf.Max(invulnerableUntil, Time.time + duration);
	}

	public void Damage(float damage)
	{
		if (Time.time < invulnerableUntil)
			return;
		health = Mathf.Max(0f, health - damage);
	}
}
