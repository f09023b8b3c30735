// Stand-in for the serial (licence) server that WbSerial posts to: a small HTTP server on
// 127.0.0.1 that answers every request with a refusal, {"code":2} (InvalidSerial). It never grants
// a serial. Run: dotnet run --project stubs/SerialServer [-- PORT] (default 8088), then start the
// game with GAME_HOST_MAP=serialsystem.example=127.0.0.1:PORT.
using System;
using System.Net;
using System.Text;
using System.Threading;

/// <summary>
/// Refuses every serial.
/// </summary>
public static class SerialServer
{
    private const string Refusal = "{\"code\":2}";

    /// <summary>
    /// Listens on 127.0.0.1 at the port and answers in the background until the listener is
    /// stopped.
    /// </summary>
    public static HttpListener Start(int port)
    {
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Thread thread = new Thread(delegate() { Serve(listener); });
        thread.IsBackground = true;
        thread.Start();
        return listener;
    }

    private static void Serve(HttpListener listener)
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = listener.GetContext();
            }
            catch (Exception)
            {
                return;
            }
            byte[] body = Encoding.UTF8.GetBytes(Refusal);
            context.Response.ContentType = "application/json";
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }

    public static int Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8088;
        Start(port);
        Console.WriteLine("Serial server stand-in on http://127.0.0.1:" + port + "/ (refuses every serial)");
        Thread.Sleep(Timeout.Infinite);
        return 0;
    }
}
