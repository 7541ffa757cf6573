/*
 * One pooled effect: on Init it moves to the position, plays once for its particle duration and
 * hides again; being inactive marks it free in ParticalFollowChar14's pool.
 */
using UnityEngine;
using System.Collections;
public class ParticalFollow : MonoBehaviour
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
			ParticalFollowChar14._this.StopCoroutine (_currrentCoroutine);
		_currrentCoroutine = ParticalFollowChar14._this.StartCoroutine (PlayPartical ());
	}
	IEnumerator PlayPartical ()
	{
		gameObject.SetActive (true);
		_partical.Play ();
		yield return new WaitForSeconds (_partical.duration);
		gameObject.SetActive (false);	
	}
}
