/*
 * Inspector holder pairing a scroller controller with an item type.
 */
using UnityEngine;

public class ScrollerControllerSettings : MonoBehaviour
{
    public CharacterWeaponScrollerController scrollerController;
    public ItemType itemTypeToDisplay;

    private void OnEnable()
    {
    }
}
