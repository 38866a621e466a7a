/*
 * Logs this object's mesh triangle count once at start.
 */
using UnityEngine;

public class test : MonoBehaviour 
{
    void Start()
    {
        print(""+gameObject.GetComponent<MeshFilter>().mesh.triangles.Length/3);
	}

	void Update ()
	{
	}	
}
