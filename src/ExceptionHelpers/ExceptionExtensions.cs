using System;
using System.Reflection;

namespace ExceptionHelpers
{
    internal static class ExceptionExtensions
    {
        /// <summary>
        /// The stack trace is read only property of Exceptions in .net, when you clone the exception you first need to force the stack trace with this hack.
        /// </summary>
        /// <param name="e">exception to fix</param>
        public static void InvokeNonPublicMethod(this Exception e)
        {
            try
            {
                // Any failure, including the method not being found on the running framework, is
                // swallowed, so the call is best-effort.
                typeof(Exception).GetMethod("PrepForRemoting", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(e, new object[0]);
            }
            catch (Exception) {}
        }
    }
}
