/*
 * Spawns a pooled effect object from ModelGen under this transform, scaled by Scale, and mutes its
 * AudioSource to match the saved sound setting; nothing is spawned when the quality setting mod 3
 * is 0.
 */
using UnityEngine;
public class ObstacleGenModelParticalSystem : MonoBehaviour
{
	public GameObject ModelGen;
	public AudioSource SoundSandEffect;
	public GameObject objectGen;
	public Vector3 Scale=Vector3.one;
	public GameObject InitPrefab ()
	{
        if (SaveGame._this.dataSaveDetail.currentQualitySetting % 3 == 0)// low==0
        {
            return null;
        }
        if (ModelGen != null) {                             
			Transform currentTran = transform;
			if (objectGen == null) {
                // A replacement from TextureManager overwrites ModelGen itself, so later calls
                // pool under the replacement's name.
                GameObject repaceObj = TextureManager.Instance.HasReplaceObject(ModelGen);
                if (repaceObj != null)
                {
                    ModelGen = repaceObj;
                }
                if (ModelGen != null)
                {
                    objectGen = RoadPoolManager.instance.getPoolObject(ModelGen.name, ModelGen);
                }
			}

			if (objectGen != null) {
				objectGen.SetActive (true);
				objectGen.transform.SetParent (currentTran);
				objectGen.transform.localPosition = Vector3.zero;
				objectGen.transform.localRotation = Quaternion.identity;
				objectGen.transform.localScale = Scale;
				SoundSandEffect = objectGen.GetComponent<AudioSource> ();										
			}
		
		}
        // Runs even when nothing was spawned, then applying to any source found earlier.
        ConfigSoundDecord();
		return objectGen;
	}
    public void ConfigSoundDecord()
    {
        if (SoundSandEffect != null)
        {
            SoundSandEffect.mute = !SaveGame._this.dataSaveDetail.isSoundOn;
        }
    }
}
