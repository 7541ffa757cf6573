/*
 * A collectible placed by Init and collected once through OnTakeTrophy. Its state goes from 0
 * (ready) to 1 (flying) to 2 (done), and calls made after state 0 are ignored. The fly-to-player
 * animations run as coroutines started on TrophyManager. Each frame they move the object relative
 * to the character's current position. At the end they report the pickup to TrophyManager and
 * deactivate the object.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class Trophy : MonoBehaviour
{

    public MeshFilter MeshFillter;
    [HideInInspector]
    public int CharacterIndex = -1;//-1 is droped
    public int SegmentIndex;
    public ParticleSystem _starGL;
    public ParticleSystem _starGLEnd;
    public GameObject _model;
    private Transform _tranform;
    /// <summary>
    /// 0 means ready, 1 animating and 2 collected. Init sets it back to 0 so a reused object can be
    /// taken again.
    /// </summary>
    private int State;
    public ItemConfig _items;

    void Awake()
    {
        _tranform = transform;
    }
    /// <summary>
    /// Expects a SphereCollider among the children and sets its radius from the item config. It
    /// also resets any animator to normal speed.
    /// </summary>
    public void Init(ItemConfig item, int characterIndex, Vector3 position, int segmentIndex)
    {
        _items = item;
        CharacterIndex = characterIndex;
        SegmentIndex = segmentIndex;
        _tranform.position = position;
        _tranform.GetComponentInChildren<SphereCollider>().radius = item._radius;
        State = 0;
        Animator _anim = transform.GetComponentInChildren<Animator>();
        if (_anim != null)
        {
            _anim.speed = 1;
        }
    }
    public void OnTakeTrophy()
    {
        if (State == 0)
        {
            State = 1;
            // Stars use the shorter star flight; magnet, chest and shard share the trophy flight.
            // Any other type still moves to state 1 and plays the sound, but starts no coroutine.
            switch (_items._typeItem)
            {
                case ItemConfig.TypeItem._Star_:
                    TrophyManager._this.StartCoroutine(PlayAnimTakeStar());
                    break;
                case ItemConfig.TypeItem._CoinMagnet:
                case ItemConfig.TypeItem._Chest:
                    TrophyManager._this.StartCoroutine(PlayAnimTakeTrophy());
                    break;
                case ItemConfig.TypeItem._Shard:                    
                    TrophyManager._this.StartCoroutine(PlayAnimTakeTrophy());
                    break;
            }
            CharacterSoundPlay._this.PlaySoundCollectStar();
        }
    }
    IEnumerator PlayAnimTakeTrophy()
    {
        // The target point is 1 unit above the character, or 3.75 units for a chest.
        Vector3 charHeight = Vector3.up * 1f;
        if (_items._typeItem == ItemConfig.TypeItem._Chest)
        {
            charHeight = Vector3.up * 3.75f;
        }
        // The offset is taken once, from the start position. Each frame the object is placed at
        // the character's current point plus the eased offset, so it follows a moving character.
        Vector3 offsetDistance = _tranform.position - (MainCharacter._this._transform.position + charHeight);
        float timeMove = 0.25f;
        float currentTime = timeMove;
        // t runs from 1 toward 0 as currentTime drains; at 60 fps the 0.25 s flight takes about 15
        // frames.
        while (currentTime > 0)
        {
            float t = currentTime / timeMove;
            Vector3 currentDistance = Vector3.zero;
            currentDistance.x = Pine.Util.StaticFunction.EaseInQuad(0, offsetDistance.x, t);
            currentDistance.y = Pine.Util.StaticFunction.EaseInQuad(0, offsetDistance.y, t);
            currentDistance.z = Pine.Util.StaticFunction.EaseInQuad(0, offsetDistance.z, t);
            currentTime -= Time.deltaTime;
            _tranform.position = MainCharacter._this._transform.position + charHeight + currentDistance;
            yield return null;
        }
        // The manager is told before the HUD effect starts from the final position.
        TrophyManager._this.OnTakeTrophy(_items, CharacterIndex);
        if (_items._typeItem == ItemConfig.TypeItem._Chest)
        {
            MainTopHud.Instance.StartCollectChest(_tranform.position);
        }
        else if (_items._typeItem == ItemConfig.TypeItem._Shard)
        {
            MainTopHud.Instance.StartCollectShard(_tranform.position);
        }
        gameObject.SetActive(false);
        State = 2;
    }
    IEnumerator PlayAnimTakeStar()
    {
        CharacterSoundPlay._this.PlaySoundCoinPickup();
        Vector3 charHeight = Vector3.up * 1f;
        Vector3 offsetDistance = _tranform.position - (MainCharacter._this._transform.position + charHeight);
        // At 60 fps the 0.4 s flight lasts about 24 frames. Each axis shrinks by 0.01 per frame,
        // about 0.24 in total, so the shrink depends on the frame count rather than on time.
        float timeMove = 0.4f;
        float currentTime = timeMove;
        while (currentTime > 0)
        {
            float t = currentTime / timeMove;
            Vector3 currentDistance = Vector3.zero;
            currentDistance.x = Pine.Util.StaticFunction.EaseInQuad(0, offsetDistance.x, t);
            currentDistance.y = Pine.Util.StaticFunction.EaseInQuad(0, offsetDistance.y, t);
            currentDistance.z = Pine.Util.StaticFunction.EaseInQuad(0, offsetDistance.z, t);
            currentTime -= Time.deltaTime;
            _tranform.position = MainCharacter._this._transform.position + charHeight + currentDistance;
            var _oldScale = _tranform.localScale;
            _oldScale.x -= 0.01f;
            _oldScale.y -= 0.01f;
            _oldScale.z -= 0.01f;
            _tranform.localScale = _oldScale;

            yield return null;
        }
        // Swaps the glow and model for the end effect, then reports the pickup and hides the
        // object.
        _starGL.gameObject.SetActive(false);
        _model.gameObject.SetActive(false);
        _starGLEnd.gameObject.SetActive(true);
        TrophyManager._this.OnTakeTrophy(_items, CharacterIndex);
        gameObject.SetActive(false);
        State = 2;
    }
}
