/*
 * Times one connection attempt at a time with a single shared stopwatch: StartOrRestart begins
 * timing, StopAndGetTime reports elapsed milliseconds, and Stop clears it to zero.
 */
using System.Diagnostics;

namespace CyviRo.Android {
    public static class ConnectingStopwatch
    {
        private static Stopwatch stopWatch;

        public static void StartOrRestart() {
            if (stopWatch == null) {
                stopWatch = Stopwatch.StartNew();
            } else if (stopWatch.IsRunning) {
                stopWatch.Restart();
            } else {
                // A stopped watch that was not reset resumes, adding to its earlier elapsed time;
                // only Stop zeroes it.
                stopWatch.Start();
            }
        }

        /// <summary>
        /// StartOrRestart must have run at least once, or stopWatch is still null here.
        /// </summary>
        public static long StopAndGetTime() {
            stopWatch.Stop();
            return stopWatch.ElapsedMilliseconds;
        }

        public static void Stop() {
            if (stopWatch != null) {
                stopWatch.Stop();
                stopWatch.Reset();
            }
        }
    }
}
