namespace BeltaFen.Desktop.Components
{
    /// <summary>
    /// Defines where caret should be moved.
    /// </summary>
    public enum MoveCaretEnum { Left, Right, Up, Down, TextBegin, TextEnd, LineBegin, LineEnd }
}
