using System.Threading;
using JaldeMex.Automation.SoMachineBasic.UI.Controls.Virtualization;
using Xunit;

public class TemporizerTests
{
    [Fact]
    public void RequestsWhilePendingGiveOneCallbackAndALaterRequestAnother()
    {
        int callbacks = 0;
        using (var fired = new AutoResetEvent(false))
        using (var temporizer = new Temporizer(20, () => { Interlocked.Increment(ref callbacks); fired.Set(); }))
        {
            temporizer.Temporize();
            Assert.True(temporizer.IsTemporizing);
            temporizer.Temporize();
            temporizer.Temporize();
            Assert.True(fired.WaitOne(60000));
            Assert.False(temporizer.IsTemporizing);
            Assert.Equal(1, callbacks);

            temporizer.Temporize();
            Assert.True(fired.WaitOne(60000));
            Assert.Equal(2, callbacks);
        }
    }
}
