/*
 * Wraps one PresetCollectionDomainModel as the Data of a TypedEventArgs.
 */
using System;

namespace BeltaFen.Desktop.Models.EventArgs
{
    class PresetCollectionEventArgs : Desktop.EventArgs.TypedEventArgs<PresetCollectionDomainModel>
    {
        internal PresetCollectionEventArgs(PresetCollectionDomainModel data) : base(data)
        {
        }
    }
}
