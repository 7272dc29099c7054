// Stand-in for the devices: the TWAIN scanner, with no data source open, and the barcode reader, a
// keyboard-wedge scanner whose barcodes arrive as lines of standard input.
using System;

internal partial class BioSmartLibSDK
{
    /// <summary>
    /// CTwain's constructor: +0 the owner window.
    /// </summary>
    internal static unsafe CTwain* cps(CTwain* a, CMainFrame* owner)
    {
        *(int*)a = (int)owner;
        return a;
    }

    /// <summary>
    /// CTwain::ProcessMessage: with no source open no message is TWAIN's.
    /// </summary>
    internal static unsafe int cqh(uint a, tagMSG msg)
    {
        return 0;
    }

    /// <summary>
    /// Waits for the next barcode and copies it, NUL-terminated, into buffer: its length, or -1 when
    /// the input has ended.
    /// </summary>
    internal static unsafe int BarcodeReaderRead(sbyte* buffer, int size)
    {
        string l_line = Console.In.ReadLine();
        if (l_line == null)
            return -1;
        byte[] l = Console.InputEncoding.GetBytes(l_line);
        int l_length = Math.Min(l.Length, size - 1);
        for (int l_i = 0; l_i < l_length; l_i++)
            buffer[l_i] = (sbyte)l[l_i];
        buffer[l_length] = 0;
        return l_length;
    }
}
