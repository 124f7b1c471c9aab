namespace JaldeMex.Automation.SoMachineBasic.UI.Controls.Virtualization
{
    /// <summary>
    /// ILadderIlViewportMonitor exposes mehtod and properties to perform Up and Down
    /// navigation on the ladder IL grid 
    /// </summary>
    public interface ILadderIlViewportMonitor : IViewportMonitor
    {

        /// <summary>
        /// Gets the first displayed cell index currently rendered in the ladder IL grid
        /// </summary>
        int FirstLadderCellDisplayed { get; }

        /// <summary>
        /// Gets the last displayed cell index currently rendered in the ladder IL grid
        /// </summary>
        int LastLadderCellDisplayed { get; }

        /// <summary>
        /// Changes up or down the ladder IL grid to the last displayed cell or 
        /// to the previous one
        /// </summary>
        /// <param name="up">indicates if the navigation is for up or down, value set to true for up.</param>
        /// <param name="particularCell">Flag to indicate if we are navigating to a particular rung.</param>
        /// <example>
        /// Ex: 
        /// If you have as cells : [0-1-2-3-4-5-6-7-8-9-10-11-12]
        /// With the firstrung following the navigation up of 3 will return 12 as the first row to display
        /// and going back down with 3 would give you 8 as the first cell to display
        /// </example>
        void ChangeLadderCell(bool up, bool particularCell = false);
    }
}
