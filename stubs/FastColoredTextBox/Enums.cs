// Stand-in for FastColoredTextBox's enums (outside library, not served by any registry here),
// with the members that ValmeTix.Forms.Editors, LORDEZO.Core and LORDEZO.DocumentViews name.
namespace FastColoredTextBoxNS
{
    /// <summary>Built-in highlighting. Custom has no rules of its own; ELSAVIA is handled by the
    /// highlighter that ValmeTix.Forms.Editors and LORDEZO.Core give the box.</summary>
    public enum Language { Custom, ELSAVIA }

    /// <summary>Editing actions run through DoAction.</summary>
    public enum FCTBAction { CommentSelected }

    /// <summary>Line visibility; this stand-in has no folding, so lines are always visible.</summary>
    public enum VisibleState { Visible }

    /// <summary>How an autocomplete item matches the typed fragment.</summary>
    public enum CompareResult { Hidden, Visible, VisibleAndSelected }
}
