// Stand-in for the EnhancedScroller plug-in's cell view base (EnhancedUI.EnhancedScroller.EnhancedScrollerCellView):
// the scroller recycles views by cellIdentifier and tells each one its data index.
using System;
using UnityEngine;

namespace EnhancedUI.EnhancedScroller
{
    public class EnhancedScrollerCellView : MonoBehaviour
    {
        /// <summary>Views with the same identifier are interchangeable: a recycled one is reused for any cell of that kind.</summary>
        public string cellIdentifier;
        [NonSerialized] public int dataIndex;

        public virtual void RefreshCellView() { }
    }
}
