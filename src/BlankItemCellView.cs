using EnhancedUI.EnhancedScroller;

/// <summary>
/// The empty spacer cell at the end of the character/weapon list, so the last item can scroll to
/// the top.
/// </summary>
public class BlankItemCellView : EnhancedScrollerCellView {
}
