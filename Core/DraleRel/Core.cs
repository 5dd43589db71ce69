using System;
using System.Diagnostics;
using Microsoft.FSharp.Core;

namespace DraleRel
{
    /// <summary>
    /// The F# module DraleRel.Core: tracing and the subscribe helper every part uses.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Module)]
    public static partial class Core
    {
        /// <summary>
        /// Writes one line to the trace listeners.
        /// </summary>
        public static void trace(string message)
        {
            Trace.WriteLine(message);
        }

        /// <summary>
        /// The same function as UIUtilsCrossPlatform.robustSubscribe: an exception thrown for one
        /// value does not end the subscription.
        /// </summary>
        public static IDisposable robustSubscribe<T>(FSharpFunc<T, Unit> func, IObservable<T> obv)
        {
            return UIUtilsCrossPlatform.robustSubscribe<T>(func, obv);
        }
    }
}
