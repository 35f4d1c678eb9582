using System;
using System.Diagnostics;
using System.Threading;

namespace ZaltaTix.Util.ConfigurationManager.StressTests
{
    /// <summary>
    /// Runs the body of a stress test on threads and prints how fast it ran.
    /// </summary>
    public class StressTestsUtils
    {
        /// <summary>
        /// The label printed after the rate.
        /// </summary>
        public string units = " per sec";

        /// <summary>
        /// Runs the body on the given number of threads at once, each making <paramref name="count"/> passes,
        /// waits for them and prints the passes per second.
        /// </summary>
        /// <param name="component">The component under test.</param>
        /// <param name="name">The name of the test.</param>
        /// <param name="count">The passes each thread makes.</param>
        /// <param name="threads">The number of threads.</param>
        /// <param name="body">The test body; it reads the pass count from <paramref name="cnt"/>.</param>
        /// <param name="cnt">Set to <paramref name="count"/> before the threads start.</param>
        public void RunInThreads(string component, string name, int count, int threads, ThreadStart body, out int cnt)
        {
            cnt = count;
            Stopwatch watch = Stopwatch.StartNew();
            Thread[] workers = new Thread[threads];
            for (int i = 0; i < threads; i++)
            {
                workers[i] = new Thread(body);
                workers[i].Start();
            }
            foreach (Thread worker in workers)
            {
                worker.Join();
            }
            double seconds = Math.Max(watch.Elapsed.TotalSeconds, 0.001);
            Console.WriteLine("{0} {1}: {2:F0}{3}", component, name, count * threads / seconds, units);
        }
    }
}
