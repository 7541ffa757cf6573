/*
 * Tile component whose class name, TileTwo, is the lookup key for its InitPrefab.
 */
using UnityEngine;

namespace Tile
{
    public class TileTwo : TileInterface
    {
        public override GameObject InitPrefab(Material _material = null)
        {
            return base.InitPrefab(_material);
        }
    }
}
