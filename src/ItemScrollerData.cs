/*
 * Inspector-filled entry for one character or gear row, matched to equipped ids by itemID.
 */
using UnityEngine;

[System.Serializable]
public class ItemScrollerData : MonoBehaviour
{
    public int itemID;

    public string itemName;
    [TextArea(1, 2)]
    public string itemDescription;
    public Sprite itemImage;
    public ItemType itemType;
}
