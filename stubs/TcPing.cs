// Stand-in for tcping.exe, the TCP ping program that the update host serves as MissingFile/tcping.exe and
// the program saves and runs as ping.dll. "-n N host port": N real TCP connects, one a second, each
// printed as a "Probing" line, then the statistics, in the English lines that CmdFast translates.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Network_Real_Time_Diagnosis.Stubs
{
    static class TcPing
    {
        static int Main(string[] args)
        {
            int count = 4;
            var positional = new List<string>();
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "-n" && i + 1 < args.Length)
                {
                    count = int.Parse(args[++i]);
                }
                else
                {
                    // Switches other than -n are read as host or port here, unlike tcping.exe,
                    // which also takes others such as -t.
                    positional.Add(args[i]);
                }
            }
            if (positional.Count == 0)
            {
                Console.WriteLine("Usage: ping.dll [-n count] server-address [server-port]");
                return 1;
            }
            string host = positional[0];
            int port = positional.Count > 1 ? int.Parse(positional[1]) : 80;

            System.Net.IPAddress address;
            try
            {
                address = Dns.GetHostAddresses(host)[0];
            }
            catch (Exception)
            {
                Console.WriteLine("Could not find host - " + host + ", aborting");
                return 1;
            }

            var times = new List<double>();
            Console.WriteLine();
            for (int probe = 0; probe < count; probe++)
            {
                if (probe > 0)
                {
                    Thread.Sleep(1000);
                }
                var watch = Stopwatch.StartNew();
                bool open;
                using (var client = new TcpClient(address.AddressFamily))
                {
                    try
                    {
                        open = client.ConnectAsync(address, port).Wait(2000) && client.Connected;
                    }
                    catch (AggregateException)
                    {
                        open = false;
                    }
                }
                double time = watch.Elapsed.TotalMilliseconds;
                if (open)
                {
                    times.Add(time);
                }
                Console.WriteLine("Probing {0}:{1}/tcp - {2} - time={3:0.000}ms", address, port, open ? "Port is open" : "No response", time);
            }

            Console.WriteLine();
            Console.WriteLine("Ping statistics for {0}:{1}", address, port);
            Console.WriteLine("     {0} probes sent.", count);
            Console.WriteLine("     {0} successful, {1} failed.  ({2:0.00}% fail)", times.Count, count - times.Count, (count - times.Count) * 100.0 / count);
            if (times.Count == 0)
            {
                Console.WriteLine("Was unable to connect, cannot provide trip statistics.");
                return 1;
            }
            Console.WriteLine("Approximate trip times in milli-seconds:");
            Console.WriteLine("     Minimum = {0:0.000}ms, Maximum = {1:0.000}ms, Average = {2:0.000}ms", times.Min(), times.Max(), times.Average());
            return 0;
        }
    }
}
