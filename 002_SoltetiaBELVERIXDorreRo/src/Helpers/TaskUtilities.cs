/*
 * Lets a caller start a task without awaiting it while still routing any exception to an optional
 * handler; with no handler, the exception is caught and dropped.
 */
using System;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;

namespace Soltetia.BELVERIX.DorreRo.Helpers
{    
    public static class TaskUtilities
    {
        /// <summary>
        /// Being async void, the method returns to its caller at the first incomplete await, and
        /// the caller cannot await it or observe its completion.
        /// </summary>
        public static async void FireAndForgetSafeAsync(this Task task, IErrorHandler handler = null)
        {
            try
            {
                await task;
            }
            catch (Exception ex)
            {
                handler?.HandleError(ex);
            }
        }
    }   
    
}
