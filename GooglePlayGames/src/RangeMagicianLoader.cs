/*
 * Spawns RangeMagician enemies one clone per frame through a coroutine started on the static
 * instance. Entry ii of data and entry ii of pos go together, so pos must be at least as long as
 * data.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// RangeMagicianオブジェクトを生成するクラス
/// </summary>
public class RangeMagicianLoader : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, and the last instance to awaken is the one used; InstanceAsync needs it
    /// set before it is called.
    /// </summary>
    public static RangeMagicianLoader myself;

    void Awake()
    {
        myself = this;
    }

    /// <summary>
    /// 受け取った情報からRangeMagicianを生成する
    /// </summary>
    /// <param name="data">敵データ</param>
    /// <param name="pos">生成する位置</param>
    /// <param name="obj">生成するプレハブ</param>
    /// <param name="parent">生成する状態の親</param>
    public static void InstanceAsync(List<RangeMagicianData> data, List<Vector3> pos, GameObject obj, Transform parent)
    {
        myself.StartCoroutine(myself.CreateObject(data, pos, obj, parent));
    }

    /// <summary>
    /// 生成処理
    /// </summary>
    public System.Collections.IEnumerator CreateObject(List<RangeMagicianData> data, List<Vector3> pos, GameObject obj, Transform parent)
    {
        for (int ii = 0; ii < data.Count; ii++)
        {
            GameObject clone = Instantiate(obj);
            clone.transform.SetParent(parent);
            clone.transform.position = pos[ii];
            clone.GetComponent<RangeMagician>().SetData(data[ii]);
            // キャラ出す前に次のフレームへ進め
            yield return null;
        }
    }
}
