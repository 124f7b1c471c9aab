namespace JaldeMex.Automation.SoMachineBasic.UI.Controls
{
	using System.Windows.Forms;

  /// <summary>
  /// Wraps a <see cref="FolderBrowserDialog"/>.
  /// </summary>
  public class FolderBrowserDialogWrapper
  {
    #region Content
    /// <summary>
    /// One dialog per wrapper, so SelectedPath and ShowNewFolderButton carry over between
    /// ShowDialog calls until Reset.
    /// </summary>
    private FolderBrowserDialog dlg = new FolderBrowserDialog();

    /// <summary>
    /// Gets or sets the path selected by the user.
    /// </summary>
    /// <value>The selected path.</value>
    public string SelectedPath { get { return this.dlg.SelectedPath; } set { this.dlg.SelectedPath = value; } }
    #endregion Content

    #region Public Methods
    /// <summary>
    /// Gets or sets a value indicating whether the New Folder button appears in the folder browser dialog box.
    /// </summary>
    /// <value><c>true</c> if [show new folder button]; otherwise, <c>false</c>.</value>
    public bool ShowNewFolderButton { get { return this.dlg.ShowNewFolderButton; } set { this.dlg.ShowNewFolderButton = value; } }

    #region Reset
    /// <summary>
    /// Resets all properties to their default values.
    /// </summary>
    public void Reset()
    {
      this.dlg.Reset();
    }
    #endregion Reset

    #region ShowDialog
    /// <summary>
    /// Displays a <see cref="FolderBrowserDialog"/> in which the user can select a folder.
    /// </summary>
    /// <returns>true if the user has selected a folder. false otherwise</returns>
    public bool ShowDialog()
    {
      // Only OK counts as a selection. Cancel or closing the dialog returns false.
      return this.dlg.ShowDialog() == DialogResult.OK;
    }

    #endregion ShowDialog
    #endregion Public Methods
  }
}
