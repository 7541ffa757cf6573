/*
 * Tile component whose class name, TileThree, is the key its InitPrefab looks up.
 */
using UnityEngine;

namespace Tile
{
    public class TileThree : TileInterface
    {
        public override GameObject InitPrefab(Material _material = null)
        {
            return base.InitPrefab(_material);
        }
    }
}
