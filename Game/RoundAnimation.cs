using UnityEngine;

/// <summary>
/// Round animation.
/// </summary>
public class RoundAnimation : MonoBehaviour
{
	public Vector3[] newVertices;

	public Vector2[] newUV;

	public int[] newTriangles;
		
	
	// Update is called once per frame
	void Update () 
	{
		// Reading .mesh gives this object its own mesh instance. That instance is rebuilt from the
		// arrays every frame.
		Mesh mesh = GetComponent<MeshFilter>().mesh;
		// Clear comes first so the old triangles never point past a shorter new vertex array.
		// Triangles are set last for the same reason.
		mesh.Clear();
		mesh.vertices = newVertices;
		mesh.uv = newUV;
		mesh.triangles = newTriangles;
	}
}
