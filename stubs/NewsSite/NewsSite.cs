// Plain stand-in of the web site that serves the game's news feed (not its code): an HTTP server
// on port 80 answering /news/?feed=rss2 with the RSS 2.0 file kept beside it (feed.xml).
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

public sealed class NewsSite : IDisposable
{
    readonly HttpListener listener = new HttpListener();
    readonly string feedFile = Path.Combine(AppContext.BaseDirectory, "feed.xml");
    int requests;

    public NewsSite(int port = 80)
    {
        listener.Prefixes.Add("http://+:" + port + "/");
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public int Requests => requests;

    static void Main(string[] args)
    {
        using var site = new NewsSite(args.Length > 0 ? int.Parse(args[0]) : 80);
        Console.WriteLine("news site on http port " + (args.Length > 0 ? args[0] : "80"));
        Thread.Sleep(Timeout.Infinite);
    }

    void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = listener.GetContext(); }
            catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException) { return; }
            Interlocked.Increment(ref requests);
            bool feed = context.Request.Url.AbsolutePath == "/news/" && context.Request.QueryString["feed"] == "rss2";
            byte[] body = feed ? File.ReadAllBytes(feedFile) : Encoding.UTF8.GetBytes("not found");
            context.Response.StatusCode = feed ? 200 : 404;
            context.Response.ContentType = feed ? "application/rss+xml; charset=UTF-8" : "text/plain";
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }

    public void Dispose() => listener.Close();
}
