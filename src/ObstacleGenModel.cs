/*
 * Puts a pooled copy of the ModelGen prefab under this object and prepares it for the current
 * quality setting. InitPrefab reuses objectGen if already set, otherwise takes one from
 * RoadPoolManager. It then reworks the LOD group, switches special-event variant children through
 * SetObjectEvent, reparents and resets the object, swaps in a shared material chosen by prefab
 * name, and sets up the first mesh collider found. That collider is cached, so SetCheckCollier can
 * switch it only after an InitPrefab call has found one.
 */
using UnityEngine;
using UnityEngine.Rendering;
public class ObstacleGenModel : MonoBehaviour
{
	public GameObject ModelGen;
	/// <summary>
	/// Spawned instance; once set, every later InitPrefab call reuses it instead of taking a new
	/// one from the pool.
	/// </summary>
	public GameObject objectGen=null;
	/// <summary>
	/// Cached by the first InitPrefab that finds a MeshCollider in objectGen and never cleared
	/// afterwards.
	/// </summary>
	private MeshCollider meshcolider=null;
	public ShadowCastingMode _shadowMode = ShadowCastingMode.Off;
    /// <summary>
    /// When false, the mesh collider is kept disabled, and on quality settings whose value mod 3 is
    /// below 2 no model is spawned at all.
    /// </summary>
    public bool IsUseColider = true;
    /// <summary>
    /// Works only on direct children of objectGen. For each child whose name contains an event
    /// prefix, the name with the prefix removed is looked up anywhere under objectGen; for example,
    /// child Event_Rock with prefix Event_ pairs with Rock. During a special event the prefixed
    /// child is shown and its plain pair hidden, otherwise the reverse. Replace strips every
    /// occurrence of the prefix, not only a leading one.
    /// </summary>
    public void SetObjectEvent(ref GameObject objectGen)
    {
        if (objectGen == null || GameManagerConrol.Instance.IsEnableReskinEvent() == false)
        {
            return;
        }
        foreach (Transform child in objectGen.transform)
        {
            foreach (string strPrefix in GameManagerConrol.Instance._specialEventConfig._eventPrefix)
            {
                if (child.name.Contains(strPrefix))
                {
                    string strNoPrefix = child.name;
                    strNoPrefix = strNoPrefix.Replace(strPrefix, string.Empty);
                    Transform childNoPrefix = FBUtils.findChildRecursively(objectGen.transform, strNoPrefix);
                    Transform childPrefix = child.transform;
                    if (SegmentManager._this._isSpecialEvent)
                    {
                        if (childPrefix != null)
                        {
                            childPrefix.gameObject.SetActive(true);
                        }
                        if (childNoPrefix != null)
                        {
                            childNoPrefix.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        if (childPrefix != null)
                        {
                            childPrefix.gameObject.SetActive(false);
                        }
                        if (childNoPrefix != null)
                        {
                            childNoPrefix.gameObject.SetActive(true);
                        }
                    }
                }
            }
        }
    }
	/// <summary>
	/// Returns objectGen, which can be null when ModelGen is missing, the pool gives nothing, or
	/// the low-quality skip applies before anything was spawned.
	/// </summary>
	public GameObject InitPrefab(bool isCheckCollider,Material _material = null)
	{
        if (ModelGen != null)
        {
            bool isInitPrefabOrCollier = true;
            // Example: setting 4 gives 4 % 3 = 1, below 2, so an object without collider use is
            // skipped; setting 5 gives 2 and is still spawned.
            if (IsUseColider == false && (SaveGame._this.dataSaveDetail.currentQualitySetting % 3) < 2)
            {
                isInitPrefabOrCollier = false;
            }
            if (isInitPrefabOrCollier == true)
            {
                string prefabName = ModelGen.name.ToLower();
                bool isResetMaterial = true;
                // The chosen material overwrites the _material argument; checks run on the
                // lower-cased prefab name, the first match wins, and decor is the fallback.
                if (TextureManager.Instance.HasUseIslandHold(prefabName) == true)
                {
                    _material = TextureManager.Instance.GetMaterialIslandHold();
                }
                else if (TextureManager.Instance.HasUseIsland(prefabName) == true)
                {
                    _material = TextureManager.Instance.GetMaterialIsland();
                }
                else if (TextureManager.Instance.HasUseLeafAlpha(prefabName) == true)
                {
                    _material = TextureManager.Instance.GetMaterialLeafAlpha();
                }
                else if (TextureManager.Instance.HasUseMountain(prefabName) == true)
                {
                    _material = TextureManager.Instance.GetMaterialMountain();
                }
                else
                {
                    _material = TextureManager.Instance.GetMaterialDecor();
                }
                Transform currentTran = transform;
                if (objectGen == null)
                {
                    objectGen = RoadPoolManager.instance.getPoolObject(ModelGen.name, ModelGen);
                    if (objectGen == null)
                        return null;
                }

                // Here the original first LOD level is dropped. The former second level is used
                // only while the object fills over 99% of screen height, the former third down to
                // 4%, and below that the object is culled.
                if ((SaveGame._this.dataSaveDetail.currentQualitySetting % 3) < 2)
                {

                    LODGroup l_OBJlodGroup = objectGen.GetComponent<LODGroup>();
                    if (l_OBJlodGroup)
                    {
                        l_OBJlodGroup.fadeMode = LODFadeMode.CrossFade;

                        LOD[] l_lods = l_OBJlodGroup.GetLODs();
                        // Groups with fewer than three levels stay unchanged, including a group
                        // already cut to two by an earlier call on the same objectGen.
                        if (l_lods.Length >= 3)
                        {
                            LOD[] l_NewLodList = new LOD[2];
                            l_NewLodList[0] = new LOD(0.99f, l_lods[1].renderers);
                            l_NewLodList[1] = new LOD(0.04f, l_lods[2].renderers);
                            l_OBJlodGroup.SetLODs(l_NewLodList);
                            Tile.TileInterface.HideRenderers(l_lods[0].renderers);
                        }
                    }
                }
                else
                {
                    LODGroup l_OBJlodGroup = objectGen.GetComponent<LODGroup>();
                    if (l_OBJlodGroup)
                    {
                        l_OBJlodGroup.fadeMode = LODFadeMode.CrossFade;

                        LOD[] l_lods = l_OBJlodGroup.GetLODs();
                        if (l_lods.Length >= 3)
                        {
                            LOD[] l_NewLodList = new LOD[2];
                            // Here the former third level's zero threshold means the object is
                            // never culled by screen size.
                            l_NewLodList[0] = new LOD(0.4f, l_lods[1].renderers);
                            //set full quailty
                            l_NewLodList[1] = new LOD(0.0f, l_lods[2].renderers);
                            l_OBJlodGroup.SetLODs(l_NewLodList);
                            Tile.TileInterface.HideRenderers(l_lods[0].renderers);
                        }
                    }
                }

                SetObjectEvent(ref objectGen);

                objectGen.SetActive(true);
                objectGen.transform.SetParent(currentTran);
                objectGen.transform.localPosition = Vector3.zero;
                objectGen.transform.localRotation = Quaternion.identity;
                objectGen.transform.localScale = Vector3.one;
                // Only direct children take this object's layer; deeper descendants and objectGen
                // itself keep theirs.
                for (int i = 0; i < objectGen.transform.childCount; i++)
                    objectGen.transform.GetChild(i).gameObject.layer = currentTran.gameObject.layer;

                //Réinit material
                ReskinSpecialEventParams currentReskinSpecialEventParams = GameManagerConrol.Instance._specialEventConfig;
                MeshRenderer[] renders = objectGen.GetComponentsInChildren<MeshRenderer>();
                if (_material != null && isResetMaterial == true)
                {
                    foreach (MeshRenderer render in renders)
                    {
                        //Đề phòng việc reinit material => mat cũ
                        bool isResetMeshRender = true;
                        // While the reskin event is enabled, renderers whose names contain an
                        // event prefix keep their own material.
                        if (GameManagerConrol.Instance.IsEnableReskinEvent() == true && currentReskinSpecialEventParams)
                        {
                            foreach (string strPrefix in currentReskinSpecialEventParams._eventPrefix)
                            {
                                if (render.gameObject.name.Contains(strPrefix))
                                {
                                    isResetMeshRender = false;
                                    break;
                                }
                            }
                        }
                        if (isResetMeshRender == true)
                        {
                            render.material = _material;
                            render.receiveShadows = false;
                        }
                    }
                }

                if (meshcolider == null)
                {
                    meshcolider = objectGen.GetComponentInChildren<MeshCollider>();
                }
                if (meshcolider != null)
                {
                    meshcolider.transform.localScale = Vector3.one;
                    meshcolider.transform.localRotation = Quaternion.identity;
                    // With collider use on, the caller's isCheckCollider decides; with it off, the
                    // collider is always disabled.
                    if (IsUseColider == true)
                    {
                        meshcolider.enabled = isCheckCollider;
                    }
                    else
                    {
                        meshcolider.enabled = IsUseColider;
                    }
                }
            }
        }
		return objectGen;
	}
    public void SetCheckCollier(bool isUse)
    {
        // Does nothing before InitPrefab has cached a collider, and never turns one on when
        // IsUseColider is false.
        if (meshcolider != null && IsUseColider == true)
        {
            meshcolider.enabled = isUse;
        }
    }
}
