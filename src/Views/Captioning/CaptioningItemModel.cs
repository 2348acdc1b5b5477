/*
 * Holds one captioning entry, a keyboard id and its text, and reports each real change of either
 * value to the ModelBase change hook along with the value before and after.
 */
#region

using System;

#endregion

namespace BeltaFen.Desktop.Views.Captioning
{
    internal class CaptioningItemModel : ModelBase
    {
        private string keyboardId_value;
        private string text_value;

        public string KeyboardId
        {
            get { return keyboardId_value; }
            set
            {
                // Ordinal comparison means only an exact character match skips the notification,
                // so a case-only change still raises it.
                if (string.Equals(keyboardId_value, value, StringComparison.Ordinal))
                    return;
                var oldValue = KeyboardId;
                keyboardId_value = value;
                var newValue = KeyboardId;
                OnPropertyChanged("KeyboardId", oldValue, newValue);
            }
        }

        public string Text
        {
            get { return text_value; }
            set
            {
                if (string.Equals(text_value, value, StringComparison.Ordinal))
                    return;
                var oldValue = Text;
                text_value = value;
                var newValue = Text;
                OnPropertyChanged("Text", oldValue, newValue);
            }
        }
    }
}
