/*
 * Builds a flat grid mesh of FIELD_WIDTH by FIELD_HEIGHT quads and retextures single cells by
 * pointing their four UVs at one square of a 4 by 4 texture atlas. GenerateMesh must run first. It
 * assigns the mesh to the MeshFilter and MeshCollider, resets every cell to atlas square (0,0),
 * and allocates the plants and fieldObjects grids that the growth coroutine reads. The ChangeFace
 * overloads find a cell's vertex block at (y * FIELD_WIDTH + x) * 4, and cellsUpdated counts only
 * the writes that changed something.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//This is an example script that demonstrates how to modify 
//parts of the model's UV's using a texture atlas sheet.

public class ChangeMeshUV : MonoBehaviour {

    /// <summary>
    /// These pick the atlas square for the no-argument ChangeFace and are counted in squares, not
    /// UV units. AutoFillField() truncates them to int.
    /// </summary>
    public float offsetX;
    public float offsetY;
	public int cellX;
	public int cellY;
	/// <summary>
	/// Scratch array holding the UVs of atlas square (0,0) in vertex order. Every method that reads
	/// it refills it first.
	/// </summary>
	Vector2[] cellCorners = new Vector2[4];
	Vector2[] uvs;
	public int FIELD_WIDTH = 64;
	public int FIELD_HEIGHT = 64;

	public Plant[,] plants;
	public FieldObject[,] fieldObjects;

	public const float TEXTURE_CELL_WIDTH = 0.25F;

	/// <summary>
	/// The setter caps the count at FIELD_WIDTH * FIELD_HEIGHT, which is 4096 for a 64 by 64 field.
	/// </summary>
	public int cellsUpdated {
		get {
			return _cellsUpdated;
		}
		set {
			if (value < FIELD_HEIGHT * FIELD_WIDTH) {
				_cellsUpdated = value;
			} else {
				_cellsUpdated = FIELD_HEIGHT * FIELD_WIDTH;
			}
		}
	}

	int _cellsUpdated = 0;

	[ContextMenu("Change face")]
	public void ChangeFace() {
		cellCorners[0] = new Vector2 (0, 0);
		cellCorners[1] = new Vector2 (0, TEXTURE_CELL_WIDTH);
		cellCorners[2] = new Vector2 (TEXTURE_CELL_WIDTH, TEXTURE_CELL_WIDTH);
		cellCorners[3] = new Vector2 (TEXTURE_CELL_WIDTH, 0);

		Mesh mesh = GetComponent<MeshFilter> ().mesh;
		uvs = mesh.uv;
		// With FIELD_WIDTH 64, cellX 2 and cellY 1 give startPos (64 + 2) * 4 = 264.
		int startPos = (cellY * FIELD_WIDTH + cellX) * 4;
		for (int i = 0; i < 4; ++i)
		{
			// Fractional offsets are kept here. This write is neither compared with the old UVs
			// nor counted.
			uvs[startPos + i].x = cellCorners[i].x + offsetX*TEXTURE_CELL_WIDTH;
			uvs[startPos + i].y = cellCorners[i].y + offsetY*TEXTURE_CELL_WIDTH;
		}
			
		mesh.uv = uvs;
	}

	[ContextMenu("Clear field data")]
	public void ClearCells() {
		cellsUpdated = 0;
	}

	[ContextMenu("AutoFillField")]
	public void AutoFillField() {
		AutoFillField ((int)offsetX, (int)offsetY);
	}

	/// <summary>
	/// The row index i is passed as CellX and j as CellY. The counter is reset afterwards, so it
	/// reads 0 whatever was written.
	/// </summary>
	public void AutoFillField(int TextureX, int TextureY) {
		for (int i = 0; i < FIELD_HEIGHT; i++) {
			for (int j = 0; j < FIELD_WIDTH; j++) {
				ChangeFace (TextureX, TextureY, i, j);
			}
		}
		ClearCells ();
	}

	public int plantCount;
	public int fieldObjectCount;

	public void StartGrowingPlants(float interval, float timeOfGrowing, float cellSizeCoef) {
		StartCoroutine (cr_StartGrowProcess (interval, timeOfGrowing, cellSizeCoef));
	}

	/// <summary>
	/// Plants must already be allocated by GenerateMesh. Each pass over the grid is followed by a
	/// wait of interval seconds.
	/// </summary>
	IEnumerator cr_StartGrowProcess(float interval, float timeOfGrowing, float cellSizeCoef) {
		float targetYPosition = 1f;
		float cowntDownValue = timeOfGrowing;
		while (cowntDownValue > 0) {
			for (int i = 0; i < FIELD_WIDTH; i++) {
				for (int j = 0; j < FIELD_HEIGHT; j++) {
					
					if (plants[i,j] != null) {
						plantTmpPos.x = plants[i,j].transform.position.x;
						// With timeOfGrowing 2 and interval 0.5, each step is cellSizeCoef / 4.
						// The countdown runs 2, 1.5, 1, 0.5, giving four steps and a total rise of
						// cellSizeCoef.
						plantTmpPos.y = plants[i,j].transform.position.y + targetYPosition*cellSizeCoef/(timeOfGrowing/interval);
						plantTmpPos.z = plants[i,j].transform.position.z;
						plants[i,j].transform.position = plantTmpPos;
					}
				}

			}
			cowntDownValue -= interval;
			yield return new WaitForSeconds (interval);
		}
	}

	Vector3 plantTmpPos;

	public void StartCreateObjects(float cellSizeCoef) {
		CreateProcess (cellSizeCoef);
	}

	/// <summary>
	/// Writes each non-null field object's current position back unchanged.
	/// </summary>
	void CreateProcess(float cellSizeCoef) {
		for (int i = 0; i < FIELD_WIDTH; i++) {
			for (int j = 0; j < FIELD_HEIGHT; j++) {
				
				if (fieldObjects[i,j] != null) {
					plantTmpPos.x = fieldObjects[i,j].transform.position.x;
					plantTmpPos.y = fieldObjects[i,j].transform.position.y;
					plantTmpPos.z = fieldObjects[i,j].transform.position.z;
					fieldObjects[i,j].transform.position = plantTmpPos;
				}
			}

		}
	}

	/// <summary>
	/// Returns false without writing when the UVs already match, when the mesh has no UVs, or when
	/// an index throws; in that last case the inputs are logged. Otherwise it writes the UVs, bumps
	/// cellsUpdated and returns true.
	/// </summary>
	public bool ChangeFace(int TextureX, int TextureY, int CellX, int CellY) {
		cellCorners[0] = new Vector2 (0, 0);
		cellCorners[1] = new Vector2 (0, TEXTURE_CELL_WIDTH);
		cellCorners[2] = new Vector2 (TEXTURE_CELL_WIDTH, TEXTURE_CELL_WIDTH);
		cellCorners[3] = new Vector2 (TEXTURE_CELL_WIDTH, 0);

		int startPos = (CellY * FIELD_WIDTH + CellX) * 4;
		Mesh mesh = GetComponent<MeshFilter> ().mesh;
		uvs = mesh.uv;

		try {
			if (uvs.Length > 0) {
				if (uvs [startPos].x == cellCorners [0].x + TextureX * TEXTURE_CELL_WIDTH && uvs [startPos].y == cellCorners [0].y + TextureY * TEXTURE_CELL_WIDTH &&
				   uvs [startPos + 1].x == cellCorners [1].x + TextureX * TEXTURE_CELL_WIDTH && uvs [startPos + 1].y == cellCorners [1].y + TextureY * TEXTURE_CELL_WIDTH &&
				   uvs [startPos + 2].x == cellCorners [2].x + TextureX * TEXTURE_CELL_WIDTH && uvs [startPos + 2].y == cellCorners [2].y + TextureY * TEXTURE_CELL_WIDTH &&
				   uvs [startPos + 3].x == cellCorners [3].x + TextureX * TEXTURE_CELL_WIDTH && uvs [startPos + 3].y == cellCorners [3].y + TextureY * TEXTURE_CELL_WIDTH) {
					return false;
				}
				for (int i = 0; i < 4; ++i) {
					// For example, TextureX 2 and TextureY 1 move corner 2 from (0.25, 0.25) to
					// (0.75, 0.5).
					uvs [startPos + i].x = cellCorners [i].x + TextureX * TEXTURE_CELL_WIDTH;
					uvs [startPos + i].y = cellCorners [i].y + TextureY * TEXTURE_CELL_WIDTH;
				}
			
				// mesh.uv returns a copy, so the edited array must be assigned back.
				mesh.uv = uvs;
				cellsUpdated++;
				return true;
			}
		} catch (System.Exception ex) {
			Debug.LogError (ex.ToString ());
			Debug.Log ("startPos: "+ startPos);
			Debug.Log ("UVS SIZE: "+ uvs.Length);
			Debug.Log ("TextureX: "+ TextureX);
			Debug.Log ("TextureY: "+ TextureY);
			Debug.Log ("CellX: " + CellX);
			Debug.Log ("CellY: " + CellY);
			Debug.LogError ("==================");
		}

		return false;
	}

	[ContextMenu("Generate mesh")]
	public void GenerateMesh(float cellSizeCoef) {
		MeshCollider mCollider = GetComponent<MeshCollider> ();
		Mesh m = generateMesh(cellSizeCoef);
		GetComponent<MeshFilter> ().mesh = m;
		mCollider.sharedMesh = m;
		// The fresh UVs already show square (0,0), so this pass changes no cell.
		AutoFillField (0, 0);
		plants = new Plant[FIELD_WIDTH, FIELD_HEIGHT];
		fieldObjects = new FieldObject[FIELD_WIDTH, FIELD_HEIGHT];
	}

	private Mesh generateMesh(float cellSize)
	{
		cellCorners[0] = new Vector2(0, 0);
		cellCorners[1] = new Vector2(0, TEXTURE_CELL_WIDTH);
		cellCorners[2] = new Vector2(TEXTURE_CELL_WIDTH, TEXTURE_CELL_WIDTH);
		cellCorners[3] = new Vector2(TEXTURE_CELL_WIDTH, 0);

		Mesh mesh = new Mesh();
		List<Vector3> verts = new List<Vector3>();
		List<Vector2> uv = new List<Vector2>();
		List<Vector3> normals = new List<Vector3>();
		List<int> tris = new List<int>();

		int startPos = 0;

		for (int i = 0; i < FIELD_WIDTH; i++)
		{
			for (int j = 0; j < FIELD_HEIGHT; j++)
			{
				// Origins use cellSize truncated to int, while far edges add the float value. With
				// cellSize 2, cell i = 3 spans x from 6 to 8.
				int xx = i * (int)cellSize;
				int zz = j * (int)cellSize;
				// Vertices are appended with i outer and j inner, so cell (i, j) starts at (i *
				// FIELD_HEIGHT + j) * 4.
				verts.Add(new Vector3(xx, 0, zz));
				verts.Add(new Vector3(xx, 0, (zz + cellSize)));
				verts.Add(new Vector3((xx + cellSize), 0, (zz + cellSize)));
				verts.Add(new Vector3((xx + cellSize), 0, zz));
			}

		}

		for (int i = 0; i < FIELD_WIDTH * FIELD_HEIGHT * 4; i += 4)
		{
			for (int j = 0; j < 4; ++j)
			{
				uv.Add(new Vector2(cellCorners[j].x, cellCorners[j].y));
			}
		}
			
		for (int i = 0; i < FIELD_WIDTH; i++)
		{
			for (int j = 0; j < FIELD_HEIGHT; j++)
			{
				// Triangles address blocks by (j * FIELD_WIDTH + i) * 4, the same formula
				// ChangeFace uses.
				startPos = (j * FIELD_WIDTH + i) * 4;
				tris.Add(startPos);
				tris.Add(startPos + 1);
				tris.Add(startPos + 2);
				tris.Add(startPos);
				tris.Add(startPos + 2);
				tris.Add(startPos + 3);
			}
		}
			
		// Vertices go in before triangles because Unity checks triangle indices against the
		// current vertex count.
		mesh.vertices = verts.ToArray();
		mesh.triangles  = tris.ToArray();
		for (int i = 0; i < verts.Count; ++i)
		{
			normals.Add(Vector3.up);
		}
		mesh.normals = normals.ToArray();
		mesh.uv = uv.ToArray();
		return mesh;
	}

}
