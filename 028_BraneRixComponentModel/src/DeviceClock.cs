/*
 * Supplies a current time that, when the fixed-clock setting is on, is advanced by a stopwatch
 * from a start instant instead of read from the system clock. While the clock is read, pairs of
 * elapsed system seconds and elapsed stopwatch seconds are collected, and every 1000 pairs a
 * linear regression estimates the stopwatch rate against system time. Calibration stops after
 * 10000 pairs. All state is static and guarded by one lock; Renew restarts everything.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace BraneRix.ComponentModel
{
    public static class DeviceClock
    {
        static DeviceClock()
        {
            stopwatch = new Stopwatch();
            clockSpeed = 1;
            liveCalibrating = true;
            _lockObject = new object();
            // Renew sets the start instant, restarts the stopwatch and allocates the sample lists,
            // so the clock is usable before the first read.
            Renew();
        }

        public static DateTime Now
        {
            get
            {
                // With the fixed clock off this is plain system time and no calibration samples
                // are taken.
                if (!Constants.Settings.UseFixedClock)
                    return DateTime.Now;

                DateTime dateTimeNow;
                lock (_lockObject)
                {
                    if (liveCalibrating)
                        Calibrate();

                    // Divides by the measured rate: if the stopwatch runs 0.5% fast, clockSpeed is
                    // 1.005 and 100.5 stopwatch seconds count as 100 seconds.
                    dateTimeNow = startTime.AddSeconds(stopwatch.Elapsed.TotalSeconds / clockSpeed);
                }

                return dateTimeNow;
            }
        }

        /// <summary>
        /// Runs inside the lock held by Now, so the lists and clockSpeed are never touched by two
        /// readers at once.
        /// </summary>
        private static void Calibrate()
        {
            if (!liveCalibrating)
                return;

            // Refits at each multiple of 1000 samples; at 10000 it fits one last time, then frees
            // the lists and leaves clockSpeed fixed.
            if (systemStopWatches.Count % 1000 == 0 && systemStopWatches.Count > 0)
            {
                CalculateClockSpeed();

                if (systemStopWatches.Count >= 10000)
                {
                    liveCalibrating = false;
                    systemStopWatches = null;
                    deviceStopWatches = null;
                }
            }

            double systemSeconds;
            double deviceSeconds;

            TimeSpan ts = DateTime.Now - startTime;
            systemSeconds = ts.TotalSeconds;
            deviceSeconds = stopwatch.Elapsed.TotalSeconds;

            // sync point
            // do not sample if skew is too big
            if (liveCalibrating && Math.Abs(systemSeconds - deviceSeconds) < 1)
            {
                systemStopWatches.Add(systemSeconds);
                deviceStopWatches.Add(deviceSeconds);
            }            
        }

        /// <summary>
        /// x is system seconds and y is stopwatch seconds, so the slope b is stopwatch seconds per
        /// system second.
        /// </summary>
        private static void CalculateClockSpeed()
        {
            double r2, a, b;
            Calibrate(systemStopWatches.ToArray(), deviceStopWatches.ToArray(), out r2, out a, out b);

            // A slope outside 0.99 to 1.01 is discarded and the previous rate kept.
            if (b > 0.99 && b < 1.01)
                clockSpeed = b;
        }

        /// <summary>
        /// Called from the static constructor and available to callers to restart the clock at the
        /// current system time with rate 1.
        /// </summary>
        public static void Renew()
        {
            startTime = DateTime.Now;
            stopwatch.Restart();
            systemStopWatches = new List<double>(10000);
            deviceStopWatches = new List<double>(10000);
            clockSpeed = 1;
            liveCalibrating = true;
        }

        /// <summary>
        /// Linear regression - http://stackoverflow.com/questions/6780677/linear-regression-x-y-correlation
        /// </summary>
        private static void Calibrate(double[] xvalues, double[] yvalues, out double rsquared, out double yintercept, out double slope)
        {
            // Ordinary least-squares fit: slope = Sxy / Sxx, intercept = mean(y) - slope *
            // mean(x), and r from the correlation formula.
            double sumx = 0; /* sum of x     */
            double sumy = 0;/* sum of y     */
            double sumx2 = 0; /* sum of x**2  */
            double sumxy = 0; /* sum of x * y */
            double sumy2 = 0; /* sum of y**2  */

            double xval;
            for (int i = 0; i < xvalues.Length; i++)
            {
                xval = xvalues[i];
                sumxy += xval * yvalues[i];
                sumx += xval;
                sumy += yvalues[i];
                sumx2 += xval * xval;
                sumy2 += yvalues[i] * yvalues[i];
            }


            var Sxx = sumx2 - (sumx * sumx) / xvalues.Length;

            var n = xvalues.Length;
            var num = (n * sumxy) - (sumx * sumy);
            var den = ((n * sumx2) - (sumx * sumx)) * ((n * sumy2) - (sumy * sumy));
            var Sxy = sumxy - sumx * sumy / xvalues.Length;
            var xmean = sumx / n;
            var ymean = sumy / n;
            var r = num / Math.Sqrt(den);
            rsquared = r * r;
            yintercept = ymean - Sxy / Sxx * xmean;
            slope = Sxy / Sxx;
        }

        private static DateTime startTime; // Device start time
        private static Stopwatch stopwatch; // System stopwatch used to measure time
        private static List<double> systemStopWatches;
        private static List<double> deviceStopWatches;
        private static double clockSpeed;
        private static bool liveCalibrating;
        private static object _lockObject;
    }
}
