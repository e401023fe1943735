// Stand-in for the update site (updates.example), which can't be reached here. The program reaches
// it as its HTTP proxy (http_proxy=http://127.0.0.1:PORT), so each request line carries the whole
// URL. GET .../export/db/db.xml answers the sample database; GET .../monitor/... answers 200 and
// prints the request line; anything else is 404.
// Usage: mono UpdateServer.exe PORT DB_XML
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace UpdateServer
{
    static class Program
    {
        static void Main(string[] args)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            listener.Start();
            Console.WriteLine("listening on 127.0.0.1:" + args[0]);
            while (true)
            {
                using (TcpClient client = listener.AcceptTcpClient())
                using (NetworkStream stream = client.GetStream())
                {
                    StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                    string requestLine = reader.ReadLine() ?? "";
                    while (!string.IsNullOrEmpty(reader.ReadLine())) { }

                    string[] parts = requestLine.Split(' ');
                    string path = parts.Length > 1 ? parts[1] : "";
                    if (path.StartsWith("http://")) path = new Uri(path).AbsolutePath;

                    string status = "404 Not Found";
                    byte[] body = new byte[0];
                    if (parts[0] == "GET" && path == "/export/db/db.xml")
                    {
                        status = "200 OK";
                        body = File.ReadAllBytes(args[1]);
                    }
                    else if (parts[0] == "GET" && path.StartsWith("/monitor/"))
                    {
                        status = "200 OK";
                        Console.WriteLine("monitor: " + requestLine);
                    }

                    byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: text/xml\r\nContent-Length: "
                        + body.Length + "\r\nConnection: close\r\n\r\n");
                    stream.Write(head, 0, head.Length);
                    stream.Write(body, 0, body.Length);
                }
            }
        }
    }
}
