using UnityEngine;
using EnhancedUI.EnhancedScroller;
using EnhancedUI;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

public class CharacterWeaponScrollerController : MonoBehaviour, IEnhancedScrollerDelegate
{
    private SmallList<ItemScrollerData> _data;

    public EnhancedScroller scroller;

    public List<ItemScrollerData> itemList;

    public ItemType _itemTypeToDisplay;
    public BlankItemScrollerData blankItemScrollerData;
    public BlankItemCellView blankItemCellViewPrefab;
    public ItemCellView itemCellViewPrefab;
    public float itemCellHeight;

    public CharacterUseSystem itemEquipSystem;

    private int itemFocus;

    bool jumpOnce;
    float scrollTimer;

    void Awake()
    {
        scroller.ClearAll();
        _data = new SmallList<ItemScrollerData>();
        // Only entries of the chosen type are kept, and their order follows itemList, which sets
        // the data index of each one.
        foreach (ItemScrollerData item in itemList)
        {
            if (item.itemType == _itemTypeToDisplay)
            {
                _data.Add(item);
            }
        }
        // The blank entry always comes last, so the last real item sits at Count - 2.
        _data.Add(blankItemScrollerData);
        scroller.Delegate = this;
        scroller.ReloadData();
        // The callback is set after ReloadData, so the initial layout does not change the current
        // selection.
        scroller.scrollerScrolled = ScrollerScrolled;
    }

    private void OnEnable()
    {
        if (_itemTypeToDisplay == ItemType.Character)
        {
            Debug.Log("character equipped is " + itemEquipSystem.GetEquippedId());
            // Focus moves to the equipped item, and if no entry matches, the scroller stays where
            // it was.
            for (int i = 0; i < _data.Count; i++)
            {
                if (_data[i].itemID == itemEquipSystem.GetEquippedId())
                {
                    itemFocus = i;
                    jumpOnce = false;
                    scrollTimer = 0;
                    JumpToDataIndex(i);
                    break;
                }
            }
        }
        else if (_itemTypeToDisplay == ItemType.Gear)
        {
            Debug.Log("gear equipped is " + itemEquipSystem.GetEquippedId());
            for (int i = 0; i < _data.Count; i++)
            {
                if (_data[i].itemID == itemEquipSystem.GetEquippedId())
                {
                    itemFocus = i;
                    jumpOnce = false;
                    scrollTimer = 0;
                    JumpToDataIndex(i);
                    break;
                }
            }
        }
    }

    public void RefreshCellViews()
    {
        scroller.RefreshActiveCellViews();
    }

    #region EnhancedScroller Handlers

    /// <summary>
    /// This tells the scroller the number of cells that should
    /// have room allocated. This should be the length of your data array.
    /// </summary>
    /// <param name="scroller">The scroller that is requesting the data size</param>
    /// <returns>The number of cells</returns>
    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        return _data.Count;
    }

    /// <summary>
    /// This tells the scroller what the size of a given cell will be. Cells
    /// can be any size and do not have to be uniform. For vertical scrollers the cell
    /// size will be the height. For horizontal scrollers the cell size will be the width.
    /// </summary>
    /// <param name="scroller">The scroller requesting the cell size</param>
    /// <param name="dataIndex">The index of the data that the scroller is requesting</param>
    /// <returns>The size of the cell</returns>
    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        if (_data[dataIndex] is BlankItemScrollerData)
        {
            // Viewport height minus one cell height means the last item can reach the top
            // position. For example, 800 - 200 gives a 600 spacer.
            return scroller.GetComponent<RectTransform>().rect.height - itemCellHeight;
        }
        else
        {
            return itemCellHeight;
        }
    }

    /// <summary>
    /// Gets the cell to be displayed. You can have numerous cell types, allowing variety in your list.
    /// Some examples of this would be headers, footers, and other grouping cells.
    /// </summary>
    /// <param name="scroller">The scroller requesting the cell</param>
    /// <param name="dataIndex">The index of the data that the scroller is requesting</param>
    /// <param name="cellIndex">The index of the list. This will likely be different from the dataIndex if the scroller is looping</param>
    /// <returns>The cell for the scroller to use</returns>
    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        if (_data[dataIndex] is BlankItemScrollerData)
        {
            
            // Blank cells need no data, only the spacer prefab.
            return scroller.GetCellView(blankItemCellViewPrefab) as BlankItemCellView;
        }
        else
        {
            ItemCellView cellView = scroller.GetCellView(itemCellViewPrefab) as ItemCellView;
            cellView.SetData(_data[dataIndex]);
            return cellView;
        }

    }

    #endregion

    void ScrollerScrolled(EnhancedScroller scroller, Vector2 val, float position)
    {
        // The timer keeps running while scrolling and is only reset on a snap, so a snap comes 0.7
        // s after focus changes.
        scrollTimer += Time.unscaledDeltaTime;
        // This skips the callbacks from the snap tween itself, so it does not pick a new focus
        // again.
        if (scroller.IsTweening)
            return;
        // Probing half a cell past the top edge picks the item whose middle has crossed the edge.
        int index = scroller.GetCellViewIndexAtPosition(position + itemCellHeight/2);
        // Clamping keeps the blank spacer at Count - 1 from being selected.
        if (index >= _data.Count - 2)
        {
            index = _data.Count - 2;
        }
        else if (index < 0)
        {
            index = 0;
        }
        itemFocus = index;
        jumpOnce = false;
        // The character choice is a preview that GameMenus.OpenMenu reverts, while the gear choice
        // is written to a static right away.
        if (_itemTypeToDisplay == ItemType.Character)
        {
            TitleScreen.current.ChangeCharacter(_data[index].itemID);
        }
        else if (_itemTypeToDisplay == ItemType.Gear)
        {
            GearUseSystem.currentGearId = _data[index].itemID;
        }
    }

    void Update()
    {
        // The snap fires once per focus change, when the timer reaches 0.7 s.
        if (!jumpOnce && scrollTimer >= 0.7f)
        {
            jumpOnce = true;
            scrollTimer = 0;
            JumpToDataIndex(itemFocus);
        }
    }

    public void JumpToDataIndex(int dataIndex)
    {
        // Offsets of 0 align the item with the top of the scroller, using a short 0.1 s bounce
        // tween.
        scroller.JumpToDataIndex(dataIndex, 0, 0, scroller.snapUseCellSpacing, EnhancedScroller.TweenType.easeInBounce, 0.1f);
    }
}
