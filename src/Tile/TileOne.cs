/*
 * Tile component whose class name, TileOne, is the key its InitPrefab looks up.
 */
using UnityEngine;

namespace Tile
{
    public class TileOne : TileInterface
    {
        public override GameObject InitPrefab(Material _material = null)
        {
            return base.InitPrefab(_material);
        }
    }

}
