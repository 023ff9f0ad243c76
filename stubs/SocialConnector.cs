// Stand-in for SocialConnector (outside code, a share sheet): prints what it was given.
using System;

namespace SocialConnector
{
    public static class SocialConnector
    {
        public static void Share(string text)
        {
            Console.WriteLine("Share: " + text.Replace("\n", "\\n"));
        }
    }
}
