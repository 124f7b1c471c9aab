/*
 * Checks that WrapperCommand allows and runs its base only while AdditionalCondition is also true,
 * raises CanExecuteChanged when that condition is set, and passes on the base's change events
 * until Dispose, which also stops it running.
 */
using System;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;
using Xunit;

public class WrapperCommandTests
{
    [Fact]
    public void RunsTheBaseOnlyWhenBothAllowAndRelaysItsChangesUntilDisposed()
    {
        var baseCommand = new CountingCommand();
        var wrapper = new WrapperCommand(baseCommand);
        int relayed = 0;
        wrapper.CanExecuteChanged += (s, e) => relayed++;

        // AdditionalCondition starts false, so this call must not reach the base.
        wrapper.Execute(null);
        Assert.False(wrapper.CanExecute(null));
        Assert.Equal(0, baseCommand.Runs);

        wrapper.AdditionalCondition = true;
        Assert.Equal(1, relayed);
        baseCommand.Allowed = false;
        wrapper.Execute(null);
        Assert.False(wrapper.CanExecute(null));
        Assert.Equal(0, baseCommand.Runs);

        baseCommand.Allowed = true;
        wrapper.Execute(null);
        Assert.True(wrapper.CanExecute(null));
        Assert.Equal(1, baseCommand.Runs);

        // Relayed goes from 1 to 2: one event from setting AdditionalCondition, one passed on from
        // the base.
        baseCommand.RaiseCanExecuteChanged();
        Assert.Equal(2, relayed);
        wrapper.Dispose();
        baseCommand.RaiseCanExecuteChanged();
        Assert.Equal(2, relayed);
        // Both conditions were true before, yet the disposed wrapper refuses.
        Assert.False(wrapper.CanExecute(null));
        wrapper.Execute(null);
        Assert.Equal(1, baseCommand.Runs);
    }

    /// <summary>
    /// Allowed is its whole CanExecute answer.
    /// </summary>
    private sealed class CountingCommand : ICommand
    {
        public bool Allowed = true;
        public int Runs;

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) => this.Allowed;

        public void Execute(object parameter) => this.Runs++;

        public void RaiseCanExecuteChanged() => this.CanExecuteChanged?.Invoke(this, EventArgs.Empty);
    }
}
