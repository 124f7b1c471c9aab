/*
 * Delays a callback. Temporize starts a BackgroundWorker that sleeps for Duration milliseconds on
 * a worker thread, then the completion handler clears IsTemporizing and calls OnTemporizationOver.
 * Calls made while a delay is running are ignored, so a burst of calls produces one callback.
 * Dispose unhooks both worker handlers and releases the worker.
 */
using System;
using System.ComponentModel;
using System.Threading;

namespace JaldeMex.Automation.SoMachineBasic.UI.Controls.Virtualization
{
    internal class Temporizer : IDisposable
    {
        public bool IsTemporizing { get; private set; }
        public Action OnTemporizationOver { get; private set; }
        public int Duration { get; private set; }

        private BackgroundWorker _worker;
        
        public Temporizer(int duration, Action onTemporizationOver)
        {
            Duration = duration;
            OnTemporizationOver = onTemporizationOver;

            _worker = new BackgroundWorker();
            _worker.DoWork += WorkerOnDoWork;
            _worker.RunWorkerCompleted += WorkerOnRunWorkerCompleted;
        }

        /// <summary>
        /// The flag is cleared before the callback runs, so the callback itself can start a new
        /// delay.
        /// </summary>
        private void WorkerOnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            IsTemporizing = false;
            OnTemporizationOver();
        }

        private void WorkerOnDoWork(object sender, DoWorkEventArgs e)
        {
            Thread.Sleep(Duration);
        }

        /// <summary>
        /// The delay is measured from the first call in a burst; later calls do not extend it.
        /// </summary>
        public void Temporize()
        {
            if (!IsTemporizing)
            {
                IsTemporizing = true;
                _worker.RunWorkerAsync();
            }
        }
        public void Dispose()
        {
            if (_worker != null)
            {
                _worker.DoWork -= WorkerOnDoWork;
                _worker.RunWorkerCompleted -= WorkerOnRunWorkerCompleted;
                _worker.Dispose();
            }
            _worker = null;
        }
    }
}
