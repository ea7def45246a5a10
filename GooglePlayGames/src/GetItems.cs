/*
 * A plain data holder that pairs an acquisition time with a first-get flag.
 */
using UnityEngine;

public class GetItems
{
    public int acquisitionTime { get; set; }

    public bool isFirstGet { get; set; }
}
