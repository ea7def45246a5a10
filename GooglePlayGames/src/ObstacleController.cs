using UnityEngine;

/// <summary>
/// 障害物モデルを生成
/// </summary>
public class ObstacleController : MonoBehaviour
{
    /// <summary>
    /// 障害物モデル生成する
    /// </summary>
    public void SetObstacleData(GameObject gObj)
    {
        // モデルがない場合は生成しない
        if (gObj != null)
        {
            // モデルを複製
            GameObject go = Instantiate(gObj);
            // Passing false keeps the model's local transform, so it sits relative to this
            // obstacle, not at its world position.
            go.transform.SetParent(this.transform, false);
        }
    }
}
