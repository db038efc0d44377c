using System;
using System.Collections.Concurrent;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// Windows Forms under mono serves one window thread: the tests take turns on it.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DocumentCapture.Tests
{
    /// <summary>
    /// The tests' one window thread. Mono's Windows Forms delivers posted work to the thread that
    /// made the first control, so every test that makes a control runs here.
    /// </summary>
    internal static class WindowThread
    {
        private static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();

        static WindowThread()
        {
            Thread thread = new Thread(() =>
            {
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                foreach (Action action in work.GetConsumingEnumerable())
                    action();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
        }

        public static void Run(Action test)
        {
            Exception failure = null;
            ManualResetEvent done = new ManualResetEvent(false);
            work.Add(() =>
            {
                try
                {
                    test();
                }
                catch (Exception ex)
                {
                    failure = ex;
                }
                done.Set();
            });
            Assert.True(done.WaitOne(60000), "the window thread did not end the test");
            if (failure != null)
                ExceptionDispatchInfo.Capture(failure).Throw();
        }
    }
}
