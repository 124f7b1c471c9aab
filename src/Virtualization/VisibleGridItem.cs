using System;

namespace JaldeMex.Automation.SoMachineBasic.UI.Controls.Virtualization
{
    /// <summary>
    /// Contains the content of a visible grid item and the location
    /// to hint the virtualizing panel in which automation item
    /// the datacontext is located.
    /// </summary>
    public class VisibleGridItem
    {

        /// <summary>
        /// Gets the datacontext of visible grid data item
        /// </summary>
        public object DataItem { get; private set; }
        /// <summary>
        /// Gets the pixel offset of the UI element
        /// </summary>
        public double StartOffset { get; private set; }

        /// <summary>
        /// Initializes a new grid item visible pair
        /// </summary>
        /// <param name="context">The datacontext of the view</param>
        /// <param name="startOffset">The pixel offset where the element begins</param>
        /// <param name="endOffset">The pixel offset where the element ends</param>
        public VisibleGridItem(object context, double startOffset, double endOffset)
        {
            // Rules: the context is not null and 0 <= startOffset <= endOffset. Zero-length items
            // are allowed. The order check runs first, so (-5, -10) throws ArgumentException
            // rather than ArgumentOutOfRangeException.
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }
            if (startOffset > endOffset)
            {
                throw new ArgumentException("start offset cannot be greater than end offset");
            }
            if (startOffset < 0)
            {
                throw new ArgumentOutOfRangeException("startOffset", "Start offset must greater than 0");
            }
            if (endOffset < 0)
            {
                throw new ArgumentOutOfRangeException("endOffset", "End offset must greater than 0");
            }
            DataItem = context;
            StartOffset = startOffset;
            EndOffset = endOffset;
        }

        /// <summary>
        /// Gets the pixel offset of where the UI element ends
        /// </summary>
        public double EndOffset { get; private set; }
    }
}
