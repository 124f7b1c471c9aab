/*
 * Compares WpfScreen with Windows Forms Screen, copying pixel rectangles straight into Rect, so
 * equality holds only where device pixels and WPF units coincide, as at the default DPI.
 */
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using Xunit;

public class WpfScreenTests
{
    [Fact]
    public void ScreensReportTheDisplayBoundsAndWorkingAreaAtTheDefaultDpi()
    {
        WpfScreen primary = WpfScreen.Primary;
        Assert.True(primary.IsPrimary);
        Assert.True(primary.DeviceBounds.Width > 0 && primary.DeviceBounds.Height > 0);
        Assert.Equal(ToRect(Screen.PrimaryScreen.Bounds), primary.DeviceBounds);
        Assert.Equal(ToRect(Screen.PrimaryScreen.WorkingArea), primary.WorkingArea);

        var all = WpfScreen.AllScreens().ToList();
        // Sequence equality compares element by element, so AllScreens must list the screens in
        // Screen.AllScreens order.
        Assert.Equal(Screen.AllScreens.Select(s => ToRect(s.Bounds)), all.Select(s => s.DeviceBounds));
        Assert.Equal(Screen.AllScreens.Select(s => ToRect(s.WorkingArea)), all.Select(s => s.WorkingArea));
    }

    private static Rect ToRect(System.Drawing.Rectangle r) => new Rect(r.X, r.Y, r.Width, r.Height);
}
