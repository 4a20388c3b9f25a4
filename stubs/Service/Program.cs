// Starts the stand-in for the vendor's web service (see SmsService.cs): SmsService.exe [port], 8765 by default.
using System;
using System.Threading;

namespace SmsServiceStandIn
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8765;
            using (SmsService service = new SmsService(port))
            {
                Console.WriteLine("SMS service stand-in listening on " + service.Url);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
