using System.Collections.Generic;
using EvvaRio;

/// <summary>
/// Rows of the game's XML tables (Resources/XML), read through TableDataManager; each field is
/// filled from the element of the same name.
/// </summary>
public class Item
{
    public int ID;
    public int CategoryID;
    public string Name;
    public string Detail;
    public string ModelName;
    public int Rarity;
    /// <summary>
    /// The run length a chest must be at before it can hold this item.
    /// </summary>
    public int Conditions;

    public static Item GetItem(int id)
    {
        return new TableDataManager().Find<Item>("item", id.ToString());
    }

    public static List<Item> GetItemList()
    {
        return new TableDataManager().Search<Item>("item");
    }
}

public class ItemCategory
{
    public int ID;
    public string Name;
    public string Category;

    public static List<ItemCategory> GetItemCategoryList()
    {
        return new TableDataManager().Search<ItemCategory>("itemcategory");
    }

    public static ItemCategory GetItemCategory(int id)
    {
        return new TableDataManager().Find<ItemCategory>("itemcategory", id.ToString());
    }
}

public class Gacha
{
    public int ID;
    public int ItemID;
    public int Rate;

    public static List<Gacha> GetGacha()
    {
        return new TableDataManager().Search<Gacha>("gacha");
    }
}

public class Chest
{
    public int ID;
    public int ItemID;
    public int Rate;

    public static List<Chest> GetChest()
    {
        return new TableDataManager().Search<Chest>("chest");
    }
}

public class Enemy
{
    public int ID;
    public string Name;
    public string ModelName;

    public static List<Enemy> GetEnemyList()
    {
        return new TableDataManager().Search<Enemy>("enemy");
    }
}

public class Obstacle
{
    public int ID;
    public string Name;
}

public class Achieve
{
    public int ID;
    public int Category;
    public string Conditions;
    /// <summary>
    /// The achievement on the platform that its progress is reported to.
    /// </summary>
    public string BoardID;

    public static List<Achieve> GetAchieveList()
    {
        return new TableDataManager().Search<Achieve>("achieve");
    }
}

/// <summary>
/// Enemy settings: which way it faces, how near the player must be (cells), and its timings in
/// seconds.
/// </summary>
public class BowmanData
{
    public int ID;
    public string Direction;
    public float SearchRange;
    public float IntervalTime;
    public float WaitTime;
    public float Speed;
    public float FierIntervalTime;
    public int FireNumber;
}

public class SwordsmanData
{
    public int ID;
    public string Direction;
    public float IntervalTime;
    public float WaitTime;
}

public class HomingMagicianData
{
    public int ID;
    public string Direction;
    public float SearchRange;
    public float IntervalTime;
    public float WaitTime;
    public float Speed;
    public float AngleLimit;
    public float HomingTimeLimit;
}

public class LineMagicianData
{
    public int ID;
    public string Direction;
    public float SearchRange;
    public float IntervalTime;
    public float WaitTime;
    public float Speed;
}

public class RangeMagicianData
{
    public int ID;
    public string Direction;
    public float SearchRange;
    public float IntervalTime;
    public float WaitTime;
}
