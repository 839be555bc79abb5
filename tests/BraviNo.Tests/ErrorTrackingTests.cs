using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using BraviNo.Lib.ErrorTracking;
using Xunit;

// The error tracker (003) as a program runs it, with ErrorDetection on in the test program's
// config, sending to the error-service stand-in (stubs/ErrorService) through the hosts line
// that points errors.example at this machine.
public class ErrorTrackingTests
{
    [Fact]
    public void Tracker_SendsTheNewestQueuedErrorsAtTheTick()
    {
        List<string> received = new List<string>();
        using (StartedProgram service = StartedProgram.Start(Programs.Path("stubs/ErrorService", "ErrorService.exe"), "", received))
        {
            Assert.True(service.WaitFor(() => received.Any(l => l.StartsWith("Error service listening"))), service.Output);
            ErrorTracker.Version = "1.2.3";
            ErrorTracker.Email = "dev@example.com";
            ErrorTracker.Company = "Example Ltd";
            ErrorTracker.Start();
            for (int i = 1; i <= 13; i++)
            {
                ErrorTracker.SendError("error " + i + "\nat line " + i);
            }
            Thread.Sleep(55000);
            Assert.Single(received);
            Assert.True(service.WaitFor(() => received.Count == 12, 20000), service.Output);
            Thread.Sleep(500);
            Assert.Equal(
                Enumerable.Range(3, 11).Select(i => "application=BraviNo.Rest version=1.2.3 email=dev@example.com company=Example Ltd exception=error " + i + "\\nat line " + i),
                received.Skip(1));
        }
    }
}
