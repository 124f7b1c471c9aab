namespace JaldeMex.Automation.SoMachineBasic.UI.Controls
{
    using System;
    using System.Diagnostics;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Reports the work area of the monitor nearest the main window, which excludes the taskbar.
    /// </summary>
    public class ScreenHelper
    {
        // https://msdn.microsoft.com/en-us/library/windows/desktop/dd145062.aspx
        const int MONITOR_DEFAULTTONULL = 0x0;
        const int MONITOR_DEFAULTTOPRIMARY = 0x1;
        const int MONITOR_DEFAULTTONEAREST = 0x2;

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern bool GetMonitorInfo(HandleRef hmonitor, [In, Out] MonitorInfoEx info);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern IntPtr MonitorFromWindow(HandleRef hwnd, uint flag);
       
        /// <summary>
        /// Gets the size of the monitor where SoMachine-Basic is located
        /// </summary>
        /// <value>The height and the width of the monitor where SoMachine-Basic is located</value>
        public static Size GetCurrentMonitorSize
        {
            get
            {
                var monitorInfoEx = new MonitorInfoEx();
                // With NEAREST, a monitor handle is still returned when the window is off-screen
                // or spans monitors.
                var handleRef = new HandleRef(null, MonitorFromWindow(CurrentWindowHandleRef, MONITOR_DEFAULTTONEAREST));
                // The return value is ignored; if the call fails, rcWork stays all zero and the
                // size is 0 x 0.
                GetMonitorInfo(handleRef, monitorInfoEx);

                // The height and width doesn't include the windows taskbar size
                return new Size()
                    {
                       height = monitorInfoEx.rcWork.bottom - monitorInfoEx.rcWork.top,
                       width = monitorInfoEx.rcWork.right - monitorInfoEx.rcWork.left
                    };
            }
        }
    
        // https://msdn.microsoft.com/en-us/library/windows/desktop/dd162897.aspx
        [StructLayout(LayoutKind.Sequential, Pack = 4, CharSet = CharSet.Auto)]
        class MonitorInfoEx
        {
            /// <summary>
            /// GetMonitorInfo reads cbSize to decide how much to fill, so it must be set before the
            /// call.
            /// </summary>
            internal int cbSize = Marshal.SizeOf(typeof(MonitorInfoEx));
            internal Rect rcMonitor = new Rect();
            internal Rect rcWork = new Rect();
            internal int dwFlags = 0;
            /// <summary>
            /// The fixed 32-element array keeps the marshalled layout the same size as the native
            /// structure.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            internal char[] szDevice = new char[32];
        }

        // To store the information about the usable area of the monitor
        struct Rect
        {
          public int left;
          public int top;
          public int right;
          public int bottom;
        }

        public struct Size
        {
          public int height;
          public int width;
        }

        // SoMachine-Basic is the current window
        static HandleRef CurrentWindowHandleRef =  new HandleRef(null, Process.GetCurrentProcess().MainWindowHandle);
    }
}
