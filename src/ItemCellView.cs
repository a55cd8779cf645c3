/*
 * Row view for the character and gear scroller. SetData copies a data entry into its text and
 * image and hides the description. Each frame, gear rows show the description only while that gear
 * is locked.
 */
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;

public class ItemCellView : EnhancedScrollerCellView
{
    public int itemID;

    public Text itemNameDisplay;
    public Text itemDescriptionDisplay;
    public Image itemImageDisplay;

    public ItemType itemType;
    
    public void SetData(ItemScrollerData data)
    {
        itemID = data.itemID;
        itemNameDisplay.text = data.itemName;
        itemDescriptionDisplay.text = data.itemDescription;
        itemImageDisplay.sprite = data.itemImage;
        itemType = data.itemType;

        itemDescriptionDisplay.enabled = false;
        // Runs the lock check at once, because a reused cell would otherwise keep the previous
        // entry's state until the next frame.
        Update();
    }

    private void Update()
    {
        if (itemType == ItemType.Gear)
        {
            if (GearUseSystem.IsUnlockedStatic(itemID))
            {
                itemDescriptionDisplay.enabled = false;
            }
            else
            {
                itemDescriptionDisplay.enabled = true;
            }
        }
    }
}
