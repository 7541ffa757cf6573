/*
 * Holds a fixed pool of 20 ParticalFollow effects built in Start from the first child plus clones
 * of _model. AddPartical starts the first inactive one at the given position; when all are
 * playing, the request is dropped.
 */
using UnityEngine;
public class ParticalFollowChar14 : MonoBehaviour
{
	public static ParticalFollowChar14 _this;
	
	public ParticalFollow _model;
	private ParticalFollow[] _listPartical;

	private int Cached = 20;
	void Awake ()
	{
		_this = this;
	}
	void Start ()
	{
		_listPartical = new ParticalFollow[Cached];
		// Start needs a first child carrying ParticalFollow.
		_listPartical [0] = transform.GetChild (0).GetComponent<ParticalFollow> ();
		Transform currentTransform = transform;
		for (int i = 1; i < _listPartical.Length; i++) {
			ParticalFollow newPar = Instantiate (_model, Vector3.zero, Quaternion.identity);
			newPar.transform.parent = currentTransform;
			_listPartical [i] = newPar;
		}
		Respawn ();
	}
	public void Respawn ()
	{
		for (int i = 0; i < _listPartical.Length; i++)
			_listPartical [i].gameObject.SetActive (false);
	}	
	public void AddPartical (Vector3 position)
	{		
		for (int i = 0; i < _listPartical.Length; i++) {
			if (!_listPartical [i].gameObject.activeSelf) {
				_listPartical [i].Init (position);
				break;
			}		
		}
	}

}
