// Example of the proxy library (016): ProxyHelper.GetWorkingProxy in each proxy mode, one line of output
// per mode. Argument: a local address (http://127.0.0.1:<port>/) on which the web and proxy stand-in
// (stubs/WebStandIn) listens: None and System fetch it directly, Manual fetches the library's own address
// through the proxy there.
using System;
using BelteRel.Proxy.Shared;
using WebStandIn;

namespace ProxyExample
{
    static class Program
    {
        static void Main(string[] args)
        {
            var address = new Uri(args[0]);
            using (var web = new LocalWeb(address.Port))
                foreach (ProxyMode mode in Enum.GetValues(typeof(ProxyMode)))
                {
                    var settings = new ProxySettings { ProxyMode = mode, ProxyAddress = address.Host, ProxyPort = address.Port, AskForCredentials = false };
                    var proxy = ProxyHelper.GetWorkingProxy(settings, mode == ProxyMode.Manual ? null : address);
                    Console.WriteLine(mode + ": " + web.Requests[web.Requests.Count - 1] + ", proxy " + (proxy == null ? "none" : proxy.GetProxy(new Uri("http://www.belterel.example/")).ToString()));
                }
        }
    }
}
