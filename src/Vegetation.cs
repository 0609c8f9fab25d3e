/*
 * Grazeable plant. Selected marks it unavailable, and Consume hides its mesh for
 * recoveryTimeSeconds, then shows it again and makes it available. The renderer comes from the
 * inspector, the object or its children, checked in that order.
 */
using UnityEngine;
using System.Collections;

public class Vegetation : MonoBehaviour
{
    public MeshRenderer mr;
    public bool bAvailable  = true;
    public float recoveryTimeSeconds = 2;
	// Use this for initialization
    public Vegetation()
    {

    }	
    void Start () 
    {
        if (mr == null)
        {
            mr = GetComponent<MeshRenderer>();
        }
        if (mr == null)
        {
            mr = GetComponentInChildren<MeshRenderer>();
        }
    }	
    public void Selected()
    {
        bAvailable = false;
    }
    public void Consume()
    {
        StartCoroutine(Consumed());
    }
    System.Collections.IEnumerator Consumed()
    {
        mr.enabled = false;
        yield return new WaitForSeconds (recoveryTimeSeconds);
        mr.enabled = true;
        bAvailable = true;
    }
}
