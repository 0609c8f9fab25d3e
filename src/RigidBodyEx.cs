using UnityEngine;

/// <summary>
/// Carries its object along at velocity (units per second), with or without a Rigidbody.
/// </summary>
public class RigidBodyEx : MonoBehaviour
{
    public Vector3 velocity;

    void Update()
    {
        transform.position += velocity * Time.deltaTime;
    }
}
