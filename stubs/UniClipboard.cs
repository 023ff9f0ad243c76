// Stand-in for UniClipboard (outside code, the clipboard): prints what it was given.
using System;

public static class UniClipboard
{
    public static void SetText(string str)
    {
        Console.WriteLine("Clipboard: " + str);
    }
}
