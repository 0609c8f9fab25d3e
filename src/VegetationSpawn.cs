/*
 * At start, places numOfObjs copies of spawnObj in a ring of the given radius around this object,
 * parenting each copy to it. With no prefab assigned, it first builds a template cube with a
 * Vegetation component and a disabled collider, parented here.
 */
using UnityEngine;

public class VegetationSpawn : MonoBehaviour 
{
    public GameObject spawnObj;
    public float radius = 5;
    public int numOfObjs = 6;
    // Use this for initialization
    public VegetationSpawn()
    {

    }	    
    void Start () 
    {
        if (spawnObj == null)
        {
            spawnObj = GameObject.CreatePrimitive (PrimitiveType.Cube);
            spawnObj.AddComponent<Vegetation>();
            spawnObj.GetComponent<BoxCollider>().enabled = false;
            spawnObj.transform.position = transform.position;
            spawnObj.transform.parent = transform;
        }
        for (int i = 0; i < numOfObjs; i++)
        {
            SpawnGrass (i);
        }
	}	    
    /// <summary>
    /// Copy 0 sits radius units along world +Z from the centre, and later copies turn about Y. For
    /// example, radius 5 puts copy 0 at position + (0, 0, 5).
    /// </summary>
    void SpawnGrass(int i)
    {
        // The step is 360 / numOfObjs degrees, e.g. about 51.4 with 7 objects. numOfObjs of 0 skips
        // the loop.
        Vector3 v = transform.position + (Quaternion.Euler (new Vector3 (0, 360f / numOfObjs * i, 0)) * new Vector3 (0, 0, 1) * radius);
        GameObject go;
        go = Instantiate(spawnObj, v, Quaternion.identity);
        go.transform.parent = transform;
    }
}
