/*
 * Callback signatures for cell buttons that report an integer or a text value.
 */
namespace EnhancedScrollerDemos.CellEvents {
	public delegate void CellButtonIntegerClickedDelegate(int value);
	public delegate void CellButtonTextClickedDelegate(string value);
}
