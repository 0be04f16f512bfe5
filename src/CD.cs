/*
 * Each frame moves the first half of the mesh's vertices, by array order, up at two units per
 * second, then recomputes bounds so culling follows the moved vertices; Start logs the vertex
 * count.
 */
using UnityEngine;

public class CD : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
		Mesh m = this.GetComponent<MeshFilter>().mesh;
		
		Vector3[] vertices = m.vertices;
		
		Debug.Log("vertices.Length:    "+  vertices.Length);
	}
	
	
	// Update is called once per frame
	void Update () {
		

		
		Mesh m = this.GetComponent<MeshFilter>().mesh;
		
		Vector3[] vertices = m.vertices;
		
		for ( int i=0;i<vertices.Length/2;i++){
			vertices[i] += Vector3.up*Time.deltaTime*2f;
		}
		m.vertices = vertices;
		m.RecalculateBounds();
	}
	

}
