// Small working replacement for the SimplePool object pool: copies of a prefab are kept and handed
// out again once their users deactivate them.
using System.Collections.Generic;
using UnityEngine;

public static class SimplePool
{
    static readonly Dictionary<GameObject, List<GameObject>> pools = new Dictionary<GameObject, List<GameObject>>();

    /// <summary>Keeps qty inactive copies of the prefab.</summary>
    public static void Preload(GameObject prefab, int qty)
    {
        List<GameObject> pool = Pool(prefab);
        for (int i = 0; i < qty; i++)
        {
            GameObject copy = Object.Instantiate(prefab, Vector3.zero, Quaternion.identity);
            copy.SetActive(false);
            pool.Add(copy);
        }
    }

    /// <summary>Takes an inactive copy of the prefab, else makes one; places, activates and returns it.</summary>
    public static GameObject Spawn(GameObject prefab, Vector3 pos, Quaternion rot)
    {
        List<GameObject> pool = Pool(prefab);
        pool.RemoveAll(g => g == null);
        GameObject copy = pool.Find(g => !g.activeSelf);
        if (copy == null)
        {
            copy = Object.Instantiate(prefab, pos, rot);
            pool.Add(copy);
        }
        copy.transform.position = pos;
        copy.transform.rotation = rot;
        copy.SetActive(true);
        return copy;
    }

    static List<GameObject> Pool(GameObject prefab)
    {
        List<GameObject> pool;
        if (!pools.TryGetValue(prefab, out pool))
        {
            pool = new List<GameObject>();
            pools[prefab] = pool;
        }
        return pool;
    }
}
