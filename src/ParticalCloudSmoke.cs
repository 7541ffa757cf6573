/*
 * One cloud-smoke effect in a recycling loop. Init places and turns it; after a random delay it
 * plays, stays active for the particle duration plus OffsetCheat, hides, and hands itself back to
 * the manager's AddPartical, which calls Init again.
 */
using UnityEngine;
using System.Collections;
public class ParticalCloudSmoke : MonoBehaviour
{
	public ParticleSystem _partical;
    public float OffsetCheat = 0.5f;

    public float TimeStartMin = 0.5f;
    public float TimeStartMax = 1.0f;

    private Coroutine _currentCoroutine;
    private ParticalCloudSmokeManager _particalCloudSmokeManager;
	void Awake ()
	{
		_currentCoroutine = null;
	}
	public void Init (Vector3 position, float eulY, ParticalCloudSmokeManager particalCloudSmokeManager)
	{
        _particalCloudSmokeManager = particalCloudSmokeManager;

		this.transform.position = position;

        Vector3 eul = this.transform.eulerAngles;
        eul.y = eulY;
        this.transform.eulerAngles = eul;

		if (_currentCoroutine != null)
			_particalCloudSmokeManager.StopCoroutine (_currentCoroutine);
		// The coroutine runs on the manager because this object is inactive here and Unity can't
		// start coroutines on an inactive object; stopping the previous one keeps one cloud to a
		// single cycle.
		_currentCoroutine = _particalCloudSmokeManager.StartCoroutine (PlayPartical (Random.Range(TimeStartMin, TimeStartMax),_partical.duration + OffsetCheat));
	}
	IEnumerator PlayPartical (float startTime,float duration)
	{
        yield return new WaitForSeconds(startTime);
        gameObject.SetActive (true);
		_partical.Play ();
		yield return new WaitForSeconds (duration);
		gameObject.SetActive (false);
        _particalCloudSmokeManager.AddPartical(this);
	}
}
