// Stand-in for the update site (updates.example), which can't be reached here. The program reaches
// it as its HTTP proxy (http_proxy=http://127.0.0.1:PORT), so each plain request line carries the
// whole URL, and an https request comes as CONNECT, then TLS with the certificate in CERT_PFX.
// GET .../export/db/db.xml answers the sample database; GET .../monitor/... answers 200 and prints
// the request line; anything else is 404.
// Usage: mono UpdateServer.exe PORT DB_XML CERT_PFX
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace UpdateServer
{
    static class Program
    {
        static void Main(string[] args)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            X509Certificate2 certificate = new X509Certificate2(args[2], "");
            listener.Start();
            Console.WriteLine("listening on 127.0.0.1:" + args[0]);
            while (true)
            {
                using (TcpClient client = listener.AcceptTcpClient())
                using (NetworkStream stream = client.GetStream())
                {
                    string requestLine = ReadRequest(stream);
                    if (requestLine.StartsWith("CONNECT "))
                    {
                        Write(stream, "HTTP/1.1 200 Connection established\r\n\r\n", new byte[0]);
                        using (SslStream tls = new SslStream(stream))
                        {
                            try
                            {
                                tls.AuthenticateAsServer(certificate);
                                Answer(tls, ReadRequest(tls), args[1]);
                            }
                            catch (IOException e)
                            {
                                Console.WriteLine("tls: " + e.Message);
                            }
                        }
                    }
                    else Answer(stream, requestLine, args[1]);
                }
            }
        }

        // Reads the request line and skips the headers, a byte at a time so that nothing of a TLS
        // handshake that follows a CONNECT is read ahead.
        static string ReadRequest(Stream stream)
        {
            StringBuilder head = new StringBuilder();
            int next;
            while (!head.ToString().EndsWith("\r\n\r\n") && (next = stream.ReadByte()) >= 0) head.Append((char)next);
            return head.ToString().Split('\r')[0];
        }

        static void Answer(Stream stream, string requestLine, string db)
        {
            string[] parts = requestLine.Split(' ');
            string path = parts.Length > 1 ? parts[1] : "";
            if (path.StartsWith("http://")) path = new Uri(path).AbsolutePath;

            string status = "404 Not Found";
            byte[] body = new byte[0];
            if (parts[0] == "GET" && path == "/export/db/db.xml")
            {
                status = "200 OK";
                body = File.ReadAllBytes(db);
            }
            else if (parts[0] == "GET" && path.StartsWith("/monitor/"))
            {
                status = "200 OK";
                Console.WriteLine("monitor: " + requestLine);
            }
            Write(stream, "HTTP/1.1 " + status + "\r\nContent-Type: text/xml\r\nContent-Length: " + body.Length
                + "\r\nConnection: close\r\n\r\n", body);
        }

        static void Write(Stream stream, string head, byte[] body)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(head);
            stream.Write(bytes, 0, bytes.Length);
            stream.Write(body, 0, body.Length);
        }
    }
}
