/*
 * Maps tile names to prefab entries set in the inspector and builds tile instances from them. Init
 * must run first: it stores this instance in the static _this and fills the name-to-index
 * dictionary. InitPrefab and InitPrefabEditor read both through _this, so every subclass component
 * uses the list of whichever instance last called Init. At runtime InitPrefab takes an object from
 * the road pool, may add seasonal snow, rebuilds its LOD levels by quality setting, applies a
 * shared material and places it at its parent's origin. InitPrefabEditor instantiates directly and
 * only does the material and placement steps.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Tile
{
    /// <summary>
    /// Subclasses named after tiles call the parameterless InitPrefab, which uses their own class
    /// name as the lookup key.
    /// </summary>
    public class TileInterface : MonoBehaviour
    {
        /// <summary>
        /// Set by Init. Both InitPrefab variants read the list and dictionary through this
        /// reference rather than through the instance they were called on.
        /// </summary>
        public static TileInterface _this;
        public TileDetail[] _listTile;
        /// <summary>
        /// Maps a tile name to its index in _listTile. It is built by InitDictionary and stays null
        /// until Init runs.
        /// </summary>
        private Dictionary<string, int> _dictionaryClassName;


        private void InitDictionary()
        {
            _dictionaryClassName = new Dictionary<string, int>();
            for (int i = 0; i < _listTile.Length; i++)
            {
                // Dictionary.Add throws on a repeated or null Name, so every entry in _listTile
                // needs a distinct name before Init.
                _dictionaryClassName.Add(_listTile[i].Name, i);
            }
        }
        /// <summary>
        /// One inspector slot: the lookup name and the prefab spawned for it. A null _model leaves
        /// InitPrefab with nothing to spawn.
        /// </summary>
        [System.Serializable]
        public class TileDetail
        {
            public string Name;
            public GameObject _model;
        }
        public void Init()
        {
            _this = this;
            InitDictionary();
        }

        /// <summary>
        /// Sizes a BoxCollider on parentObject to the combined world bounds of every MeshRenderer
        /// under modelObject, adding the collider if there is none.
        /// </summary>
        private void FitColliderToChildren(GameObject parentObject, GameObject modelObject) {
            var box = parentObject.GetComponent<BoxCollider>();
            if (box == null ) {
                box = parentObject.AddComponent<BoxCollider>();
            }
            var b = new Bounds(Vector3.zero, Vector3.zero);
            bool init = false;

            // Get all nested renderers within the model object
            var renderers = modelObject.GetComponentsInChildren<MeshRenderer>();
            foreach (var rend in renderers) {
                // The first renderer's bounds seed b, so the box grows from a real renderer rather
                // than from a zero box at the origin.
                if (init)
                    b.Encapsulate(rend.bounds);
                else {
                    b = rend.bounds;
                    init = true;
                }
            }
            if (init) {
                // The center is the bounds center minus the model's world position, and the size
                // is the world-space size. Example: bounds centered at (5,1,0) with the model at
                // (5,0,0) give a center of (0,1,0).
                box.center = b.center - modelObject.transform.position;
                box.size = b.size;
            } else {
                // With no mesh renderers the box collapses to zero size at the origin.
                box.center = Vector3.zero;
                box.size = Vector3.zero;
            }


        }

        /// <summary>
        /// Builds one runtime tile for className under tranformParent. It returns null when the
        /// model is missing, when the pool gives nothing, or when any step throws; the error is
        /// logged in that last case.
        /// </summary>
        public GameObject InitPrefab(string className, Transform tranformParent, Material _material = null)
        {
            try {
                int index = 0;
                // TryGetValue leaves index at 0 when the name is absent, so an unknown name spawns
                // the first entry instead of failing.
                _this._dictionaryClassName.TryGetValue(className, out index);
                TileDetail data = _this._listTile[index];
                GameObject _clone = null;

                GameObject _model = data._model;
                if (_clone == null && _model != null) {
                    // The pool is asked for an object by the model's name, with the model itself
                    // passed along.
                    _clone = RoadPoolManager.instance.getPoolObject(_model.name, _model);
                    
                    if (_clone) {
                        // Snow is decided again each time a tile comes out of the pool, before the
                        // clone is activated.
                        SetEviromentParticles(_clone);

                        //Quality
                        if (SaveGame._this.dataSaveDetail.currentQualitySetting % 3 < 2) {
                            // Quality settings with a remainder of 0 or 1 after dividing by 3 take
                            // this branch. For example, 4 (4 % 3 = 1) lands here and 5 (remainder
                            // 2) goes to the else branch.
                            LODGroup lODGroup = _clone.GetComponent<LODGroup>();
                            if (lODGroup) {
                                lODGroup.fadeMode = LODFadeMode.CrossFade;
                                LOD[] allLOD = lODGroup.GetLODs();
                                // Needs at least three levels. The group is rebuilt from levels 1
                                // and 2 only, and level 0's renderers are hidden. Old level 1
                                // shows only while the tile fills at least 99% of screen height,
                                // and below 4% the tile is culled.
                                if (allLOD.Length >= 3) {
                                    LOD[] lods =
                                   {
                                        new LOD(0.99f, allLOD[1].renderers),
                                        new LOD(0.04f, allLOD[2].renderers)
                                    };
                                    lODGroup.SetLODs(lods);
                                    HideRenderers(allLOD[0].renderers);
                                }
                            }
                        } else {
                            LODGroup lODGroup = _clone.GetComponent<LODGroup>();
                            if (lODGroup) {
                                lODGroup.fadeMode = LODFadeMode.CrossFade;
                                LOD[] allLOD = lODGroup.GetLODs();
                                // Old level 1 shows above 40% of screen height, otherwise old
                                // level 2. A last threshold of 0 means the tile is never culled
                                // for being small on screen.
                                if (allLOD.Length >= 3) {
                                    LOD[] lods =
                                   {
                                        new LOD(0.40f, allLOD[1].renderers),
                                        new LOD(0f, allLOD[2].renderers)
                                    };
                                    lODGroup.SetLODs(lods);
                                    HideRenderers(allLOD[0].renderers);

                                }
                            }
                        }

                        // The clone is activated only after its particles and LOD levels are set.
                        _clone.SetActive(true);
                    }
                }
                // A material passed by the caller wins. Otherwise a model named TilePortal gets
                // the portal material and every other model gets the platform material.
                if (_material == null && _model != null) {
                    switch (_model.name) {
                        case "TilePortal":
                            _material = TextureManager.Instance.GetMaterialPortal();
                            break;

                        default:
                            _material = TextureManager.Instance.GetMaterialPlatform();
                            break;
                    }
                 
                }
                if (_material != null) {
                    ReskinSpecialEventParams specialEvent = GameManagerConrol.Instance._specialEventConfig;
                    // With no clone this call throws, which ends in the catch and a null result.
                    var renderers = _clone.GetComponentsInChildren<MeshRenderer>();
                    foreach (var rend in renderers) {
                        // Renderers whose object name contains any of the special event's prefixes
                        // keep their own material and shadow settings.
                        bool isIgnore = false;
                        if (specialEvent) {
                            foreach (var name in specialEvent._eventPrefix) {
                                if (rend.gameObject.name.Contains(name)) {
                                    isIgnore = true;
                                    break;
                                }
                            }
                        }
                        if (isIgnore) {
                            continue;
                        }
                        // Each remaining renderer gets the shared material and receives shadows
                        // but casts none.
                        rend.material = _material;
                        rend.receiveShadows = true;
                        rend.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
                    }
                }
                if (_clone != null) {
                    // The clone is reparented and reset to the parent's origin, unit scale and no
                    // rotation, so a pooled object loses its earlier placement.
                    _clone.transform.SetParent(tranformParent);
                    _clone.transform.localPosition = Vector3.zero;
                    _clone.transform.localScale = Vector3.one;
                    _clone.transform.localRotation = Quaternion.identity;
                }
                return _clone;
            } catch (Exception ex) {
                // Any exception is logged, and the method falls through to return null.
                Debug.LogError("TileInterface init failed : " + ex);
            }

            return null;
        }


        /// <summary>
        /// A renderer left out of every LOD level would always draw, so the dropped top level's
        /// renderers are turned off.
        /// </summary>
        public static void HideRenderers(Renderer[] renderers)
        {
            foreach (Renderer rend in renderers) {
                rend.enabled = false;
            }
        }

        /// <summary>
        /// Editor variant that instantiates directly instead of pooling. It skips particles, LOD
        /// changes and the event prefix filter. It has no try/catch, so a missing model throws to
        /// the caller.
        /// </summary>
        public GameObject InitPrefabEditor(string className, Transform tranformParent, Material _material = null)
        {
           

            int index = 0; 
            // An unknown name falls back to entry 0, as in InitPrefab.
            _this._dictionaryClassName.TryGetValue(className, out index);
            TileDetail data = _this._listTile[index];
            GameObject _clone = null;

            GameObject _model = data._model;
            if (_clone == null) {
                _clone = Instantiate(_model);
                _clone.SetActive(true);
            }
            if (_material == null) {
                switch (_model.name) {
                    case "TilePortal":
                        _material = TextureManager.Instance.GetMaterialPortal();
                        break;

                    default:
                        _material = TextureManager.Instance.GetMaterialPlatform();
                        break;
                }

            }
            if (_material != null) {
                var renderers = _clone.GetComponentsInChildren<MeshRenderer>();
                foreach (var rend in renderers) {
                    rend.material = _material;
                    rend.receiveShadows = true;
                    rend.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
                }
            }
            _clone.transform.SetParent(tranformParent);
            _clone.transform.localPosition = Vector3.zero;
            _clone.transform.localScale = Vector3.one;
            _clone.transform.localRotation = Quaternion.identity;
            return _clone;
        }
        /// <summary>
        /// Looks up the runtime class name, so a TileTwo component fetches the TileTwo entry and
        /// parents the tile under its own transform.
        /// </summary>
        public virtual GameObject InitPrefab(Material _material = null)
        {
            return InitPrefab(GetType().Name, transform, _material);
        }

        /// <summary>
        /// Editor reset fills 26 slots but only indices 0-20 have names; the rest get a placeholder
        /// name with their index, so InitDictionary still sees each name once.
        /// </summary>
        void Reset()
        {
            _listTile = new TileDetail[26];
            for (int i = 0; i < _listTile.Length; i++)
            {
                _listTile[i] = new TileDetail() { Name = GetClassName(i) };
            }
        }
        /// <summary>
        /// Gives the fixed name for each Reset slot; indices beyond 20 fall to the numbered
        /// placeholder.
        /// </summary>
        string GetClassName(int index)
        {
            switch (index)
            {
                case 0:
                    return "TileBend";
                case 1:
                    return "TileHalfOne";
                case 2:
                    return "TileHalfTwo";
                case 3:
                    return "TileHalfThree";
                case 4:
                    return "TileHalfFour";
                case 5:
                    return "TileHalfFive";
                case 6:
                    return "TileHalfConect";
                case 7:
                    return "TileHalfHead";
                case 8:
                    return "TileHead";
                case 9:
                    return "TileOne";
                case 10:
                    return "TileThree";
                case 11:
                    return "TileTwo";
                case 12:
                    return "TileFour";
                case 13:
                    return "TileFive";
                case 14:
                    return "TilePortal";
                case 15:
                    return "TileFive_X2";
                case 16:
                    return "TileHead_X2";
                case 17:
                    return "TileOne_X2";
                case 18:
                    return "TileTwo_X2";
                case 19:
                    return "TileBend1_5";
                case 20:
                    return "TileBend_X2";

                default:
                    return "Need add more " + index;
            }
        }

        public void SetEviromentParticles(GameObject clone) {
            // Runs only when the reskin event is enabled and the segment manager flags a special
            // event. It then chooses by the current event: Christmas adds snow, and the other
            // values do nothing here.
            if (!(GameManagerConrol.Instance.IsEnableReskinEvent() && SegmentManager._this._isSpecialEvent)) {
                return;
            }
            ReskinSpecialEventParams _eventData = GameManagerConrol.Instance._specialEventConfig;
            switch (GameManagerConrol.Instance.GetCurrentSpecialEvent()) {
                case SPECIAL_EVENT.NONE:
                break;
                case SPECIAL_EVENT.XMAS_EVENT:
                SetEviromentXmas(clone, _eventData);
                break;
                case SPECIAL_EVENT.SPRING_EVENT:
                SetEviromentSpring();
                break;
                default:
                break;
            }
        }

        /// <summary>
        /// Snow is shown with chance of _percentSnow percent; an existing emitter is reused,
        /// otherwise one is created 20 units above the tile.
        /// </summary>
        void SetEviromentXmas(GameObject clone, ReskinSpecialEventParams eventData) {
            // The emitter is found by the prefab's name, and a new one is given that same name
            // below. A pooled tile therefore reuses its emitter next time instead of stacking
            // copies.
            var objectSnow = FBUtils.findChildRecursively(clone.transform, eventData._particleEnviroment.name);
            // The int overload returns 0 to 99, so a _percentSnow of 0 never triggers.
            float ran = UnityEngine.Random.Range(0, 100);
            // Example: with a _percentSnow of 30, rolls 0 to 29 show snow, which is 30 of the 100
            // possible values.
            if (ran < SegmentManager._this._percentSnow) {
                if (objectSnow != null) {
                    var emitter = objectSnow.GetComponent<ParticleSystem>();
                    objectSnow.gameObject.SetActive(true);
                    // Restarting from time 0 replays the effect from its beginning on a reused
                    // tile.
                    emitter.time = 0;
                    emitter.Play();
                } else {
                    ParticleSystem part = Instantiate(eventData._particleEnviroment);
                    part.name = eventData._particleEnviroment.name;
                    part.gameObject.transform.SetParent(clone.transform);
                    part.gameObject.transform.localPosition = new Vector3(0, 20, 0);
                    part.gameObject.SetActive(true);
                    part.time = 0;
                    part.Play();
                }
            } else {
                if (objectSnow != null) {
                    // A failed roll hides any leftover emitter, so a recycled tile does not keep
                    // earlier snow.
                    objectSnow.gameObject.SetActive(false);
                }
            }
        }

        void SetEviromentSpring() {
            
        }
        
    }
}
