/*
 * The group the spawned mutants belong to; it keeps count of its living children, which the
 * spawner raises on each spawn and each child lowers when it dies.
 */
using UnityEngine;

public class GSMutantMovement : MonoBehaviour
{
	public int childrenCount;

	public void ModifyChildrenCount(int amount)
	{
		childrenCount += amount;
	}
}
