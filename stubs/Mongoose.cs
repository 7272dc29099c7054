// Stand-in for the mongoose HTTP library: one listening .NET socket on the URL's loopback address and
// port, polled by the caller; each poll serves at most one request, whole, on the polling thread.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;

[StructLayout(LayoutKind.Sequential, Size = 72)] internal struct mg_mgr { }
// +124 fn_data.
[StructLayout(LayoutKind.Sequential, Size = 128)] internal struct mg_connection { }
// +0 pointer, +4 length.
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct mg_str { }
// +0 method, +8 uri, +16 query, +24 proto (mg_str each).
[StructLayout(LayoutKind.Sequential, Size = 32)] internal struct mg_http_message { }

internal partial class BioSmartLibSDK
{
    private unsafe class l_Listener
    {
        internal Socket socket;
        internal delegate*<mg_connection*, int, void*, void> fn;
        internal int fn_data;
    }

    private static readonly Dictionary<nint, l_Listener> l_listeners = new Dictionary<nint, l_Listener>();
    private static readonly Dictionary<nint, Socket> l_connections = new Dictionary<nint, Socket>();

    internal static unsafe void mg_mgr_init(mg_mgr* mgr)
    {
        new Span<byte>(mgr, 72).Clear();
    }

    /// <summary>
    /// Listens on the host and port of a URL such as http://127.0.0.1:8080; null when that fails.
    /// </summary>
    internal static unsafe mg_connection* mg_http_listen(mg_mgr* mgr, sbyte* url, delegate*<mg_connection*, int, void*, void> fn, void* fn_data)
    {
        Socket l = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        try
        {
            Uri l_url = new Uri(new string(url));
            l.Bind(new IPEndPoint(IPAddress.Parse(l_url.Host), l_url.Port));
            l.Listen(16);
        }
        catch (Exception)
        {
            l.Dispose();
            return null;
        }
        lock (l_listeners)
            l_listeners[(nint)mgr] = new l_Listener { socket = l, fn = fn, fn_data = (int)fn_data };
        mg_connection* c = (mg_connection*)@new(128);
        *(int*)((nint)c + 124) = (int)fn_data;
        return c;
    }

    private static unsafe void l_setStr(mg_http_message* hm, int offset, string s)
    {
        byte[] l = Encoding.Latin1.GetBytes(s + "\0");
        *(int*)((nint)hm + offset) = (int)malloc((uint)l.Length);
        Marshal.Copy(l, 0, *(int*)((nint)hm + offset), l.Length);
        *(int*)((nint)hm + offset + 4) = s.Length;
    }

    /// <summary>
    /// Waits up to ms for a request; one that comes is read, handed to the handler as event 11
    /// (MG_EV_HTTP_MSG), answered with what the handler replied, and closed.
    /// </summary>
    internal static unsafe void mg_mgr_poll(mg_mgr* mgr, int ms)
    {
        l_Listener l;
        lock (l_listeners)
            l_listeners.TryGetValue((nint)mgr, out l);
        if (l == null || !l.socket.Poll(ms * 1000, SelectMode.SelectRead))
        {
            if (l == null)
                System.Threading.Thread.Sleep(ms);
            return;
        }
        using Socket l_client = l.socket.Accept();
        l_client.ReceiveTimeout = 2000;
        StringBuilder l_head = new StringBuilder();
        byte[] l_buf = new byte[4096];
        try
        {
            while (l_head.ToString().IndexOf("\r\n\r\n", StringComparison.Ordinal) < 0)
            {
                int l_n = l_client.Receive(l_buf);
                if (l_n == 0)
                    return;
                l_head.Append(Encoding.Latin1.GetString(l_buf, 0, l_n));
            }
        }
        catch (SocketException)
        {
            return;
        }
        string[] l_line = l_head.ToString().Split("\r\n")[0].Split(' ');
        if (l_line.Length < 3)
            return;
        string l_uri = l_line[1];
        int l_q = l_uri.IndexOf('?');
        mg_http_message* hm = (mg_http_message*)@new(32);
        mg_connection* c = (mg_connection*)@new(128);
        l_setStr(hm, 0, l_line[0]);
        l_setStr(hm, 8, l_q < 0 ? l_uri : l_uri.Substring(0, l_q));
        l_setStr(hm, 16, l_q < 0 ? "" : l_uri.Substring(l_q + 1));
        l_setStr(hm, 24, l_line[2]);
        *(int*)((nint)c + 124) = l.fn_data;
        lock (l_connections)
            l_connections[(nint)c] = l_client;
        l.fn(c, 11, hm);
        lock (l_connections)
            l_connections.Remove((nint)c);
        delete(c, 128);
        for (int l_i = 0; l_i < 32; l_i += 8)
            free((void*)*(int*)((nint)hm + l_i));
        delete(hm, 32);
    }

    /// <summary>
    /// mongoose's printf-style reply, for a format whose only directive is one %s.
    /// </summary>
    internal static unsafe void mg_http_reply(mg_connection* c, int status_code, sbyte* headers, sbyte* fmt, sbyte* arg)
    {
        Socket l;
        lock (l_connections)
            if (!l_connections.TryGetValue((nint)c, out l))
                return;
        byte[] l_body = Encoding.Latin1.GetBytes(new string(fmt).Replace("%s", arg == null ? "" : Encoding.Latin1.GetString(MemoryMarshal.CreateReadOnlySpanFromNullTerminated((byte*)arg))));
        string l_reason = status_code == 200 ? "OK" : status_code == 409 ? "Conflict" : "";
        byte[] l_head = Encoding.Latin1.GetBytes("HTTP/1.1 " + status_code + " " + l_reason + "\r\n" + new string(headers) + "Content-Length: " + l_body.Length + "\r\n\r\n");
        try
        {
            l.Send(l_head);
            l.Send(l_body);
        }
        catch (SocketException)
        {
        }
    }

    /// <summary>
    /// The URL-decoded value of a form or query variable: its length, or -1 (and an empty dst) when
    /// the name is absent, -3 when dst is too small.
    /// </summary>
    internal static unsafe int mg_http_get_var(mg_str* buf, sbyte* name, sbyte* dst, nuint dst_len)
    {
        if (dst == null || dst_len == 0)
            return -2;
        *dst = 0;
        string l_name = new string(name);
        foreach (string l in new string((sbyte*)*(int*)buf, 0, *(int*)((nint)buf + 4), Encoding.Latin1).Split('&'))
        {
            int l_eq = l.IndexOf('=');
            if (l_eq < 0 || l.Substring(0, l_eq) != l_name)
                continue;
            byte[] l_value = WebUtility.UrlDecodeToBytes(Encoding.Latin1.GetBytes(l), l_eq + 1, l.Length - l_eq - 1);
            if ((nuint)l_value.Length >= dst_len)
                return -3;
            Marshal.Copy(l_value, 0, (nint)dst, l_value.Length);
            dst[l_value.Length] = 0;
            return l_value.Length;
        }
        return -1;
    }

    internal static unsafe void mg_mgr_free(mg_mgr* mgr)
    {
        lock (l_listeners)
        {
            if (l_listeners.Remove((nint)mgr, out l_Listener l))
                l.socket.Dispose();
        }
    }
}
