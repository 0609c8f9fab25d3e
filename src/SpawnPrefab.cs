/*
 * Effect that spawns a prefab offset from this object's position, with a fixed world rotation and
 * this object's parent as its parent, throttled by the base pause.
 */
using UnityEngine;

public class SpawnPrefab : EffectBase {
    public GameObject prefabToSpawn;

    [Header("PosOffset is relative, rotOffset is absolute")]
    public Vector3 posOffset = Vector3.zero;
    [Header("PosOffset is relative, rotOffset is absolute")]
    public Vector3 rotOffset = Vector3.zero;

    public override void Execute()
    {
        if(!IsTimeOk()) {return;}

        if (prefabToSpawn != null)
        {
            GameObject go = Instantiate(prefabToSpawn, transform.position + posOffset, Quaternion.Euler(rotOffset));
            go.transform.parent = transform.parent;
        }

        SetTimeStamp();
    }
}
