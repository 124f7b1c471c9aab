/*
 * Lists the element kinds the VirtualizedElementType attached property can hold; Rung is its
 * default.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.Controls.Virtualization
{
    public enum VirtualizableElement
    {
        Rung,
        IL
    }
}
