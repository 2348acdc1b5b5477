/*
 * Record for one keyboard device, built on the named base. Its properties are independent, and
 * their setters share one pattern: return on an equal value, otherwise store it and report the
 * previous and current value. No setter checks or updates another, so the device can be filled in
 * any order.
 */
using Newtonsoft.Json;
using BeltaFen.Desktop.Enums;
using System;

namespace BeltaFen.Desktop.Models
{
    internal class KeyboardDevice : NamedDomainModel
    {
        /// <summary>
        /// IntPtr compares by value, so assigning the same native handle again raises nothing. A
        /// new device starts at IntPtr.Zero.
        /// </summary>
        private IntPtr handle;
        public IntPtr Handle
        {
            get { return this.handle; }
            set
            {
                if (this.handle == value)
                    return;

                var previous = this.Handle;
                this.handle = value;
                var current = this.Handle;

                this.OnPropertyChanged(nameof(this.Handle), previous, current);
            }
        }
        private string code;
        public string Code
        {
            get { return this.code; }
            set
            {
                // The ordinal comparison is case-sensitive, so changing "abc" to "ABC" is reported
                // as a change.
                if (String.Equals(this.code, value, StringComparison.Ordinal))
                    return;

                var previous = this.Code;
                this.code = value;
                var current = this.Code;

                this.OnPropertyChanged(nameof(this.Code), previous, current);
            }
        }
        private string keyboardCaptionerName;
        public string KeyboardCaptionerName
        {
            get { return this.keyboardCaptionerName; }
            set
            {
                // Null and an empty string differ under ordinal equality, so switching between
                // them is reported.
                if (String.Equals(this.keyboardCaptionerName, value, StringComparison.Ordinal))
                    return;

                var previous = this.KeyboardCaptionerName;
                this.keyboardCaptionerName = value;
                var current = this.KeyboardCaptionerName;

                this.OnPropertyChanged(nameof(this.KeyboardCaptionerName), previous, current);
            }
        }
        /// <summary>
        /// This is the same enum type that MainDomainModel's key-binding lookup filters on. It
        /// holds the enum's zero value until set.
        /// </summary>
        private KeyBindingModeType keyboardModeType;
        public KeyBindingModeType KeyboardModeType
        {
            get { return this.keyboardModeType; }
            set
            {
                if (this.keyboardModeType == value)
                    return;

                var previous = this.KeyboardModeType;
                this.keyboardModeType = value;
                var current = this.KeyboardModeType;

                this.OnPropertyChanged(nameof(this.KeyboardModeType), previous, current);
            }
        }
        private bool isHidden;
        public bool IsHidden
        {
            get { return this.isHidden; }
            set
            {
                if (this.isHidden == value)
                    return;

                var previous = this.IsHidden;
                this.isHidden = value;
                var current = this.IsHidden;

                this.OnPropertyChanged(nameof(this.IsHidden), previous, current);
            }
        }
        /// <summary>
        /// A plain int that defaults to 0. Nothing here keeps ordinals unique across devices.
        /// </summary>
        private int ordinal;
        public int Ordinal
        {
            get { return this.ordinal; }
            set
            {
                if (this.ordinal == value)
                    return;

                var previous = this.Ordinal;
                this.ordinal = value;
                var current = this.Ordinal;

                this.OnPropertyChanged(nameof(this.Ordinal), previous, current);
            }
        }

        public KeyboardDevice() : base() { }
    }
}
