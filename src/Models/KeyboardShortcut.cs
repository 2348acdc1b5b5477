/*
 * Describes one key combination and decides when two combinations count as the same: the key codes
 * must be equal and the modifier lists must hold the same keys in any order. Equals treats null
 * and empty modifier lists alike, and EqualsIgnoreLockKeys also drops lock keys before comparing.
 */
namespace BeltaFen.Desktop.Models
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;

    internal class KeyboardShortcut
    {
        public Keys? KeyCode { get; set; }

        /// <summary>
        /// Null and empty both mean no modifiers.
        /// </summary>
        public List<Keys> RawModifierKeys { get; set; }

        public override bool Equals(object obj)
        {
            if (!(obj is KeyboardShortcut keyboardShortcut))
                return false;

            if (KeyCode != keyboardShortcut.KeyCode)
                return false;

            // Either side may be empty rather than null here.
            if ((RawModifierKeys == null || !RawModifierKeys.Any()) && (keyboardShortcut.RawModifierKeys == null || !keyboardShortcut.RawModifierKeys.Any()))
                return true;

            // Past the previous check at least one side is non-empty, so a null or differently
            // sized list on either side means the sets differ; for example [] against
            // [LControlKey] fails on count.
            if (RawModifierKeys == null && keyboardShortcut.RawModifierKeys != null || RawModifierKeys != null && keyboardShortcut.RawModifierKeys == null || RawModifierKeys != null && keyboardShortcut.RawModifierKeys != null && RawModifierKeys.Count != keyboardShortcut.RawModifierKeys.Count)
                return false;

            // Order is ignored: [LControlKey, LShiftKey] equals [LShiftKey, LControlKey].
            return RawModifierKeys.All(rawModifierKey => keyboardShortcut.RawModifierKeys.Contains(rawModifierKey));
        }

        public bool EqualsIgnoreLockKeys(KeyboardShortcut keyboardShortcut)
        {
            if (KeyCode != keyboardShortcut.KeyCode)
                return false;

            // Works on copies, so removing lock keys never alters either shortcut's own list.
            var rawModifierKeysNoLockKeys = RawModifierKeys?.ToList();
            rawModifierKeysNoLockKeys?.RemoveAll(x => x == Keys.Capital || x == Keys.CapsLock || x == Keys.NumLock || x == Keys.Scroll);

            var objRawModifierKeysNoLockKeys = keyboardShortcut.RawModifierKeys?.ToList();
            objRawModifierKeysNoLockKeys?.RemoveAll(x => x == Keys.Capital || x == Keys.CapsLock || x == Keys.NumLock || x == Keys.Scroll);

            rawModifierKeysNoLockKeys = rawModifierKeysNoLockKeys ?? new List<Keys>();
            objRawModifierKeysNoLockKeys = objRawModifierKeysNoLockKeys ?? new List<Keys>();

            // Example: [LControlKey, NumLock] against [LControlKey] leaves one key on each side,
            // so they match.
            return rawModifierKeysNoLockKeys.Count == objRawModifierKeysNoLockKeys.Count
                && rawModifierKeysNoLockKeys.All(rawModifierKey => objRawModifierKeysNoLockKeys.Contains(rawModifierKey));
        }
    }
}
