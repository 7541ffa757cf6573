using System.Collections;
using UnityEngine;

/// <summary>
/// The dancer: runs forward along the segments and round their curves, steers while a side of the
/// screen is held, jumps, scores by distance, and dies on falling off the path or hitting an
/// obstacle.
/// </summary>
public class MainCharacter : MonoBehaviour
{
    public enum enumCharacterTypeControl
    {
        ControlType1,
        ControlType3
    }

    public static MainCharacter _this;

    [HideInInspector]
    public Transform _transform;
    public float _currentSpeedMove = 10f;
    public float CurveDeltaSpeed = 1f;
    public float _speedStart = 10f;
    public float _speedMax = 16f;
    public float _acceleration = 0.2f;
    public float _speedSteer = 4f;
    public float _speedJump = 9f;
    public float _gravity = 25f;
    // Half the body's width, used against obstacles.
    public float _radius = 0.4f;
    public float _heightDie = 5f;
    public float _timeFoot = 0.3f;
    public Vector3 _startPosition = new Vector3(0f, 0f, 2f);
    public AudioSource _soundJump;
    public AudioSource _soundDie;
    public CoinMagnet _coinMagnet;
    public TrophyMagnet _trophyMagnet;
    public float _timeScaleSlow = 0.5f;

    [HideInInspector]
    public enumCharacterTypeControl _typeControl;
    [HideInInspector]
    public bool _isCanControl;
    [HideInInspector]
    public bool _isChestReward;
    [HideInInspector]
    public string _roadChestDie = string.Empty;
    [HideInInspector]
    public int _score;
    [HideInInspector]
    public float _distance;
    [HideInInspector]
    public bool _isRunning;
    [HideInInspector]
    public bool _isGround;
    [HideInInspector]
    public float _velocityY;
    [HideInInspector]
    public bool _isTouchLeft;
    [HideInInspector]
    public bool _isTouchRight;
    [HideInInspector]
    public bool _isHoldJump;
    [HideInInspector]
    public bool _isShadow;
    [HideInInspector]
    public PathModelCurve _curve;
    [HideInInspector]
    public bool _isDoubleScore;
    [HideInInspector]
    public GameObject _petModel;
    Coroutine _slow;
    Coroutine _magnet;
    float _curveTotalTime;
    float _timeFootElapsed;
    bool _isDie;

    void Awake()
    {
        _this = this;
        _transform = transform;
    }

    public void Init()
    {
        _roadChestDie = string.Empty;
        _score = 0;
        InitPet();
        SetIde();
    }

    public void UpdateShadow(bool isShadow)
    {
        _isShadow = isShadow;
    }

    public void OnSwitchControlType(enumCharacterTypeControl typeControl)
    {
        _typeControl = typeControl;
    }

    /// <summary>The chosen pet's model under the runner, in place of the one before; none when no pet is chosen.</summary>
    public void InitPet()
    {
        Destroy(_petModel);
        int indexPet = SaveGame._this.GetIndexPetChoosing();
        if (indexPet >= 0)
        {
            _petModel = HudCharacter3dModel.NewPetModel(indexPet, _transform);
        }
    }

    /// <summary>
    /// Per frame: the touches, the score, footsteps and character 14's trail.
    /// </summary>
    public void MainCharacterUpdate(float dt)
    {
        TouchControl._this.UpdateTouch();
        if (!_isRunning)
        {
            return;
        }
        _score = (int)_distance * SaveGame._this.dataSaveDetail._multiScore;
        _timeFootElapsed += dt;
        if (_isGround && _timeFootElapsed >= _timeFoot)
        {
            _timeFootElapsed = 0f;
            ParticalFootManager._this.AddPartical(_transform.position);
            if (SaveGame._this.dataSaveDetail.listCharacterShop.FindIndex(c => c.state == SaveGame.CharacterState.chossing) == 14)
            {
                ParticalFollowChar14._this.AddPartical(_transform.position + Vector3.up);
            }
        }
    }

    /// <summary>
    /// Per physics step: moves forward (or round the curve being followed), steers, jumps and
    /// falls, then checks the path under the feet and the obstacles.
    /// </summary>
    public void MainCharacterFixedUpdate(float dt)
    {
        if (!_isRunning)
        {
            return;
        }
        float speedMax = _typeControl == enumCharacterTypeControl.ControlType1 ? _speedMax : _speedStart;
        _currentSpeedMove = Mathf.MoveTowards(_currentSpeedMove, speedMax, _acceleration * dt);
        float steer = 0f;
        if (_isCanControl && _isTouchLeft)
        {
            steer -= _speedSteer;
        }
        if (_isCanControl && _isTouchRight)
        {
            steer += _speedSteer;
        }
        // Holding the jump keeps the jump going higher.
        _velocityY -= (_isHoldJump && _velocityY > 0f ? _gravity * 0.5f : _gravity) * dt;
        Vector3 position = _transform.position + _transform.right * steer * dt;
        position.y += _velocityY * dt;
        if (_curve != null)
        {
            float time, totalTime;
            _transform.position = position;
            _curve.InitPoint(_transform, false, out time, out totalTime);
            time += dt / _curveTotalTime;
            float y = position.y;
            position = _curve.GetCurrentPosition(time);
            position.y = y;
            float turn = _curve._currentTypeTurn == PathModelCurve.enumTypeTurn.TurnRight ? 90f : -90f;
            _transform.eulerAngles = new Vector3(0f, _curve._baseAngle + turn * Mathf.Clamp01(time), 0f);
            if (time >= 1f)
            {
                _curve = null;
            }
        }
        else
        {
            position += _transform.forward * _currentSpeedMove * dt;
        }
        _distance += _currentSpeedMove * dt;
        _isGround = false;
        if (position.y <= 0f && position.y > -0.5f && IsOnPath(position))
        {
            position.y = 0f;
            _velocityY = 0f;
            _isGround = true;
        }
        _transform.position = position;
        if (_curve == null)
        {
            FindCurve();
        }
        if (position.y < -_heightDie || HitObstacle(position))
        {
            Die();
        }
        UpdateTrophy(dt);
    }

    /// <summary>
    /// Starts following a curve of the road when the character reaches its beginning.
    /// </summary>
    void FindCurve()
    {
        foreach (GameObject road in SegmentManager._this._listSegment)
        {
            foreach (PathModelCurve curve in road.GetComponentsInChildren<PathModelCurve>())
            {
                Vector3 local = curve.transform.InverseTransformPoint(_transform.position);
                if (local.z >= 0f && local.z < 1.5f && Mathf.Abs(local.x) < 6f)
                {
                    float time;
                    _curve = curve;
                    curve.InitPoint(_transform, true, out time, out _curveTotalTime);
                    return;
                }
            }
        }
    }

    bool IsOnPath(Vector3 position)
    {
        foreach (GameObject road in SegmentManager._this._listSegment)
        {
            foreach (PathModel model in road.GetComponentsInChildren<PathModel>())
            {
                foreach (BoxCollider box in model.GetComponentsInChildren<BoxCollider>())
                {
                    if (IsInside(box, position, 0f, false))
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    bool HitObstacle(Vector3 position)
    {
        foreach (GameObject road in SegmentManager._this._listSegment)
        {
            foreach (Obstacle obstacle in road.GetComponentsInChildren<Obstacle>())
            {
                foreach (BoxCollider box in obstacle.GetComponentsInChildren<BoxCollider>())
                {
                    if (box.enabled && IsInside(box, position, _radius, true))
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Whether position lies in the box (grown by margin across), measured in the box's own space.
    /// </summary>
    static bool IsInside(BoxCollider box, Vector3 position, float margin, bool withHeight)
    {
        Vector3 local = box.transform.InverseTransformPoint(position) - box.center;
        Vector3 half = box.size * 0.5f;
        return Mathf.Abs(local.x) <= half.x + margin && Mathf.Abs(local.z) <= half.z + margin && (!withHeight || Mathf.Abs(local.y) <= half.y);
    }

    void Die()
    {
        _isDie = true;
        _isRunning = false;
        _isCanControl = false;
        PlaySound(_soundDie);
    }

    void PlaySound(AudioSource sound)
    {
        if (CharacterSoundPlay._this._isSoundOn)
        {
            sound.Play();
        }
    }

    public bool IsDie()
    {
        return _isDie;
    }

    /// <summary>
    /// Puts the character back at the start of the road, standing, facing along it.
    /// </summary>
    public void SetStartRun()
    {
        _isDie = false;
        _isChestReward = false;
        _transform.position = _startPosition;
        _transform.rotation = Quaternion.identity;
        _currentSpeedMove = _speedStart;
        _velocityY = 0f;
        _isGround = true;
        _curve = null;
        _isTouchLeft = _isTouchRight = _isHoldJump = false;
        TouchControl._this.Respawn();
        ParticalCloudSmokeManager._this.Respawn();
    }

    public void ResetScore()
    {
        _score = 0;
        _distance = 0f;
    }

    public void StartGame()
    {
        _isRunning = true;
        _isCanControl = true;
        SaveGame._this.dataSaveDetail._countPlay++;
    }

    /// <summary>
    /// Idle in the menu after a run: standing at the start of the new road.
    /// </summary>
    public void SetIde()
    {
        _isRunning = false;
        _isCanControl = false;
        SetStartRun();
    }

    /// <summary>
    /// Pausing lets go of the held steer and jump, so none is still held when the run goes on.
    /// </summary>
    public void SetPauseSloMo()
    {
        TouchLeftEnd();
        TouchRightEnd();
        JumpEnd();
    }

    /// <summary>
    /// After the countdown of a pause or a revive, the run goes on.
    /// </summary>
    public void ResumePauseSlomo()
    {
        _isRunning = true;
    }

    /// <summary>
    /// Revive: standing again at the start of the segment the runner died on (the nearest start
    /// behind it); it runs on after the countdown.
    /// </summary>
    public void Revive()
    {
        Transform start = null;
        float nearest = float.MaxValue;
        foreach (GameObject road in SegmentManager._this._listSegment)
        {
            Vector3 offset = _transform.position - road.transform.position;
            offset.y = 0f;
            if (Vector3.Dot(offset, road.transform.forward) >= 0f && offset.magnitude < nearest)
            {
                nearest = offset.magnitude;
                start = road.transform;
            }
        }
        _isDie = false;
        _transform.position = start.position;
        _transform.rotation = start.rotation;
        _velocityY = 0f;
        _isGround = true;
        _curve = null;
    }

    /// <summary>
    /// At the start of a run: the head start (a distance already run) and the score doubler when
    /// their auto boost is on, and the active boosts shown.
    /// </summary>
    public void StartBoost()
    {
        SaveGame.DataSaveDetail d = SaveGame._this.dataSaveDetail;
        _isDoubleScore = d.StateTutorial == SaveGame.StateTutorial.Complete && d._autoDoubleScore == 1 && !SegmentManager._this._isSpecialEvent;
        if (d.StateTutorial == SaveGame.StateTutorial.Complete && d._autoHeadStart == 1)
        {
            _distance += PowerUpValue(SaveGame.PowerUp.enumPowerUp.Head_Start);
        }
        HudController.Instance._boostsActive.PlayIn();
    }

    /// <summary>The design value of the player's level of a power-up.</summary>
    static float PowerUpValue(SaveGame.PowerUp.enumPowerUp type)
    {
        return GameDesign.Instance._FileSkyDance_Shop.GetPowerUp(type)._propertyDetail[SaveGame._this.dataSaveDetail._listPowerUp[(int)type]._level].value;
    }

    /// <summary>
    /// Time shift: slow motion for the seconds of the time-shift level.
    /// </summary>
    public void StarSlow()
    {
        if (_slow != null)
        {
            StopCoroutine(_slow);
        }
        _slow = StartCoroutine(PlaySlow(PowerUpValue(SaveGame.PowerUp.enumPowerUp.Timeshift)));
    }

    IEnumerator PlaySlow(float time)
    {
        Time.timeScale = _timeScaleSlow;
        yield return new WaitForSeconds(time * _timeScaleSlow);
        Time.timeScale = 1f;
        _slow = null;
    }

    /// <summary>
    /// Coin magnet: for the seconds of the coin-magnet level, trophies inside its box are pulled in.
    /// </summary>
    public void StarCoinMagnet()
    {
        if (_magnet != null)
        {
            StopCoroutine(_magnet);
        }
        _magnet = StartCoroutine(PlayCoinMagnet(PowerUpValue(SaveGame.PowerUp.enumPowerUp.Coin_Magnet)));
    }

    IEnumerator PlayCoinMagnet(float time)
    {
        _coinMagnet.SetCoinMagnet(true);
        _trophyMagnet.SetTrophyMagnet(_trophyMagnet._radius);
        yield return new WaitForSeconds(time);
        _coinMagnet.SetCoinMagnet(false);
        _magnet = null;
    }

    /// <summary>
    /// Grants a taken trophy: stars (twice with the star doubler), the coin magnet, the chest
    /// reward of the run, or a shard of the first character in the shard list.
    /// </summary>
    public void OnTakeTrophy(ItemConfig.TypeItem typeItem, int count)
    {
        SaveGame.DataSaveDetail d = SaveGame._this.dataSaveDetail;
        switch (typeItem)
        {
            case ItemConfig.TypeItem._Star_:
                d._star += (d._isDoubleStar || d._isCollector) ? count * 2 : count;
                break;
            case ItemConfig.TypeItem._CoinMagnet:
                StarCoinMagnet();
                break;
            case ItemConfig.TypeItem._Chest:
                _isChestReward = true;
                _roadChestDie = string.Empty;
                break;
            case ItemConfig.TypeItem._Shard:
                d.listCharacterShop[d._listShardSpawn[0]].currentShard += count;
                break;
        }
        MainTopHud.Instance.UpdateCoin();
    }

    /// <summary>
    /// Per physics step of a run: the in-run buttons once the high-jump hints are passed, the score
    /// doubler (each metre counted twice), and the trophies reached by the body or the coin
    /// magnet. On the step the runner dies: the buttons and boosts go, and the road of a chest not
    /// taken is kept for the next run.
    /// </summary>
    void UpdateTrophy(float dt)
    {
        if (_isDie)
        {
            HudController.Instance.DisappearTimeShift();
            HudController.Instance.DisappearActiveCoin();
            HudController.Instance._boostsActive.PlayOut();
            GameObject road = SegmentManager._this._listSegment.Find(r => Vector3.Dot(_transform.position - r.transform.Find("End").position, r.transform.Find("End").forward) < 0f);
            ItemConfig item = road == null ? null : road.GetComponentInChildren<ItemConfig>();
            if (item != null && TrophyManager._this.HasChestRoadDie(item._inRoad))
            {
                _roadChestDie = item._inRoad;
            }
            return;
        }
        if (SegmentManager._this.CurrentHintHighJumpPass > 1)
        {
            HudController.Instance.AppearTimeShift();
            HudController.Instance.AppearActiveCoin();
        }
        if (_isDoubleScore)
        {
            _distance += _currentSpeedMove * dt;
        }
        Vector3 center = _transform.position + Vector3.up;
        foreach (Trophy trophy in TrophyManager._this.ListTrophy)
        {
            Vector3 position = trophy.transform.position;
            if (trophy.gameObject.activeSelf && (Vector3.Distance(position, center) <= trophy.GetComponentInChildren<SphereCollider>().radius + _trophyMagnet._sphereCollider.radius
                || _coinMagnet._boxCollider.enabled && IsInside(_coinMagnet._boxCollider, position, 0f, true)))
            {
                trophy.OnTakeTrophy();
            }
        }
    }

    public void TouchLeftBegin()
    {
        _isTouchLeft = true;
    }

    public void TouchLeftEnd()
    {
        _isTouchLeft = false;
    }

    public void TouchRightBegin()
    {
        _isTouchRight = true;
    }

    public void TouchRightEnd()
    {
        _isTouchRight = false;
    }

    public void Jump()
    {
        _isHoldJump = true;
        if (_isGround && _isCanControl)
        {
            _velocityY = _speedJump;
            _isGround = false;
            PlaySound(_soundJump);
        }
    }

    public void JumpEnd()
    {
        _isHoldJump = false;
    }
}
