namespace JaldeMex.Automation.SoMachineBasic.UI.Controls.UndoRedo
{
    /// <summary>
    /// Undo/Redo modes
    /// </summary>
    public enum UndoRedoMode
    {
        /// <summary>
        /// Undo mode
        /// If we are in undo mode, user has pressed on undo
        /// </summary>
        Undo,
        /// <summary>
        /// Redo mode
        /// If we are in redo mode, user has pressed on redo
        /// </summary>
        Redo,
    }
}
