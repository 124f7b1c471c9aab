/*
 * Checks VisibleGridItem's constructor: it keeps the context and accepts an empty span at zero,
 * but rejects a null context, an end before the start and a negative start.
 */
using System;
using JaldeMex.Automation.SoMachineBasic.UI.Controls.Virtualization;
using Xunit;

public class VisibleGridItemTests
{
    [Fact]
    public void NeedsAContextAndOrderedOffsetsFromZero()
    {
        var item = new VisibleGridItem("rung", 0, 0);
        Assert.Equal("rung", item.DataItem);
        Assert.Equal(0, item.StartOffset);
        Assert.Equal(0, item.EndOffset);

        Assert.Throws<ArgumentNullException>("context", () => new VisibleGridItem(null, 0, 10));
        Assert.Throws<ArgumentException>(() => new VisibleGridItem("rung", 10, 5));
        // Assert.Throws matches the exact type, so (-5, -10) shows the end-before-start check runs
        // before the negative-start check.
        Assert.Throws<ArgumentException>(() => new VisibleGridItem("rung", -5, -10));
        Assert.Throws<ArgumentOutOfRangeException>("startOffset", () => new VisibleGridItem("rung", -5, 10));
    }
}
