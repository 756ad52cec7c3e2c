/*
 * Merges the listed MeshFilters' meshes into one new mesh on this object and hides the sources.
 * Vertices are baked in world space, so the result lines up with the originals only when this
 * object has an identity transform.
 */
using UnityEngine;

public class combine_mesh : MonoBehaviour {

	public MeshFilter[] mesh_objs;
	// Use this for initialization
	void Start () {
		CombineInstance[] combine=new CombineInstance[mesh_objs.Length];
		for(int i=0;i<mesh_objs.Length;i++)
		{
			combine[i].mesh=mesh_objs[i].sharedMesh;
			combine[i].transform=mesh_objs[i].transform.localToWorldMatrix;
			mesh_objs[i].gameObject.active=false;
		}
		transform.GetComponent<MeshFilter>().mesh=new Mesh();
		transform.GetComponent<MeshFilter>().mesh.CombineMeshes(combine);
		transform.gameObject.active=true;
	}
}
