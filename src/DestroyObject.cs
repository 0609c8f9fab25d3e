/*
 * Effect that, when executed, waits pauseBetweenExecution seconds in a coroutine and then destroys
 * the assigned object.
 */
using UnityEngine;
using System.Collections;

public class DestroyObject : EffectBase {
    [Header("PauseBetweenExecution is used as the delay")]
    public GameObject prefabToDestroy;

    public override void Execute()
    {
        StartCoroutine(PrepareToDestroy());
    }

    IEnumerator PrepareToDestroy()
    {
        yield return new WaitForSeconds(pauseBetweenExecution);

        Destroy(prefabToDestroy);
    }
	
}
