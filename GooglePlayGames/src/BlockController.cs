/*
 * Marks the block removable in Start when it has a positive touch limit, and reports whether it is
 * penetrable.
 */
using UnityEngine;
using EvvaRio;    //フレームワークを使うために記述が必要

using RoadCrossing_Custom;

public class BlockController : RCGBlock
{
    public bool isPenetration;

    // Use this for initialization
    void Start()
    {
        if (this.removeAfterTouches > 0)
        {
            this.isRemovable = true;
        }
    }

    public bool GetIsPenetration()
    {
        return isPenetration;
    }
}
