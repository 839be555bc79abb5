/*
 * Buffers error strings in a shared static queue and forwards them to a remote service once a
 * minute when the ErrorDetection app setting is "true". Start must run first to create the queue,
 * client and timer; SendError then enqueues, dropping the oldest entries beyond Max, and the timer
 * handler drains the queue.
 */
using BraviNo.CS.CyvaTor.Common.BravinoSvc;
using System;
using System.Collections.Concurrent;
using System.Configuration;
using System.Threading;
using System.Timers;

namespace BraviNo.Lib.ErrorTracking
{
    public class ErrorTracker
    {
        static ConcurrentQueue<string> errors = null;
        /// <summary>
        /// Queue size above which SendError drops the oldest entries.
        /// </summary>
        static int Max = 10;

        static BraviNoServiceClient svc = null;
        public static string Company = "";
        public static string Email = "";
        public static string Version = "";

        public static void Start()
        {
            if (ConfigurationManager.AppSettings["ErrorDetection"] != null && ConfigurationManager.AppSettings["ErrorDetection"].ToLowerInvariant().Trim() == "true")
            {
                errors = new ConcurrentQueue<string>();
                svc = new BraviNoServiceClient(new System.ServiceModel.BasicHttpBinding(), new System.ServiceModel.EndpointAddress("http://errors.example/svc/BraviNoService.svc"));
                System.Timers.Timer timer = new System.Timers.Timer(60000);
                timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);
                timer.Start();
            }
        }
        private static void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (errors.Count > 0)
                {
                    string exceptionString = "";
                    // Sends one entry per call with a 50 ms pause between calls; if a call throws,
                    // that entry is lost and the rest wait for the next tick.
                    while (errors.TryDequeue(out exceptionString))
                    {
                        svc.ReceiveException("BraviNo.Rest", Version, Email, Company, exceptionString);
                        Thread.Sleep(50);
                    }
                }
            }
            catch { }
        }

        public static void SendError(string exception)
        {
            if (ConfigurationManager.AppSettings["ErrorDetection"] != null && ConfigurationManager.AppSettings["ErrorDetection"].ToLowerInvariant().Trim() == "true")
            {
                // With 12 queued and Max 10, the two oldest are dropped, leaving 10 before the new
                // entry makes 11.
                if (errors.Count > Max)
                    while (errors.TryDequeue(out _))
                        if (errors.Count <= Max)
                            break;
                errors.Enqueue(exception);
            }
        }
    }
}
