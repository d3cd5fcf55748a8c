/*
 * Marks this object's position in the Scene view with a yellow sphere of radius 1, and draws a
 * blue one of the same size while the object is selected.
 */
using UnityEngine;


public class DrawGizmos : MonoBehaviour 
{
    
	void Start () 
    {
	}

	void Update () 
    {
	

	
	}

    void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawSphere(transform.position, 1);
    }

    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.blue;
        Gizmos.DrawSphere(transform.position, 1);
    }
}
