// Stand-in for the view-session library Awesome.Iiko.ViewSession, served by no registry: one WPF dispatcher thread for the views.
using System;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows;
using System.Windows.Threading;

namespace Awesome.Iiko.ViewSession
{
    public sealed class ViewSession
    {
        private static Dispatcher dispatcher;
        private Action closeView;

        public static void Initialize()
        {
            var started = new ManualResetEventSlim();
            var thread = new Thread(() =>
            {
                dispatcher = Dispatcher.CurrentDispatcher;
                started.Set();
                Dispatcher.PushFrame(new DispatcherFrame());
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            started.Wait();
        }

        public static void Shutdown() => Run(dispatcher.InvokeShutdown);

        public void ShowView(Func<object> generator) => Run(() => ShowDialog(generator));

        public void CloseView() => Run(() => closeView?.Invoke());

        private static void Run(Action action)
        {
            ExceptionDispatchInfo error = null;
            var done = new ManualResetEventSlim();
            dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    error = ExceptionDispatchInfo.Capture(e);
                }

                done.Set();
            }));
            done.Wait();
            error?.Throw();
        }

        private void ShowDialog(Func<object> generator)
        {
            var view = (Window)generator();
            closeView = view.Close;
            try
            {
                view.ShowDialog();
            }
            finally
            {
                closeView = null;
            }
        }
    }
}
