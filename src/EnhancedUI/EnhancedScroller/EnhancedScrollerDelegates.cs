/*
 * Callback types and the data-source contract for EnhancedScroller: per-view notices for
 * visibility and recycling, and per-scroller notices for scrolling, scrolling state, snapping and
 * tweening.
 */
using UnityEngine;

namespace EnhancedUI.EnhancedScroller {
	public delegate void CellViewVisibilityChangedDelegate(EnhancedScrollerCellView cellView);
	public delegate void CellViewWillRecycleDelegate(EnhancedScrollerCellView cellView);

	/// <summary>
	/// A data source implements this to report the cell count and each cell's size by data index,
	/// and to supply the view for a given data index and cell index.
	/// </summary>
	public interface IEnhancedScrollerDelegate {
		int GetNumberOfCells(EnhancedScroller scroller);
		float GetCellViewSize(EnhancedScroller scroller, int dataIndex);
		EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex);
	}

	public delegate void ScrollerScrolledDelegate(EnhancedScroller scroller, Vector2 val, float scrollPosition);
	public delegate void ScrollerScrollingChangedDelegate(EnhancedScroller scroller, bool scrolling);
	public delegate void ScrollerSnappedDelegate(EnhancedScroller scroller, int cellIndex, int dataIndex);
	public delegate void ScrollerTweeningChangedDelegate(EnhancedScroller scroller, bool tweening);
}
