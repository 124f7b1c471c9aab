namespace JaldeMex.Automation.SoMachineBasic.UI.Controls.UndoRedo
{
    using System;
    using System.Collections;
    using System.Globalization;
    using System.Reflection;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Log;
    using JaldeMex.CustomerSoftware.IdqsFoundations.Undo;

    /// <summary>
    /// Contains some UndoRedo methods
    /// </summary>
    public static class UndoRedoHelper
    {
        /// <summary>
        /// Undo-Redo logger
        /// </summary>
        private static readonly ILogger _logger = LoggerManager.Get<UndoRedoSelector>();

        /// <summary>
        /// This method displays the informations about undo/redo action on tracer.
        /// </summary>
        /// <param name="undoableAction">UndoableAction.</param>
        /// <param name="currentIndex">Current index for action on log (from the begining of undo stack).</param>
        /// <param name="countActions">The number of actions on log (this will be difference between end and begining of undo stack).</param>
        public static void LogUndoableAction(IUndoableAction undoableAction, int currentIndex, int countActions)
        {
            if (undoableAction == null)
            {
                throw new ArgumentNullException("undoableAction");
            }

            // Get UndoRedo Action name.
            var fullDescription = undoableAction.FullDescription;
            var undoRedoActionName = UndoRedoHelper.GetUndoRedoActionName(undoableAction);
            var canUndo = undoableAction.CanUndo;

            // The indexed form logs at debug level while the unindexed overloads log at info.
            _logger.LogDebug(
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "[{0}/{1}] {2} Action='{3}' canUndo='{4}'",
                        currentIndex,
                        countActions,
                        undoRedoActionName,
                        fullDescription,
                        canUndo));
        }

        /// <summary>
        /// This method displays the informations about undo action on tracer.
        /// You have to call the IUndoManager::LogUndoStack method before call this LogUndoableAction 
        /// in order to display the undo stack indexes.
        /// You have to call the IUndoManager::EndLogUndoStack method just after call this LogUndoableAction.
        /// </summary>
        /// <param name="undoableAction">UndoableAction.</param>
        public static void LogUndoableAction(IUndoableAction undoableAction)
        {
            // Details are off by default because gathering them reaches into the undo manager by
            // reflection.
            LogUndoableAction(undoableAction, false);
        }

        /// <summary>
        /// This method displays the informations about undo/redo action on tracer.
        /// </summary>
        /// <param name="undoableAction">UndoableAction.</param>
        /// <param name="showDetails">Show/hide details.</param>
        public static void LogUndoableAction(IUndoableAction undoableAction, bool showDetails)
        {
            if (undoableAction == null)
            {
                throw new ArgumentNullException("undoableAction");
            }

            // Get UndoRedo Action name.
            var fullDescription = undoableAction.FullDescription;
            var undoRedoActionName = UndoRedoHelper.GetUndoRedoActionName(undoableAction);
            var canUndo = undoableAction.CanUndo;

            _logger.LogInfo(
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "[{0}] Action='{1}' canUndo='{2}'",
                        undoRedoActionName,
                        fullDescription,
                        canUndo));

            if (showDetails)
            {
                // Details.
                _logger.LogDebug("--> UndoableAction changes - Begin ---");
                // The details describe the action passed in, whether it is an undo or a redo.
                var undoAction = undoableAction;
                // The "Changes" property is looked up by name at run time; if it is missing,
                // GetProperty returns null and the call throws.
                var changes = undoAction.GetType().GetProperty("Changes").GetValue(undoAction, null) as IEnumerable;
                // A Changes value that is not enumerable is skipped silently.
                if (changes != null)
                {
                    int index = 0;
                    foreach (var undoElt in changes)
                    {
                        _logger.LogDebug("[{0}] {1}", index, undoElt.ToString());
                        index++;
                    }
                }

                _logger.LogDebug("<-- UndoableAction changes - End ---");
            }
        }

        /// <summary>
        /// Get undo/redo action name.
        /// </summary>
        /// <param name="undoableAction">UndoableAction.</param>
        /// <returns>Undo/Redo action name.</returns>
        public static string GetUndoRedoActionName(IUndoableAction undoableAction)
        {
            if (undoableAction == null)
            {
                throw new ArgumentNullException("undoableAction");
            }

            var undoAction = undoableAction.State;
            var undoRedoActionName = string.Empty;

            // Any state other than Undo or Redo gives an empty name, which leaves a gap in the log
            // line.
            if (ActionState.Undo == undoAction)
            {
                undoRedoActionName = "Undo";
            }
            else if (ActionState.Redo == undoAction)
            {
                undoRedoActionName = "Redo";
            }

            return undoRedoActionName;
        }
    }
}
