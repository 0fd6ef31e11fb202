/*
 * Builds a skid-trail mesh from a fixed-size ring of mark sections. AddSkidMark stores a point and
 * links it to an earlier mark's index, so consecutive points form quad strips, then flags the mesh
 * as dirty. LateUpdate rebuilds the whole mesh at most once per frame, with one quad per linked
 * section. Each mark's intensity is carried in vertex alpha.
 */
using UnityEngine;

[RequireComponent (typeof(MeshFilter))]
public class RMCSkidmarks : MonoBehaviour {
	public int maxMarks=1024;
	public float markWidth=0.275f;
	public float groundOffset=0.02f;
	public float minDistance=0.1f;
	
	private markSection[] skidmarks;
	private int numMarks=0;
	private int indexShift=0;
	private bool updated=false;

	private class markSection
	{
		public float intensity=0;
		public Vector3 pos=Vector3.zero;
		public Vector3 normal=Vector3.zero;
		public Vector4 tangent=Vector4.zero;
		public int lastIndex=0;
		public Vector3 posl=Vector3.zero;
		public Vector3 posr=Vector3.zero;
	}

	void Start()
	{
		// Moves the object to the origin because marks are stored as world positions and used
		// directly as mesh vertices.
		if (transform.position != Vector3.zero)
			transform.position = Vector3.zero;
	}
	
	void Awake()
	{
		skidmarks = new markSection[maxMarks];
		for (int t = 0; t < maxMarks; t++)
			skidmarks[t] = new markSection();
		
		if (GetComponent<MeshFilter>().mesh == null)
			GetComponent<MeshFilter>().mesh = new Mesh();
	}

	/// <summary>
	/// Returns the running mark count as this mark's id, or -1 for negative intensity. Callers pass
	/// the returned id back as lastIndex to continue a trail, or pass -1 to start a new one.
	/// </summary>
	public int AddSkidMark (Vector3 pos, Vector3 normal, float intensity, int lastIndex)
	{
		if (intensity > 1)
			intensity = 1;
		if (intensity < 0)
			return -1;
		
		// Ring-buffer slot: with maxMarks 1024, mark 1030 overwrites slot 6.
		markSection curr = skidmarks [numMarks % maxMarks];
		curr.pos = pos + normal * groundOffset;
		curr.normal = normal;
		curr.intensity = intensity;
		curr.lastIndex = lastIndex;
		
		if (lastIndex != -1) {
			markSection last = skidmarks [lastIndex % maxMarks];
			Vector3 dir = curr.pos - last.pos;
			Vector3 tangent = Vector3.Cross(dir, normal).normalized;
			curr.posl = curr.pos + tangent * markWidth * 0.5f;
			curr.posr = curr.pos - tangent * markWidth * 0.5f;
			curr.tangent = new Vector4 (tangent.x, tangent.y, tangent.z, 1);
			// When the previous mark began a trail it had no width yet, so it takes its edges and
			// tangent from this segment.
			if (last.lastIndex == -1) {
				last.tangent = curr.tangent;
				last.posl = curr.pos + tangent * markWidth * 0.5f;
				last.posr = curr.pos - tangent * markWidth * 0.5f;
			}
		}
		numMarks++;
		updated=true;
		
		return numMarks-1;
	}
	
	void LateUpdate()
	{
		if (!updated) {
			return;
		}
		updated = false;
		
		Mesh mesh = GetComponent<MeshFilter>().mesh;
		mesh.Clear ();
		
		int num = 0;
		for (int t = 0; t < numMarks && t < maxMarks; t++) {
			// Counts only sections whose predecessor is still among the last maxMarks marks, so no
			// quad joins to an overwritten slot; for example, with numMarks 1030, lastIndex must
			// be above 6.
			if (skidmarks [t].lastIndex != -1 && skidmarks [t].lastIndex > numMarks - maxMarks) {
				num++;
			}
		}
		
		Vector3[] vertices=new Vector3[num * 4];
		Vector3[] normals=new Vector3[num * 4];
		Vector4[] tangents=new Vector4[num * 4];
		Color[] colors=new Color[num * 4];
		Vector2[] uvs=new Vector2[num * 4];
		int[] triangles=new int[num *6];
		num=0;
		
		for (int t = 0; t < numMarks && t < maxMarks; t++) {
			if (skidmarks [t].lastIndex != -1 && skidmarks [t].lastIndex > numMarks - maxMarks) {
				markSection curr = skidmarks [t];
				markSection last = skidmarks [curr.lastIndex % maxMarks];
				
				vertices [num * 4 + 0] = last.posl;
				vertices [num * 4 + 1] = last.posr;
				vertices [num * 4 + 2] = curr.posl;
				vertices [num * 4 + 3] = curr.posr;
				
				normals [num * 4 + 0] = last.normal;
				normals [num * 4 + 1] = last.normal;
				normals [num * 4 + 2] = curr.normal;
				normals [num * 4 + 3] = curr.normal;
				
				tangents [num * 4 + 0] = last.tangent;
				tangents [num * 4 + 1] = last.tangent;
				tangents [num * 4 + 2] = curr.tangent;
				tangents [num * 4 + 3] = curr.tangent;
				
				// Intensity goes only into alpha, and the colour channels stay black.
				colors [num * 4 + 0] = new Color (0, 0, 0, last.intensity);
				colors [num * 4 + 1] = new Color (0, 0, 0, last.intensity);
				colors [num * 4 + 2] = new Color (0, 0, 0, curr.intensity);
				colors [num * 4 + 3] = new Color (0, 0, 0, curr.intensity);
				
				uvs [num * 4 + 0] = new Vector2 (0, 0);
				uvs [num * 4 + 1] = new Vector2 (1, 0);
				uvs [num * 4 + 2] = new Vector2 (0, 1);
				uvs [num * 4 + 3] = new Vector2 (1, 1);
				
				// Each quad gets two triangles, with indices written out of order to set the
				// winding: (0,2,1) and (2,3,1).
				triangles [num * 6 + 0] = num * 4 + 0;
				triangles [num * 6 + 2] = num * 4 + 1;
				triangles [num * 6 + 1] = num * 4 + 2;
				
				triangles [num * 6 + 3] = num * 4 + 2;
				triangles [num * 6 + 5] = num * 4 + 1;
				triangles [num * 6 + 4] = num * 4 + 3;
				num++;
			}
		}
		
		mesh.vertices = vertices;
		mesh.normals = normals;
		mesh.tangents = tangents;
		mesh.triangles = triangles;
		mesh.colors = colors;
		mesh.uv = uvs;
	}
}
