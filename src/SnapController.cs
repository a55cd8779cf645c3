using UnityEngine;
using UnityEngine.EventSystems;
using EnhancedUI.EnhancedScroller;

/// <summary>
/// Implements Unity's drag interfaces so the event system delivers begin and end drag events to
/// this object.
/// </summary>
public class SnapController : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{
    public EnhancedScroller scroller;

    // Drag handler: scroller is in a drag operation
    public void OnBeginDrag(PointerEventData data)
    {
    
    }

    // EndDrag handler: scroller ends a drag operation
    public void OnEndDrag(PointerEventData data)
    {

    }
}
