using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Interop;
using MessageBox = System.Windows.Forms.MessageBox;
using Point = System.Windows.Point;
using Screen = System.Windows.Forms.Screen;

/// <summary>
/// Wraps a Forms screen and scales its device-pixel bounds to WPF units by 96 divided by the
/// monitor's DPI.
/// </summary>
public class WpfScreen
{
    #region private dao

    #region DPI

    /// <summary>
    /// DPI Type
    /// </summary>
    public enum DpiType
    {
        /// <summary>
        /// Effective
        /// </summary>
        Effective = 0,

        /// <summary>
        /// Angular
        /// </summary>
        Angular = 1,

        /// <summary>
        /// Raw
        /// </summary>
        Raw = 2,
    }

    /// <summary>
    /// Gets the DPI of a monitor
    /// </summary>
    [DllImport("Shcore.dll")]
    private static extern IntPtr GetDpiForMonitor([In]IntPtr hmonitor, [In]DpiType dpiType, [Out]out uint dpiX, [Out]out uint dpiY);

    /// <summary>
    /// Default DPI
    /// </summary>
    private const uint DEFAULT_DPI = 96;

    /// <summary>
    /// Minimum OS version supporting GetDpiForMonitor
    /// </summary>
    private static System.Version GetDpiForMonitorMinVersion = new System.Version(6, 3, 0, 0);

    /// <summary>
    /// Monitor from window
    /// </summary>
    /// <param name="hWnd">window handle</param>
    /// <param name="dwFlags">
    /// dwFlags [in]
    /// Determines the function's return value if the window does not intersect any display monitor.
    /// This parameter can be one of the following values.
    ///   MONITOR_DEFAULTTONULL
    ///   Returns NULL.
    ///
    /// MONITOR_DEFAULTTOPRIMARY
    /// Returns a handle to the primary display monitor.
    ///
    /// MONITOR_DEFAULTTONEAREST
    /// Returns a handle to the display monitor that is nearest to the window.
    /// </param>
    [DllImport("User32.dll")]
    private static extern IntPtr MonitorFromWindow(IntPtr hWnd, uint dwFlags);

    private const uint MONITOR_DEFAULTTONULL = 0x00000000;

    private const uint MONITOR_DEFAULTTOPRIMARY = 0x00000001;

    /// <summary>
    /// Used by both lookups, so a window or point outside every monitor still resolves to the
    /// nearest one.
    /// </summary>
    private const uint MONITOR_DEFAULTTONEAREST = 0x00000002;

    /// <summary>
    /// Monitor from point
    /// </summary>
    /// <param name="pt">The point</param>
    /// <param name="dwFlags"> dwFlags [in]
    /// Determines the function's return value if the point is not contained within any display monitor.
    /// This parameter can be one of the following values.
    /// 
    /// MONITOR_DEFAULTTONULL
    /// Returns NULL.
    ///
    /// MONITOR_DEFAULTTOPRIMARY
    /// Returns a handle to the primary display monitor.
    ///
    /// MONITOR_DEFAULTTONEAREST
    /// Returns a handle to the display monitor that is nearest to the point.
    /// </param>
    [DllImport("User32.dll")]
    private static extern IntPtr MonitorFromPoint(System.Drawing.Point pt, uint dwFlags);

    /// <summary>
    /// The field order must match the Win32 RECT layout: left, top, right, bottom.
    /// </summary>
    private struct RECT
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }

    /// <summary>
    /// AppBar
    /// </summary>
    private struct APPBARDATA
    {
        /// <summary>
        /// cbSize
        /// </summary>
        public int cbSize;

        /// <summary>
        /// hWnd
        /// </summary>
        public IntPtr hWnd;

        /// <summary>
        /// uCallbackMessage
        /// </summary>
        public int uCallbackMessage;

        /// <summary>
        /// uEdge
        /// </summary>
        public int uEdge;

        /// <summary>
        /// rc
        /// </summary>
        public RECT rc;

        /// <summary>
        /// lParam
        /// </summary>
        public IntPtr lParam;
    }

    /// <summary>
    /// SHAppBarMessage
    /// </summary>
    [DllImport("shell32.dll")]
    private static extern IntPtr SHAppBarMessage(int msg, ref APPBARDATA data);

    /// <summary>
    /// ABM_GETTASKBARPOS
    /// </summary>
    private const int ABM_GETTASKBARPOS = 5;

    #endregion

    /// <summary>
    /// システムで管理されている画面情報
    /// In system management screen
    /// </summary>
    private readonly Screen screen;

    /// <summary>
    /// DPI
    /// </summary>
    private readonly double ratio;
    #endregion

    /// <summary>
    /// コンストラクタ
    /// constructor
    /// </summary>
    private WpfScreen(System.Windows.Forms.Screen screen, uint dpi = DEFAULT_DPI)
    {
        this.screen = screen;
        // Example: at 144 DPI the ratio is 0.666..., so a 2880-pixel-wide monitor reports a width
        // of 1920. At 96 DPI the ratio is 1.
        ratio = (double)DEFAULT_DPI / dpi;
    }

    /// <summary>
    /// プライマリ画面情報
    /// PrimaryDisplay
    /// </summary>
    public static WpfScreen Primary { get { return new WpfScreen(System.Windows.Forms.Screen.PrimaryScreen, DEFAULT_DPI); } }

    /// <summary>
    /// Screen area
    /// </summary>
    public Rect DeviceBounds { get { return GetRect(screen.Bounds); } }

    /// <summary>
    /// Without task bar screen area
    /// </summary>
    public System.Windows.Rect WorkingArea { get { return GetRect(screen.WorkingArea); } }

    public bool IsPrimary { get { return screen.Primary; } }

    public string DeviceName { get { return screen.DeviceName; } }

    public static WpfScreen GetWpfScreen(System.Windows.Window window)
    {
        var helper = new WindowInteropHelper(window);
        var screen = System.Windows.Forms.Screen.FromHandle(helper.Handle);
        var monitor = MonitorFromWindow(helper.Handle, MONITOR_DEFAULTTONEAREST);
        // The Forms screen and the DPI monitor are both resolved from the same window handle.
        return new WpfScreen(screen, GetDpifromMoniror(monitor));
    }

    public static WpfScreen GetWpfScreen(System.Windows.Point point)
    {
        // The point is treated as device pixels and is not scaled by any DPI. Math.Round rounds
        // halves to even, so 2.5 becomes 2 and 3.5 becomes 4.
        int x = (int)Math.Round(point.X);
        int y = (int)Math.Round(point.Y);
        var p = new System.Drawing.Point(x, y);
        var screen = System.Windows.Forms.Screen.FromPoint(p);
        var monitor = MonitorFromPoint(p, MONITOR_DEFAULTTONEAREST);
        return new WpfScreen(screen, GetDpifromMoniror(monitor));
    }

    /// <summary>
    /// Dpiを取得する。取得できない場合は既定のdpiを返す
    /// Dpi is acquired. Returns the default dpi when not obtained.
    /// </summary>
    private static uint GetDpifromMoniror(IntPtr monitor)
    {
        uint dpix, dpiy;
        // Falls back to 96 when there is no monitor, when the OS is older than 6.3, or when the
        // call returns a nonzero HRESULT. The version test comes before the call, so the Shcore
        // entry point is never called on older systems. Only the X value is used, for both axes.
        return (monitor == IntPtr.Zero
            || Environment.OSVersion.Version < GetDpiForMonitorMinVersion
            || (GetDpiForMonitor(monitor, DpiType.Effective, out dpix, out dpiy) != IntPtr.Zero))
            ? DEFAULT_DPI
            : dpix;
    }

    /// <summary>
    /// 引数で指定された画面情報をWPFの座標系の矩形へ変換する
    /// Convert the screen information specified by the argument WPF coordinate rectangle
    /// </summary>
    private Rect GetRect(System.Drawing.Rectangle value)
    {
        // Position and size are scaled by the same ratio.
        return new Rect
        {
            X = value.X * ratio,
            Y = value.Y * ratio,
            Width = value.Width * ratio,
            Height = value.Height * ratio
        };
    }

    /// <summary>
    /// 画面情報を列挙する
    /// Enumerate screen information
    /// </summary>
    public static IEnumerable<WpfScreen> AllScreens()
    {
        // Every screen is built with the default DPI, so the ratio is 1 and bounds stay in device
        // pixels.
        foreach (System.Windows.Forms.Screen screen in System.Windows.Forms.Screen.AllScreens)
        {
            yield return new WpfScreen(screen, DEFAULT_DPI);
        }
    }

    /// <summary>
    /// Returns the position of the taskbar
    /// </summary>
    public static Rect GetTaskbarPosition()
    {
        APPBARDATA data = new APPBARDATA();
        data.cbSize = Marshal.SizeOf(data);   // Must fill in the size of the structure before using it.
        IntPtr retval = SHAppBarMessage(ABM_GETTASKBARPOS, ref data);
        // An empty Rect is returned when the shell reports failure.
        if (retval == IntPtr.Zero)
        {
            return new System.Windows.Rect();
        }
        // Edges become a size and stay in device pixels. Example: left 0, top 1040, right 1920,
        // bottom 1080 gives 1920 by 40 at (0, 1040).
        System.Windows.Rect rect = new System.Windows.Rect(data.rc.left, data.rc.top, data.rc.right - data.rc.left, data.rc.bottom - data.rc.top);
        return rect;
    }
}
