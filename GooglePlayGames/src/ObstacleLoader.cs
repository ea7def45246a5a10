/*
 * Spawns obstacle holders one per frame from a list of Obstacle entries. Each holder gets a model
 * loaded from Resources at Common.obstaclePath plus the entry's Name. Loaded models are cached by
 * path in two parallel lists, so each path is loaded from Resources only once.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Obstacleオブジェクトを生成
/// </summary>
public class ObstacleLoader : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; InstanceAsync needs a loader instance to have awakened first.
    /// </summary>
    public static ObstacleLoader myself;
    List<string> path = new List<string>();
    List<GameObject> obstacle = new List<GameObject>();

    void Awake()
    {
        myself = this;
    }

    /// <summary>
    /// 受け取った情報からObstacleを生成する
    /// </summary>
    /// <param name="obstacle">obstacleデータ</param>
    /// <param name="pos">生成する位置</param>
    /// <param name="obj">生成するプレハブ</param>
    /// <param name="parent">生成する状態の親</param>
    public static void InstanceAsync(List<Obstacle> obstacle, List<Vector3> pos,GameObject obj ,Transform parent)
    {
        myself.StartCoroutine(myself.CreateObject(obstacle,pos,obj,parent));
    }

    /// <summary>
    /// 生成処理
    /// </summary>
    public System.Collections.IEnumerator CreateObject(List<Obstacle> obstacle, List<Vector3> pos, GameObject obj ,Transform parent)
    {
        for (int ii = 0; ii < obstacle.Count; ii++)
        {
            GameObject clone = Instantiate(obj);
            clone.transform.SetParent(parent);
            clone.transform.position = pos[ii];
            clone.GetComponent<ObstacleController>().SetObstacleData(LoadObj(Common.obstaclePath + obstacle[ii].Name));   
            // キャラ出す前に次のフレームへ進め
            yield return null;
        }
    }
    /// <summary>
    /// Returns the cached prefab for a path, or loads and caches it. A failed load caches null too,
    /// and ObstacleController then creates no model for it.
    /// </summary>
    GameObject LoadObj(string path)
    {
        if (this.path.IndexOf(path) != -1)
        {
            return obstacle[this.path.IndexOf(path)];
        }
        GameObject obj = Resources.Load(path) as GameObject;
        this.path.Add(path);
        obstacle.Add(obj);
        return obj; 
    }
}
