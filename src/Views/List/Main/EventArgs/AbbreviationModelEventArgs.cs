/*
 * Carries an AbbreviationModel as the typed payload of list-view events for adding, removing or
 * selecting an abbreviation.
 */
using BeltaFen.Desktop.EventArgs;
using System;

namespace BeltaFen.Desktop.Views.List.Main.EventArgs
{
    internal class AbbreviationModelEventArgs
        : TypedEventArgs<AbbreviationModel>
    {
        internal AbbreviationModelEventArgs(AbbreviationModel model)
            : base(model)
        {
        }
    }
}
