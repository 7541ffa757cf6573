/*
 * Inspector data for a placed item: the _inRoad string, its type, ID and a radius.
 */
using UnityEngine;
[System.Serializable]
public class ItemConfig : MonoBehaviour
{
    public enum TypeItem { _Star_, _CoinMagnet, _Chest, _Shard};
    public string _inRoad;
    public TypeItem _typeItem;
    public string _ID;
    public float _radius = 2f;// for coin magnet
}
