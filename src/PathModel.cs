/*
 * Builds the prefab named className under this object through TileInterface, at runtime or in the
 * editor; the default NULL name builds nothing.
 */
using UnityEngine;
using Tile;
public class PathModel : MonoBehaviour
{	
	public string className="NULL";
    public void InitTileInterface()
    {
        if (className != "NULL")
        {
            TileInterface._this.InitPrefab(className, gameObject.transform, null);
        }
    }
    //for editor
    public void InitTileEditor()
    {
        if (className != "NULL")
        {
            TileInterface._this.InitPrefabEditor(className, gameObject.transform, null);
        }
    }
}
