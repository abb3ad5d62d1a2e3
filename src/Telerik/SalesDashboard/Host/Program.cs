using System;
using System.Configuration;
using System.ServiceModel;
using Telerik.SalesDashboard.Services;

namespace Telerik.SalesDashboard.Host
{
    /// <summary>
    /// Example host doing the part IIS had: serves SalesDashboardService (one instance per call)
    /// over BasicHttpBinding on 127.0.0.1, on the port of the first argument or of the config.
    /// </summary>
    internal static class Program
    {
        private static void Main(string[] args)
        {
            string port = args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["port"];
            var address = new Uri("http://127.0.0.1:" + port + "/SalesDashboardService");
            using (var host = new ServiceHost(typeof(SalesDashboardService), address))
            {
                var binding = new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue };
                host.AddServiceEndpoint(typeof(ISalesDashboardService), binding, "");
                host.Open();
                Console.WriteLine("SalesDashboardService listening on " + address + "; press Enter to stop.");
                Console.ReadLine();
            }
        }
    }
}
