/*
 * Carries a checked state to handlers. The parameterless constructor leaves CheckedState false
 * until it is set.
 */
using System;

namespace BeltaFen.Desktop.EventArgs
{
    public class CheckboxCheckedChangedEventArgs : System.EventArgs
    {
        public bool CheckedState { get; set; }

        public CheckboxCheckedChangedEventArgs()
        { }

        public CheckboxCheckedChangedEventArgs(bool checkedState)
        {
            this.CheckedState = checkedState;
        }
    }
}
