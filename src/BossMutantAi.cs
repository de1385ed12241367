/*
 * A boss mutant; it keeps the children it leads, and each child leaves the list when it dies.
 */
using System.Collections.Generic;
using UnityEngine;

public class BossMutantAi : MonoBehaviour
{
	public List<ZombiChildren> zombiChild = new List<ZombiChildren>();
}
