/*
 * An event argument type with no members of its own.
 */
using Newtonsoft.Json;
using System;

namespace BeltaFen.Desktop.EventArgs
{
    class SpeakerChangedEventArgs : System.EventArgs
    {
    }
}
