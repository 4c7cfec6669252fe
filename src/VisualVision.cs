/*
 * Builds a flat fan mesh once in Start: segments triangles, each with its own apex at the origin
 * and two rim points at radius. The fan spreads over 2 × angle degrees centred on local forward
 * and is drawn half-transparent.
 */
using UnityEngine;

public class VisualVision : MonoBehaviour {
	public float angle;
	public float radius;
	public int segments;
	private Mesh myMesh;
	private float segmentAngle;
	private Vector3[] verts;
	private Vector3[] normals;
	private Vector2[] uvs;
	private int[] triangles;
	private float actualAngle;
	
	// Use this for initialization
	void Start () {
		myMesh = GetComponent<MeshFilter>().mesh;
		myMesh.Clear();
		actualAngle = 90 - angle;
		// With angle 30 and segments 3, the fan starts at 60 degrees and steps 20, giving rims
		// 60-80, 80-100 and 100-120.
		segmentAngle = angle * 2 / segments;
		verts = new Vector3[segments * 3];
		normals = new Vector3[segments * 3];
		uvs = new Vector2[segments * 3];
		triangles = new int[segments * 3];
		
		// initialize all points to the origin
		for(int i = 0; i < verts.Length; i++) {
			verts[i] = new Vector3(0,0,0);
			normals[i] = Vector3.up;
		}
		
		// now, for every segment, update the triangle to be the correct positions
		float currAngle = actualAngle;
		for(int i = 1 ; i < verts.Length ; i += 3) {
			verts[i] = new Vector3(Mathf.Cos(Mathf.Deg2Rad * currAngle) * radius, 0, Mathf.Sin(Mathf.Deg2Rad * currAngle) * radius);
			currAngle += segmentAngle;
			verts[i+1] = new Vector3(Mathf.Cos(Mathf.Deg2Rad * currAngle) * radius, 0, Mathf.Sin(Mathf.Deg2Rad * currAngle) * radius);
		}
		
		for(int i = 0 ; i < triangles.Length ; i += 3) {
			// Vertex 0 sits at the origin like every apex; listing the later rim point first makes
			// the face wind clockwise from above, so it faces up.
			triangles[i] = 0;
			triangles[i+1] = i + 2;
			triangles[i+2] = i + 1;
		}
		
		for(int i = 0 ; i < uvs.Length ; i++) {
			uvs[i] = new Vector2(verts[i].x, verts[i].z);
		}
		
		myMesh.vertices = verts;
		myMesh.normals = normals;
		myMesh.triangles = triangles;
		myMesh.uv = uvs;
		
		// and make it semi-transparent
		gameObject.renderer.material.shader = Shader.Find("Transparent/Diffuse");
		gameObject.renderer.material.color = new Color(1,1,1,0.5f);
	}
}
