/*
 * One pooled effect: on Init it moves to the position, plays once for its particle duration and
 * hides again; being inactive marks it free in ParticalFootManager's pool.
 */
using UnityEngine;
using System.Collections;
public class ParticalFoot : MonoBehaviour
{
	public ParticleSystem _partical;
	private Coroutine _currrentCoroutine;
	void Awake ()
	{
		_currrentCoroutine = null;
	}
	public void Init (Vector3 position)
	{
		this.transform.position = position;
		if (_currrentCoroutine != null)
			ParticalFootManager._this.StopCoroutine (_currrentCoroutine);
		_currrentCoroutine = ParticalFootManager._this.StartCoroutine (PlayPartical ());
	}
	IEnumerator PlayPartical ()
	{
		gameObject.SetActive (true);
		_partical.Play ();
		yield return new WaitForSeconds (_partical.duration);
		gameObject.SetActive (false);	
	}
}
