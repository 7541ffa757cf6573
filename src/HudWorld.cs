using UnityEngine;

/// <summary>
/// World page: information on the chosen world.
/// </summary>
public class HudWorld : MonoBehaviour
{
    public static HudWorld Instance;

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    public void LoadWorldInfo(int worldIndex)
    {
    }
}
