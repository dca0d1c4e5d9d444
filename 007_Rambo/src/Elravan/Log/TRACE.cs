using System;

namespace Elravan.Log
{
    /// <summary>
    /// Log lines that carry the stack trace of the call, e.g. TRACE.STACKTRACE.ERROR("...").
    /// </summary>
    public static class TRACE
    {
        public static class STACKTRACE
        {
            public static void ERROR(string message)
            {
                Tracer.LogError(message + Environment.NewLine + Environment.StackTrace);
            }
        }
    }
}
