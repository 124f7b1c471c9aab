/*
 * Checks that the internal Temporizer merges requests: Temporize calls made while one is pending
 * give a single callback, IsTemporizing turns false once it fires, and a new request after that
 * fires again.
 */
using System;
using System.Threading;
using JaldeMex.Automation.SoMachineBasic.UI.Controls.Virtualization;
using Xunit;

public class TemporizerTests
{
    /// <summary>
    /// The Temporizer is internal. Mono cannot read the library's InternalsVisibleTo beside its
    /// WPF ThemeInfo attribute, so the test reaches the class by reflection.
    /// </summary>
    [Fact]
    public void RequestsWhilePendingGiveOneCallbackAndALaterRequestAnother()
    {
        int callbacks = 0;
        using (var fired = new AutoResetEvent(false))
        {
            Type type = typeof(VisibleGridItem).Assembly.GetType(typeof(VisibleGridItem).Namespace + ".Temporizer", true);
            // Interlocked keeps the count exact whichever thread runs the callback, and Set wakes
            // the waiting test.
            Action onOver = () => { Interlocked.Increment(ref callbacks); fired.Set(); };
            using (var temporizer = (IDisposable)Activator.CreateInstance(type, 20, onOver))
            {
                var temporize = (Action)Delegate.CreateDelegate(typeof(Action), temporizer, "Temporize");
                var isTemporizing = (Func<bool>)Delegate.CreateDelegate(typeof(Func<bool>), temporizer, type.GetProperty("IsTemporizing").GetGetMethod());

                temporize();
                Assert.True(isTemporizing());
                temporize();
                temporize();
                // AutoResetEvent resets after each successful wait, so the second wait below needs
                // a second callback; the long bound only keeps a stalled timer from hanging the
                // run.
                Assert.True(fired.WaitOne(60000));
                Assert.False(isTemporizing());
                Assert.Equal(1, callbacks);

                temporize();
                Assert.True(fired.WaitOne(60000));
                Assert.Equal(2, callbacks);
            }
        }
    }
}
