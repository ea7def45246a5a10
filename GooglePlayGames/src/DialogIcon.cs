/*
 * Holds the copy of an item icon shown inside Dialog. SetIcon destroys existing children,
 * instantiates the given icon under this transform at its position and can scale the copy's Icon
 * child. DeleteChildren destroys the last copy.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogIcon : MonoBehaviour {
    private GameObject iconObj;

    public void SetIcon(GameObject icon)
    {
        foreach (Transform child in this.gameObject.transform)
        {
            GameObject.Destroy(child.gameObject);
        }
        iconObj = Instantiate(icon);
        iconObj.transform.SetParent(this.transform, false);
        iconObj.transform.position = this.transform.position;
    }

    public void SetIcon(GameObject icon, float scale)
    {
        foreach (Transform child in this.gameObject.transform)
        {
            GameObject.Destroy(child.gameObject);
        }
        iconObj = Instantiate(icon);
        iconObj.transform.SetParent(this.transform, false);
        iconObj.transform.position = this.transform.position;
        if (scale != 1.0f)
        {
            // FindChild searches only direct children named Icon; a scale of exactly 1 leaves the
            // copy's scale unchanged.
            iconObj.transform.FindChild("Icon").localScale = new Vector3(scale, scale, 1);
        }
    }

    public void DeleteChildren()
    {
        GameObject.Destroy(iconObj);
    }
}
