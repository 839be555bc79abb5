// Stand-in for the vendor's error-report service, which can't be had here. It serves the error
// tracker's contract with BasicHttpBinding at http://127.0.0.1:80/svc/BraviNoService.svc and prints
// each report it receives on one line as it arrives. Stop it with Ctrl+C.
using System;
using System.ServiceModel;
using System.Threading;
using BraviNo.CS.CyvaTor.Common.BravinoSvc;

namespace ErrorService
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single)]
    public class BraviNoService : IBraviNoService
    {
        public void ReceiveException(string application, string version, string email, string company, string exception)
        {
            Console.WriteLine("application={0} version={1} email={2} company={3} exception={4}",
                              application, version, email, company, exception.Replace("\r", "\\r").Replace("\n", "\\n"));
        }
    }

    internal static class Program
    {
        private static void Main()
        {
            const string address = "http://127.0.0.1:80/svc/BraviNoService.svc";
            ServiceHost host = new ServiceHost(new BraviNoService());
            host.AddServiceEndpoint(typeof(IBraviNoService), new BasicHttpBinding(), address);
            host.Open();
            Console.WriteLine("Error service listening at " + address);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
