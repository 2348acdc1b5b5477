namespace BeltaFen.Desktop.Views.List.AddAbbreviation.EventArgs
{
    using BeltaFen.Desktop.EventArgs;

    /// <summary>
    /// Typed event args whose payload is an instance of this same args type.
    /// </summary>
    internal class AddAbbreviationMainModelEventArgs : TypedEventArgs<AddAbbreviationMainModelEventArgs>
    {
        internal AddAbbreviationMainModelEventArgs(AddAbbreviationMainModelEventArgs model)
            : base(model)
        {
        }
    }
}
