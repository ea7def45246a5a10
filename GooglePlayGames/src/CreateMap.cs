/*
 * Reads the course table and places rows along z ahead of the player. Each row is a floor or river
 * strip plus per-lane pickups, logs, obstacles and enemies. Build runs at Start and on every
 * frame, adding rows until the next z is more than rowsAhead past the player; most objects spawn
 * through the asynchronous loader classes. After the table's last row, the index goes back to
 * loopRow, so the course repeats without end.
 */
using UnityEngine;
using System.Collections.Generic;
using EvvaRio;

/// <summary>
/// One row of the course table (Resources/XML/map). Kind is "floor", "river" or an enemy's
/// name; Cells has one code per lane from x = -LANES to LANES: "" nothing, Common.coinKey,
/// itemKey, chestKey, lotusKey, "w" a log, "o" + an Obstacle ID, "e" the row's enemy with its
/// data row DataID.
/// </summary>
public class MapData
{
    public int ID;
    public string Kind;
    public string Cells;
    public int DataID;
}

/// <summary>
/// Builds the course ahead of the player from the course table, row by row, as the player
/// advances; after the last row it goes on from loopRow.
/// </summary>
public class CreateMap : MonoBehaviour
{
    /// <summary>
    /// Cell i is placed at x = i - LANES, so with 7 cells, index 0 is x -3 and index 6 is x 3.
    /// </summary>
    public const int LANES = 3;

    public GameObject floor;
    public GameObject river;
    public GameObject wood;
    public GameObject lotus;
    public GameObject obstacle;
    public GameObject coin;
    public GameObject item;
    public GameObject chest;
    public GameObject bowman;
    public List<GameObject> swordsman;
    public GameObject homingMagician;
    public GameObject lineMagician;
    public GameObject rangeMagician;
    // プレイヤーより先に作っておく行数
    public int rowsAhead = 10;
    // 最後の行の後に戻る行
    public int loopRow = 1;
    // コインが出る確率(%)、コース全体で共通
    public int coinIncidence = 100;

    private Transform player;
    private List<MapData> map;
    private int mapIndex;
    /// <summary>
    /// This is the z of the next row to build; each row takes one unit of z.
    /// </summary>
    private int nextZ;

    void Start()
    {
        map = new TableDataManager().Search<MapData>("map");
        player = GameObject.FindGameObjectWithTag("Player").transform;
        // Starting at the player's rounded z puts the first row under the player.
        nextZ = Mathf.RoundToInt(player.position.z);
        Build();
    }

    void Update()
    {
        Build();
    }

    public int GetCoinIncidence()
    {
        return coinIncidence;
    }

    private void Build()
    {
        // An empty table builds nothing. For example, with the player at z 4.6 and rowsAhead 10,
        // rows are built up to z 14.
        while (map.Count > 0 && nextZ <= player.position.z + rowsAhead)
        {
            BuildRow(map[mapIndex], nextZ);
            nextZ++;
            // With 5 rows and loopRow 1, the order is 0,1,2,3,4,1,2,... so row 0 is used once. Min
            // keeps a loopRow past the end inside the table.
            mapIndex = mapIndex + 1 < map.Count ? mapIndex + 1 : Mathf.Min(loopRow, map.Count - 1);
        }
    }

    private void BuildRow(MapData row, int z)
    {
        TableDataManager tdm = new TableDataManager();
        List<GameObject> objects = new List<GameObject>();
        List<Vector3> positions = new List<Vector3>();
        List<Obstacle> obstacles = new List<Obstacle>();
        List<Vector3> obstaclePositions = new List<Vector3>();

        // The strip goes first in the list, at x 0 under the whole row.
        objects.Add(row.Kind == "river" ? river : floor);
        positions.Add(new Vector3(0, 0, z));

        // A null Cells becomes one empty cell, which places nothing.
        string[] cells = (row.Cells ?? string.Empty).Split(',');
        for (int i = 0; i < cells.Length; i++)
        {
            // Trim lets the table put spaces after its commas.
            string cell = cells[i].Trim();
            Vector3 pos = new Vector3(i - LANES, 0, z);
            GameObject prefab = null;
            if (cell == Common.coinKey) prefab = coin;
            else if (cell == Common.itemKey) prefab = item;
            else if (cell == Common.chestKey) prefab = chest;
            else if (cell == Common.lotusKey) prefab = lotus;
            else if (cell == "w") prefab = wood;
            else if (cell.StartsWith("o"))
            {
                // "o12" looks up obstacle ID "12". obstacles and obstaclePositions stay
                // index-aligned for the loader.
                obstacles.Add(tdm.Find<Obstacle>("obstacle", cell.Substring(1)));
                obstaclePositions.Add(pos);
            }
            else if (cell == "e") BuildEnemy(tdm, row, pos);

            if (prefab != null)
            {
                objects.Add(prefab);
                positions.Add(pos);
            }
        }

        // The strip and all pickups of the row go to the loader in one call, parented to this
        // object.
        FloorBlockLodaer.InstanceAsync(objects, positions, transform);
        if (obstacles.Count > 0)
        {
            ObstacleLoader.InstanceAsync(obstacles, obstaclePositions, obstacle, transform);
        }
    }

    private void BuildEnemy(TableDataManager tdm, MapData row, Vector3 pos)
    {
        // DataID is the key of the enemy's row in the table chosen by Kind; a Kind that matches no
        // case places nothing.
        string id = row.DataID.ToString();
        List<Vector3> positions = new List<Vector3> { pos };
        switch (row.Kind)
        {
            case "Bowman":
                // The bowman is instantiated directly rather than through a loader, so it exists
                // in this frame.
                GameObject clone = Instantiate(bowman);
                clone.transform.SetParent(transform);
                clone.transform.position = pos;
                clone.GetComponent<Bowman>().SetData(tdm.Find<BowmanData>("bowman", id));
                break;
            case "Swordsman":
                SwordsmanLoader.InstanceAsync(new List<SwordsmanData> { tdm.Find<SwordsmanData>("swordsman", id) }, positions,
                    new List<GameObject> { swordsman[row.DataID % swordsman.Count] }, transform);
                break;
            case "HomingMagician":
                HomingMagicianLoader.InstanceAsync(new List<HomingMagicianData> { tdm.Find<HomingMagicianData>("homingmagician", id) },
                    positions, homingMagician, transform);
                break;
            case "LineMagician":
                LineMagicianLoader.InstanceAsync(new List<LineMagicianData> { tdm.Find<LineMagicianData>("linemagician", id) },
                    positions, lineMagician, transform);
                break;
            case "RangeMagician":
                RangeMagicianLoader.InstanceAsync(new List<RangeMagicianData> { tdm.Find<RangeMagicianData>("rangemagician", id) },
                    positions, rangeMagician, transform);
                break;
        }
    }
}
