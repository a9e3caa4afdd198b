using UnityEngine;
using UnityEngine.Tilemaps;

public class TileFinder : MonoBehaviour
{
    public Tilemap tilemap;
    private string lastTileName; // Kind of the tile logged last

    // Logs the kind of tile under the position when it differs from the one logged last.
    public void CheckCurrentTile(Vector3 position)
    {
        TileBase tile = tilemap.GetTile(tilemap.WorldToCell(position));
        if (tile != null && tile.name != lastTileName)
        {
            lastTileName = tile.name;
            Debug.Log("Current tile: " + tile.name);
        }
    }
}
