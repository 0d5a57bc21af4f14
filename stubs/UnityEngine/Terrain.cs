// Stand-in for the Unity 4 engine's terrain: the splat map of its ground textures (weights per
// cell and texture, that the host sets) over its size from its object's position.
namespace UnityEngine
{
	public class TerrainData
	{
		public Vector3 size = new Vector3(100, 0, 100);
		/// <summary>Weights [y, x, texture] of each ground texture in each cell.</summary>
		public float[,,] alphamap = new float[1, 1, 1];
		public int alphamapWidth { get { return alphamap.GetLength(1); } }
		public int alphamapHeight { get { return alphamap.GetLength(0); } }

		public float[,,] GetAlphamaps(int x, int y, int width, int height)
		{
			var result = new float[height, width, alphamap.GetLength(2)];
			for (int j = 0; j < height; j++)
				for (int i = 0; i < width; i++)
					for (int t = 0; t < alphamap.GetLength(2); t++) result[j, i, t] = alphamap[y + j, x + i, t];
			return result;
		}
	}

	public class Terrain : Behaviour
	{
		public TerrainData terrainData = new TerrainData();
	}
}
