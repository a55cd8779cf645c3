/*
 * Marks a scroller entry that the item scroller sizes as a filler row.
 */
using UnityEngine;

public class BlankItemScrollerData : ItemScrollerData
{
    public bool topItem;
}
