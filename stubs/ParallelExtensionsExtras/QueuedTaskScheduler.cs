// Stand-in for QueuedTaskScheduler of Microsoft's ParallelExtensionsExtras (System.Threading.Tasks.Schedulers),
// which no package registry serves: a task scheduler with a fixed number of its own threads, with the members the
// OCR plug-in calls.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace System.Threading.Tasks.Schedulers
{
    /// <summary>
    /// Runs the queued tasks in order on threadCount threads of its own; each thread calls onThreadInitialization
    /// before its first task and onThreadTermination when the scheduler is disposed. Dispose lets the queued tasks
    /// finish, then ends the threads.
    /// </summary>
    public sealed class QueuedTaskScheduler : TaskScheduler, IDisposable
    {
        private readonly BlockingCollection<Task> queue = new BlockingCollection<Task>();
        private readonly List<Thread> threads = new List<Thread>();

        public QueuedTaskScheduler(int threadCount, string threadName = "", bool threadHaveOwnSTA = false,
            ThreadPriority threadPriority = ThreadPriority.Normal, ApartmentState apartmentState = ApartmentState.MTA,
            int maxItemsPerTask = 0, Action onThreadInitialization = null, Action onThreadTermination = null)
        {
            if (threadCount < 1)
                throw new ArgumentOutOfRangeException("threadCount");
            for (int i = 0; i < threadCount; i++)
            {
                Thread thread = new Thread(() =>
                {
                    if (onThreadInitialization != null)
                        onThreadInitialization();
                    try
                    {
                        foreach (Task task in queue.GetConsumingEnumerable())
                            TryExecuteTask(task);
                    }
                    finally
                    {
                        if (onThreadTermination != null)
                            onThreadTermination();
                    }
                });
                thread.Name = string.IsNullOrEmpty(threadName) ? "QueuedTaskScheduler " + i : threadName + " " + i;
                thread.Priority = threadPriority;
                thread.IsBackground = true;
                thread.SetApartmentState(apartmentState);
                threads.Add(thread);
            }
            threads.ForEach(t => t.Start());
        }

        public override int MaximumConcurrencyLevel { get { return threads.Count; } }

        protected override void QueueTask(Task task)
        {
            queue.Add(task);
        }

        protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued)
        {
            return !taskWasPreviouslyQueued && threads.Contains(Thread.CurrentThread) && TryExecuteTask(task);
        }

        protected override IEnumerable<Task> GetScheduledTasks()
        {
            return queue.ToArray();
        }

        public void Dispose()
        {
            if (queue.IsAddingCompleted)
                return;
            queue.CompleteAdding();
            foreach (Thread thread in threads)
                if (thread != Thread.CurrentThread)
                    thread.Join();
            queue.Dispose();
        }
    }
}
