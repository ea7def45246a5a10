using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 床ブロックのオブジェクトを1フレームに1つずつ生成するクラス
/// </summary>
public class FloorBlockLodaer : MonoBehaviour
{
    /// <summary>
    /// The last instance to run Awake wins; InstanceAsync requires one to exist in the scene before
    /// it is called.
    /// </summary>
    public static FloorBlockLodaer block;

    void Awake()
    {
        block = this;
    }

    /// <summary>
    /// 受け取った情報からオブジェクトを生成する
    /// </summary>
    /// <param name="objects">生成するプレハブ</param>
    /// <param name="pos">生成する位置</param>
    /// <param name="parent">生成する状態の親</param>
    public static void InstanceAsync(List<GameObject> objects, List<Vector3> pos, Transform parent)
    {
        // コルーチンが動くためにMonoBehaviorを継承することとUpdateは動かす必要がないのでStartCoroutineから始める
        block.StartCoroutine(block.CreateObject(objects, pos, parent));
    }

    /// <summary>
    /// 生成処理
    /// </summary>
    public System.Collections.IEnumerator CreateObject(List<GameObject> objects, List<Vector3> pos, Transform parent)
    {
        // pos must have at least as many entries as objects, or pos[ii] throws; an empty list
        // spawns nothing and the coroutine ends at once.
        for (int ii = 0; ii < objects.Count; ii++)
        {
            GameObject obj = Instantiate(objects[ii]);
            obj.transform.SetParent(parent);
            obj.transform.position = pos[ii];

            // Matching relies on Unity's "(Clone)" suffix, so a renamed prefab silently skips
            // SetLength.
            if (obj.name == "ItemObject(Clone)")
            {
                // The z position is truncated to int, e.g. z = 12.7 gives a length of 12.
                obj.GetComponent<ItemObjectController>().SetLength((int)obj.transform.position.z);
            }
            else if (obj.name == "Chest(Clone)")
            {
                obj.GetComponent<ChestController>().SetLength((int)obj.transform.position.z);
            }

            // キャラ出す前に次のフレームへ進め
            yield return null;
        }
    }
}
