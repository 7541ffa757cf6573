/*
 * Tile component whose class name, TileTwo_X2, is the lookup key for its InitPrefab.
 */
using UnityEngine;

namespace Tile
{
    public class TileTwo_X2 : TileInterface
    {
        public override GameObject InitPrefab(Material _material = null){
            return base.InitPrefab(_material);
        }
    }
}
