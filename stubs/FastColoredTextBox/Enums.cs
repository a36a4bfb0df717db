// Stand-in for FastColoredTextBox's enums (outside library, not served by any registry here),
// with the members that 012, 015 and 019 name.
namespace FastColoredTextBoxNS
{
    /// <summary>Built-in highlighting. Custom has no rules of its own; ELSAVIA is handled by the
    /// highlighter that 012/015 give the box.</summary>
    public enum Language { Custom, ELSAVIA }

    /// <summary>Editing actions run through DoAction.</summary>
    public enum FCTBAction { CommentSelected }

    /// <summary>Line visibility; this stand-in has no folding, so lines are always visible.</summary>
    public enum VisibleState { Visible }

    /// <summary>How an autocomplete item matches the typed fragment.</summary>
    public enum CompareResult { Hidden, Visible, VisibleAndSelected }
}
