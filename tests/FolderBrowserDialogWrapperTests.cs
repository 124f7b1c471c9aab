using System;
using System.IO;
using System.Windows.Forms;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;
using Xunit;

// Windows Forms under Mono keeps one display connection: its tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class FolderBrowserDialogWrapperTests
{
    [Fact]
    public void OkGivesTheChosenPathAndCancelGivesFalse()
    {
        string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        try
        {
            var wrapper = new FolderBrowserDialogWrapper { SelectedPath = folder };

            Assert.True(ShowAndPress(wrapper, form => form.AcceptButton));
            Assert.Equal(folder, wrapper.SelectedPath);
            Assert.False(ShowAndPress(wrapper, form => form.CancelButton));
        }
        finally
        {
            Directory.Delete(folder);
        }
    }

    /// <summary>
    /// Presses a button of the dialog form once it is open, from a timer of the dialog's own loop.
    /// </summary>
    private static bool ShowAndPress(FolderBrowserDialogWrapper wrapper, Func<Form, IButtonControl> button)
    {
        using (var timer = new Timer { Interval = 100 })
        {
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (button(form) != null)
                    {
                        timer.Stop();
                        button(form).PerformClick();
                        return;
                    }
                }
            };
            timer.Start();
            return wrapper.ShowDialog();
        }
    }
}
