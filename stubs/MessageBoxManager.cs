// Stand-in for MessageBoxManager (outside code, not served), which on Windows hooks message boxes
// to relabel their buttons between Register and Unregister. Here message boxes keep their labels.
namespace System.Windows.Forms
{
    public class MessageBoxManager
    {
        public static void Register() { }

        public static void Unregister() { }
    }
}
