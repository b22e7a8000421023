/*
 * Clears the object's mesh on request, through the MeshFilter cached in Awake.
 */
using UnityEngine;

public class RestMesh : MonoBehaviour
{
    private MeshFilter myMesh;

    private void Awake()
    {
        myMesh=this.GetComponent<MeshFilter>();
    }

    private void LateUpdate()
    {
    }

    public void MakeMeshNull()
    {
        myMesh.mesh=null;
    }
}
