using UnityEngine;

[System.Serializable]
public class FPCTerrainTextureDetector : MonoBehaviour
{
  // Get the mix of the textures on the main terrain at this world
  // position.
  public static float[] GetTextureMix(Vector3 worldPos)
  {
    Terrain _terrain = Terrain.activeTerrain;
    TerrainData terrainData = _terrain.terrainData;
    Vector3 terrainPos = _terrain.transform.position;
    // calculate which splat map cell the worldPos falls within (ignoring y)
    int mapX = (int)(((worldPos.x - terrainPos.x) / terrainData.size.x) * terrainData.alphamapWidth);
    int mapZ = (int)(((worldPos.z - terrainPos.z) / terrainData.size.z) * terrainData.alphamapHeight);
    // a position on the far edge or outside the terrain reads its nearest border cell
    mapX = Mathf.Clamp(mapX, 0, terrainData.alphamapWidth - 1);
    mapZ = Mathf.Clamp(mapZ, 0, terrainData.alphamapHeight - 1);
    // get the splat data for this cell as a 1x1xN 3d array (where N = number of
    // textures)
    float[,,] splatmapData = terrainData.GetAlphamaps(mapX, mapZ, 1, 1);
    // extract the 3D array data to a 1D array:
    float[] cellMix = new float[splatmapData.GetUpperBound(2) + 1];
    int n = 0;
    while (n < cellMix.Length)
    {
      cellMix[n] = splatmapData[0, 0, n];
      ++n;
    }
    return cellMix;
  }

  public static int GetMainTexture(Vector3 worldPos)
  {
    // returns the zero-based index of the most dominant texture
    // on the main terrain at this world position.
    float[] mix = GetTextureMix(worldPos);
    float maxMix = 0f;
    int maxIndex = 0;
    // loop through each mix value and find the maximum
    int n = 0;
    while (n < mix.Length)
    {
      if (!(mix[n] <= maxMix))
      {
        maxIndex = n;
        maxMix = mix[n];
      }
      ++n;
    }
    return maxIndex;
  }
}
