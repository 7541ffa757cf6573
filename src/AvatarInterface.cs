/*
 * Holds inspector references to one avatar tile's images, shard progress parts and markers, plus
 * its index, for other scripts to fill.
 */
using UnityEngine;
using UnityEngine.UI;

public class AvatarInterface : MonoBehaviour
{
    public Image _img, _lock;
    public Image fillShardImg;
    public Text txtShard;
    public GameObject fillprocess;
    public Image cursor;
    public Image readyImg;
    public Image newImg;
    public int _index;

    [HideInInspector]
    public RectTransform _rectTransform;
    [HideInInspector]
    public LayoutElement _layoutElement;
}
