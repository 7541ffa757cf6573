/*
 * Tile component whose class name, TilePortal, is the key its InitPrefab looks up.
 */
using UnityEngine;

namespace Tile
{
    public class TilePortal : TileInterface
    {
        public override GameObject InitPrefab(Material _material = null)
        {
            return base.InitPrefab(_material);
        }
    }
}
