// Stand-in for a user's WCF service, for the console (007) to load and call: one service with
// BasicHttpBinding and its WSDL over HTTP GET at http://127.0.0.1:<port>/SampleService
// (port from the command line, 8731 by default). Stop it with Ctrl+C.
using System;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Threading;

namespace SampleService
{
    [ServiceContract]
    public interface ICalculator
    {
        [OperationContract]
        int Add(int a, int b);

        [OperationContract]
        string Greet(string name);
    }

    public class Calculator : ICalculator
    {
        public int Add(int a, int b)
        {
            return a + b;
        }

        public string Greet(string name)
        {
            return "Hello, " + name + "!";
        }
    }

    internal static class Program
    {
        private static void Main(string[] args)
        {
            Uri address = new Uri("http://127.0.0.1:" + (args.Length > 0 ? args[0] : "8731") + "/SampleService");
            ServiceHost host = new ServiceHost(typeof(Calculator), address);
            host.AddServiceEndpoint(typeof(ICalculator), new BasicHttpBinding(), "");
            host.Description.Behaviors.Add(new ServiceMetadataBehavior { HttpGetEnabled = true });
            host.Open();
            Console.WriteLine("Sample service listening at " + address);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
