/*
 * Spins the object about its local z axis by 10 degrees each frame, wrapping near -360.
 */
using UnityEngine;

public class SelfRotaion : MonoBehaviour
{
    float z_Axis = 0f;

    void Start()
    {

    }

    void Update()
    {
        if (z_Axis < -359)
        {
            z_Axis = 0f;
        }

        z_Axis += -10f;

        gameObject.transform.localRotation = Quaternion.Euler(0, 0, z_Axis);

    }
}
