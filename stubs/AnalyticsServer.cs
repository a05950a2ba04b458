// Stand-in for the analytics server, which can't be had here: on HttpListener at the 127.0.0.1
// address that its caller gives, a GET answers the caller's address as plain text, and a POST keeps
// and prints the JSON body and answers 200.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;

public class AnalyticsServer
{
    readonly HttpListener listener = new HttpListener();
    public readonly List<string> received = new List<string>();

    public AnalyticsServer(string prefix)
    {
        listener.Prefixes.Add(prefix);
        listener.Start();
        Task.Run(Serve);
    }

    async Task Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context = await listener.GetContextAsync();
            string answer = context.Request.RemoteEndPoint.Address.ToString();
            if (context.Request.HttpMethod == "POST")
            {
                string json = new StreamReader(context.Request.InputStream).ReadToEnd();
                Console.WriteLine("Analytics server received: " + json);
                lock (received)
                {
                    received.Add(json);
                }
                answer = "";
            }
            byte[] body = Encoding.UTF8.GetBytes(answer);
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }

    public void Stop()
    {
        listener.Close();
    }
}
