// Stand-in for the three HTTP hosts that the program calls and that can't be reached here: the update host
// www.update-host.example, which serves the files of the folder given as the first argument (URL path =
// path below it), and the IP location services ip-api.com and whois.pconline.com.cn, which look the address
// up in the ranges of locations.txt beside this program and give the service's failure answer outside them.
// It answers proxy-style requests ("GET http://host/path HTTP/1.1") on 127.0.0.1 at the port given as the
// second argument, so that http_proxy=http://127.0.0.1:<port> points the program's WebClient at it, and
// prints each request line.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Network_Real_Time_Diagnosis.Stubs
{
    static class WebStandIn
    {
        static string root;
        static string[][] ranges;//起始地址、结束地址、国家、地区、城市

        static void Main(string[] args)
        {
            root = Path.GetFullPath(args[0]);
            ranges = File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "locations.txt"), Encoding.UTF8)
                .Where(x => x.Trim() != "" && !x.StartsWith("#"))
                .Select(x => x.Split('\t'))
                .ToArray();
            var listener = new TcpListener(System.Net.IPAddress.Loopback, int.Parse(args[1]));
            listener.Start();
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => Serve(client)).Start();
            }
        }

        static void Serve(TcpClient client)
        {
            using (client)
            {
                NetworkStream stream = client.GetStream();
                var reader = new StreamReader(stream, Encoding.ASCII);
                string[] request = (reader.ReadLine() ?? "").Split(' ');
                if (request.Length < 2)
                {
                    return;//无请求即断开，如 TCP 探测
                }
                while (!string.IsNullOrEmpty(reader.ReadLine()))
                {
                }
                Console.WriteLine(request[0] + " " + request[1]);
                string status = "200 OK";
                byte[] body;
                Uri uri = new Uri(request[1]);
                if (uri.Host == "ip-api.com")
                {
                    string ip = uri.Segments.Last();
                    string[] range = Find(ip);
                    body = Encoding.UTF8.GetBytes(range == null
                        ? "{\"status\":\"fail\",\"query\":\"" + ip + "\"}"
                        : "{\"status\":\"success\",\"country\":\"" + range[2] + "\",\"regionName\":\"" + range[3] + "\",\"city\":\"" + range[4] + "\",\"query\":\"" + ip + "\"}");
                }
                else if (uri.Host == "whois.pconline.com.cn")
                {
                    string ip = uri.Query.TrimStart('?').Split('&').First(x => x.StartsWith("ip=")).Substring(3);
                    string[] range = Find(ip);
                    body = Encoding.UTF8.GetBytes("{\"ip\":\"" + ip + "\",\"addr\":\"" + (range == null ? "" : range[3] + range[4]) + "\",\"err\":\"" + (range == null ? "noprovince" : "") + "\"}");
                }
                else
                {
                    string file = Path.Combine(root, Uri.UnescapeDataString(uri.AbsolutePath).TrimStart('/'));
                    if (File.Exists(file))
                    {
                        body = File.ReadAllBytes(file);
                    }
                    else
                    {
                        status = "404 Not Found";
                        body = new byte[0];
                    }
                }
                byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
                stream.Write(head, 0, head.Length);
                stream.Write(body, 0, body.Length);
                client.Client.Shutdown(SocketShutdown.Send);//先只关发送，等对方读完关闭：立即关闭会以 RST 结束连接，对方可能读不到回应
                client.Client.Poll(5000000, SelectMode.SelectRead);
            }
        }

        static string[] Find(string ip)
        {
            System.Net.IPAddress address;
            if (!System.Net.IPAddress.TryParse(ip, out address) || address.AddressFamily != AddressFamily.InterNetwork)
            {
                return null;
            }
            uint number = Number(address);
            return ranges.FirstOrDefault(x => Number(System.Net.IPAddress.Parse(x[0])) <= number && number <= Number(System.Net.IPAddress.Parse(x[1])));
        }

        static uint Number(System.Net.IPAddress address)
        {
            byte[] bytes = address.GetAddressBytes();
            return (uint)(bytes[0] << 24 | bytes[1] << 16 | bytes[2] << 8 | bytes[3]);
        }
    }
}
