// Stand-in for the WinRT async plumbing Bluetooth.cs uses (Windows Runtime is not available here):
// Windows.Foundation.TypedEventHandler, and IAsyncOperation<TResult> with the AsTask() extension of
// System.WindowsRuntimeSystemExtensions. Every stand-in operation is a Task<TResult>, so it is
// awaited directly and AsTask() gives the Task itself.
using System.Threading.Tasks;

namespace Windows.Foundation
{
    public delegate void TypedEventHandler<TSender, TResult>(TSender sender, TResult args);
}

namespace System
{
    public static class WindowsRuntimeSystemExtensions
    {
        public static Task<TResult> AsTask<TResult>(this Task<TResult> source)
        {
            return source;
        }
    }
}
