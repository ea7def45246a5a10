/*
 * Writes a category name into the first Text under this object; CollectionMain passes the
 * category's Name.
 */
using UnityEngine;
using UnityEngine.UI;

public class Signboard : MonoBehaviour {
    /// <summary>
    /// カテゴリーの名前を変更
    /// </summary>
    /// <param name="name"></param>
    public void SetCategory(string name)
    {
        gameObject.GetComponentInChildren<Text>().text = name;
    }
}
