using UnityEngine;

/// <summary>
/// Shows a copy of the collected item's model over the player for showTime seconds.
/// </summary>
public class ItemEffectController : MonoBehaviour
{
    public float showTime = 1.0f;

    public void SetItemObject(GameObject itemModel)
    {
        if (itemModel != null)
        {
            GameObject copy = Instantiate(itemModel);
            copy.transform.SetParent(transform, false);
        }
        Destroy(gameObject, showTime);
    }
}
