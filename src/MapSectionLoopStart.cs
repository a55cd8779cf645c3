using UnityEngine;

/// <summary>
/// Marks a tile set as looping: a PivotTileSets that has one keeps picking its tiles at random
/// until the current tile is ended, instead of running through them once.
/// </summary>
public class MapSectionLoopStart : MonoBehaviour
{
}
