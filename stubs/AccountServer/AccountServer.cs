// Stand-in for the game's account server (outside code, not to be had): a local HTTP service on 127.0.0.1 that hands out a new account id for each GET.
using System;
using System.Net;
using System.Text;
using System.Threading;

public static class AccountServer
{
    private static HttpListener listener;
    private static Thread thread;
    // 从启动时的毫秒数数起，前后几次启动不会发出同一个 id
    private static long lastID = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

    // prefix 如 "http://127.0.0.1:8765/accountid"；主机总是 127.0.0.1，只听本机
    public static void Start(string prefix)
    {
        UriBuilder uri = new UriBuilder(prefix);
        uri.Host = "127.0.0.1";
        if (!uri.Path.EndsWith("/"))
        {
            uri.Path += "/";
        }
        listener = new HttpListener();
        listener.Prefixes.Add(uri.Uri.ToString());
        listener.Start();
        thread = new Thread(Serve);
        thread.IsBackground = true;
        thread.Start(listener);
    }

    public static void Stop()
    {
        listener.Close();
        thread.Join();
        listener = null;
        thread = null;
    }

    private static void Serve(object state)
    {
        HttpListener l = (HttpListener)state;
        while (true)
        {
            HttpListenerContext context;
            try
            {
                context = l.GetContext();
            }
            catch (HttpListenerException)
            {
                return;
            }
            catch (ObjectDisposedException)
            {
                return;
            }
            catch (InvalidOperationException)
            {
                return;
            }

            if (context.Request.HttpMethod == "GET")
            {
                // 新账号 id：一个计数
                byte[] body = Encoding.UTF8.GetBytes(Interlocked.Increment(ref lastID).ToString());
                context.Response.ContentType = "text/plain; charset=utf-8";
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
            }
            else
            {
                context.Response.StatusCode = 405;
            }
            context.Response.Close();
        }
    }
}
