namespace BeltaFen.Desktop.Views.List.AddAbbreviation.EventArgs
{
    using BeltaFen.Desktop.EventArgs;

    /// <summary>
    /// Typed event args whose payload is the add-abbreviation main model.
    /// </summary>
    internal class AddAbbreviationMainModelEventArgs : TypedEventArgs<AddAbbreviationMainModel>
    {
        internal AddAbbreviationMainModelEventArgs(AddAbbreviationMainModel model)
            : base(model)
        {
        }
    }
}
