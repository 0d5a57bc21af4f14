using UnityEngine;

/// <summary>
/// Reads the terrain this sits on: GetMainTexture gives the index of the ground texture that
/// dominates the splat map at a world position.
/// </summary>
public class TerrainTools : MonoBehaviour {

	public int GetMainTexture(Vector3 worldPos){
		Terrain terrain = GetComponent<Terrain>();
		TerrainData data = terrain.terrainData;

		// The cell of the splat map under the position.
		Vector3 local = worldPos - terrain.transform.position;
		int x = (int)Mathf.Clamp(local.x / data.size.x * data.alphamapWidth, 0, data.alphamapWidth - 1);
		int z = (int)Mathf.Clamp(local.z / data.size.z * data.alphamapHeight, 0, data.alphamapHeight - 1);
		float[,,] mix = data.GetAlphamaps(x, z, 1, 1);

		int mainIndex = 0;
		for(int i = 1; i < mix.GetLength(2); i++){
			if(mix[0, 0, i] > mix[0, 0, mainIndex]){
				mainIndex = i;
			}
		}
		return mainIndex;
	}
}
