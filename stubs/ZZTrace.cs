// Replaces the missing framework class Dot.StreamObject.ZZTrace.
using System;

namespace Dot.StreamObject
{
    /// <summary>Log lines on standard error: Debug only while IXLELIN_DEBUG_LOG is true, Error always.</summary>
    public static class ZZTrace
    {
        public static bool IXLELIN_DEBUG_LOG = false;

        public static void Debug(string file, string text)
        {
            if (IXLELIN_DEBUG_LOG)
                Console.Error.WriteLine("DEBUG " + file + ": " + text);
        }

        public static void Error(string file, object error)
        {
            Console.Error.WriteLine("ERROR " + file + ": " + error);
        }
    }
}
