/*
 * Pre-creates count mutants under parent at Awake and wraps them in a Pools<DWEnemy>. GetZombi
 * lends one out and ReturnZombi takes it back, moving it under parent again.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ZombiContener : MonoBehaviour
{
    [SerializeField]
    private GameObject mutantPrefab;
    [SerializeField]
    private Transform parent;
    [Range(0,100)]
    public int count;
    Pools<DWEnemy> zombiChildrenPools;

    private void Awake()
    {
        FillPool();
    }

    public void FillPool ()
    {
        List<DWEnemy> list = new List<DWEnemy>();
        // A count of zero gives an empty pool.
        for (int i = 0; i < count; i++)
        {
            GameObject go = Instantiate(mutantPrefab);
            go.transform.parent = parent;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            DWEnemy enemy = go.GetComponent<DWEnemy>();
            // Instances without a DWEnemy stay in the scene but are never pooled.
            if (enemy != null)
            {
                list.Add(enemy);
            }
        }
        zombiChildrenPools = new Pools<DWEnemy>(list, parent);
    }

    public DWEnemy GetZombi ()
    {
        return zombiChildrenPools.Push();
    }

    public void ReturnZombi(ZombiChildren zombi)
    {
        zombiChildrenPools.Return(zombi);
        // Moves the returned enemy back under parent, because SpawnPiwPaw or spawning may have
        // moved it elsewhere.
        zombi.transform.parent = parent;
    }

    /// <summary>
    /// Same steps for callers that hold only a DWEnemy reference.
    /// </summary>
    public void ReturnZombi(DWEnemy zombi)
    {
        zombiChildrenPools.Return(zombi);
        zombi.transform.parent = parent;
    }
}
