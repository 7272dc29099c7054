// Stand-in for the mongoose HTTP library: one listening socket on loopback, polled by the caller.
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 72)] internal struct mg_mgr { }
[StructLayout(LayoutKind.Sequential, Size = 128)] internal struct mg_connection { }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct mg_http_message { }
