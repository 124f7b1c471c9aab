// Stand-in for the outside Common assembly: the reasons that UndoRedoSelector's switch names.
namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo
{
    /// <summary>
    /// Why undo and redo are suspended.
    /// </summary>
    public enum SuspendReason
    {
        NotSuspended,
        RungIlConnected,
        IlComment,
        IlLine,
        LadderComment,
        LadderDescriptor,
        LadderSymbol,
        PouComment,
        PouName,
        RungComment,
        RungLabelNumber,
        RungName,
        TreeViewName,
        ConfigurationDirty,
    }
}
