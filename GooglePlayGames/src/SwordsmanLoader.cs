/*
 * Spawns Swordsman enemies one per frame. Unlike the other loaders, each entry has its own prefab,
 * so obj[ii], pos[ii] and data[ii] are used together, and obj and pos need at least data.Count
 * entries.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Swordsmanオブジェクトを生成するクラス
/// </summary>
public class SwordsmanLoader : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; InstanceAsync needs a loader instance to have awakened first.
    /// </summary>
    public static SwordsmanLoader myself;

    void Awake()
    {
        myself = this;
    }

    /// <summary>
    /// SwordsmanData関連の記述
    /// </summary>
    /// <param name="data">敵データ</param>
    /// <param name="pos">生成する位置</param>
    /// <param name="obj">生成するプレハブ</param>
    /// <param name="parent">生成する状態の親</param>
    public static void InstanceAsync(List<SwordsmanData> data, List<Vector3> pos, List<GameObject> obj, Transform parent)
    {
        myself.StartCoroutine(myself.CreateObject(data, pos, obj, parent));
    }

    /// <summary>
    /// SwordsmanData関連
    /// </summary>
    /// <returns></returns>
    public System.Collections.IEnumerator CreateObject(List<SwordsmanData> data, List<Vector3> pos, List<GameObject> obj, Transform parent)
    {
        for (int ii = 0; ii < data.Count; ii++)
        {
            GameObject clone = Instantiate(obj[ii]);
            clone.transform.SetParent(parent);
            clone.transform.position = pos[ii];
            // Each prefab in obj must carry a Swordsman component to receive its data.
            clone.GetComponent<Swordsman>().SetData(data[ii]);
            // キャラ出す前に次のフレームへ進め
            yield return null;
        }
    }
}
