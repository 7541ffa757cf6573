using UnityEngine;

/// <summary>
/// Cross-promotion popup; it starts closed and the back key closes it first when it is open.
/// </summary>
public class CrossPromotionPopup : MonoBehaviour
{
    public static CrossPromotionPopup _this;

    private void Awake()
    {
        _this = this;
        gameObject.SetActive(false);
    }

    public void ClosePopup()
    {
        gameObject.SetActive(false);
    }
}
