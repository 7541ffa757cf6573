/*
 * Keeps a fixed pool of Cached clouds scattered around the main character. Start fills the pool
 * from the first child plus clones of _model, and Respawn hides each cloud and places it through
 * AddPartical. Each finished cloud returns to AddPartical and is placed again. At quality level 3
 * or below the manager is deactivated, which also stops the clouds' coroutines since they run on
 * it.
 */
using UnityEngine;
public class ParticalCloudSmokeManager : MonoBehaviour
{
    public static ParticalCloudSmokeManager _this;
	public ParticalCloudSmoke _model;
	public float DeltaY;
	private ParticalCloudSmoke[] _listPartical;
    public int Cached = 20;

    public float Width = 80.0f;
    public float Height = 80.0f;
    public float Far = 80.0f;

	void Awake ()
	{
        _this = this;
	}

	void Start ()
	{
		// Needs Cached of at least 1 and a first child carrying ParticalCloudSmoke.
		_listPartical = new ParticalCloudSmoke[Cached];
		_listPartical [0] = transform.GetChild (0).GetComponent<ParticalCloudSmoke> ();
		Transform currentTransform = transform;
		for (int i = 1; i < _listPartical.Length; i++) {
			ParticalCloudSmoke newPar = Instantiate (_model, Vector3.zero, Quaternion.identity);
			newPar.transform.parent = currentTransform;
			_listPartical [i] = newPar;
		}
		Respawn ();
        OnChangeQualitySetting();
	}

	public void Respawn ()
	{
		foreach (ParticalCloudSmoke cloud in _listPartical) {
			cloud.gameObject.SetActive (false);
            AddPartical(cloud);
		}
	}
    public void OnChangeQualitySetting ()
    {
        if (QualitySettings.GetQualityLevel() <= 3)
        {
            gameObject.SetActive(false);
        }
        else if (!gameObject.activeSelf)
        {
            // Clouds dropped while the low tier hid them are placed again.
            gameObject.SetActive(true);
            Respawn();
        }
    }
    public void AddPartical(ParticalCloudSmoke cloud)
    {
        if (QualitySettings.GetQualityLevel() <= 3)
        {
            return;
        }
        Vector3 position = MainCharacter._this._transform.position;
        float eulY = MainCharacter._this._transform.eulerAngles.y;

        // Example with the defaults: up to 80 ahead, 0 to 80 plus DeltaY below, and up to 40 to
        // one side.
        position += MainCharacter._this._transform.forward * Random.Range(0, Far);
        position += -MainCharacter._this._transform.up * (Random.Range(0, Height) + DeltaY);

        // Integer Range excludes its upper bound, so rd is 0 or 1 and each side is equally likely.
        int rd = Random.Range(0, 2);
        if (rd == 0)
        {
            position += -MainCharacter._this._transform.right * Random.Range(0, Width * 0.5f);
        }
        else if (rd == 1)
        {
            position += MainCharacter._this._transform.right * Random.Range(0, Width * 0.5f);
        }
        cloud.Init(position, eulY, this);
    }
}
