// Stand-in for the CFX spawn system: a small pool of copies per prefab.
using System.Collections.Generic;
using UnityEngine;

public static class CFX_SpawnSystem
{
    static readonly Dictionary<GameObject, List<GameObject>> pools = new Dictionary<GameObject, List<GameObject>>();
    static readonly Dictionary<GameObject, GameObject> last = new Dictionary<GameObject, GameObject>();

    /// <summary>
    /// An inactive copy of the prefab, or a new one when none is free; asked without activating and
    /// with none inactive, the one handed out last.
    /// </summary>
    public static GameObject GetNextObject(GameObject prefab, bool activateObject = true)
    {
        if (!pools.TryGetValue(prefab, out List<GameObject> pool))
            pools[prefab] = pool = new List<GameObject>();
        pool.RemoveAll(o => !o);
        GameObject free = pool.Find(o => !o.activeSelf);
        if (!free && !activateObject && last.TryGetValue(prefab, out GameObject previous) && previous)
            return previous;
        if (!free)
        {
            free = Engine.Clone(prefab, false);
            pool.Add(free);
        }
        last[prefab] = free;
        if (activateObject)
            free.SetActive(true);
        return free;
    }
}
