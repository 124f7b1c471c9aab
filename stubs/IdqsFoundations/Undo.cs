// Stand-in for the outside IdqsFoundations assembly: the undo contracts that UndoRedoSelector and
// UndoRedoHelper call. The calling application hands its own undo manager in through the service
// locator, so these stay interfaces here.
namespace JaldeMex.CustomerSoftware.IdqsFoundations.Undo
{
    using System;
    using System.Collections;

    /// <summary>
    /// State of an undoable action.
    /// </summary>
    public enum ActionState
    {
        /// <summary>The action has just been done.</summary>
        Done,

        /// <summary>The action has been undone.</summary>
        Undo,

        /// <summary>The action has been redone.</summary>
        Redo,
    }

    /// <summary>
    /// A name shown to the user.
    /// </summary>
    public interface IUserVisibleName
    {
        /// <summary>Gets the text of the name in the default language.</summary>
        string Default { get; }
    }

    /// <summary>
    /// An action that can be undone and redone.
    /// </summary>
    public interface IUndoableAction
    {
        /// <summary>Gets the full description of the action.</summary>
        string FullDescription { get; }

        /// <summary>Gets a value indicating whether the action can be undone.</summary>
        bool CanUndo { get; }

        /// <summary>Gets the state of the action.</summary>
        ActionState State { get; }

        /// <summary>Gets the name shown to the user.</summary>
        IUserVisibleName UserVisibleName { get; }
    }

    /// <summary>
    /// A stack of undoable actions, top of stack first.
    /// </summary>
    public interface IUndoableActionStack : IEnumerable
    {
    }

    /// <summary>
    /// The application's undo manager.
    /// </summary>
    public interface IUndoManager
    {
        /// <summary>Gets the action that the next undo runs.</summary>
        IUndoableAction CurrentUndo { get; }

        /// <summary>Gets the actions that can be undone.</summary>
        IUndoableActionStack UndoStack { get; }

        /// <summary>Gets the actions that can be redone.</summary>
        IUndoableActionStack RedoStack { get; }

        /// <summary>Occurs when the action that the next undo runs changes.</summary>
        event EventHandler CurrentUndoChanged;

        /// <summary>Occurs when the action that the next redo runs changes.</summary>
        event EventHandler CurrentRedoChanged;

        /// <summary>Occurs when both stacks have been cleared.</summary>
        event EventHandler ClearDone;
    }
}
