/*
 * Resizes a sphere collider to the radius passed to SetTrophyMagnet.
 */
using UnityEngine;
public class TrophyMagnet : MonoBehaviour
{
    public SphereCollider _sphereCollider;
    public float _radius = 0.5f;

    public void SetTrophyMagnet(float rad)
    {
        _sphereCollider.radius = rad;
    }
}
