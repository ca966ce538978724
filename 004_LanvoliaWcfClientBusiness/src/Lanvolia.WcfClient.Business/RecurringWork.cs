using System;
using System.Threading;

namespace Lanvolia.WcfClient.Business
{
    /// <summary>
    /// Runs a piece of work in the background, first right after <see cref="Start"/>, then again each interval after the
    /// previous run ended, until <see cref="Stop"/>. A run that fails is left for the next one (the background
    /// updaters and timers of the business layer must not end the program when the server is out of reach).
    /// </summary>
    internal class RecurringWork
    {
        private readonly object _lock = new object();
        private readonly Action _work;
        private readonly TimeSpan _interval;
        private Timer _timer;
        private object _currentRun;

        public RecurringWork(Action work, TimeSpan interval)
        {
            _work = work;
            _interval = interval;
        }

        public bool IsRunning
        {
            get
            {
                lock (_lock)
                {
                    return _timer != null;
                }
            }
        }

        public void Start()
        {
            lock (_lock)
            {
                if (_timer != null)
                {
                    return;
                }

                _currentRun = new object();
                _timer = new Timer(OnTimer, _currentRun, Timeout.Infinite, Timeout.Infinite);
                _timer.Change(TimeSpan.Zero, Timeout.InfiniteTimeSpan);
            }
        }

        public void Stop()
        {
            lock (_lock)
            {
                if (_timer == null)
                {
                    return;
                }

                _timer.Dispose();
                _timer = null;
                _currentRun = null;
            }
        }

        private void OnTimer(object run)
        {
            try
            {
                _work();
            }
            catch (Exception)
            {
                // Left for the next run.
            }

            lock (_lock)
            {
                if (_timer != null && run == _currentRun)
                {
                    _timer.Change(_interval, Timeout.InfiniteTimeSpan);
                }
            }
        }
    }
}
