/*
 * Autocomplete item for the text editor that inserts one of three things: plain text, a member
 * written as "Parent.Member", or a code snippet whose template name may be renamed through a
 * dialog first. The constructor chosen sets the mode. Items with a parent object filter on the
 * text typed after "Parent." in Compare and return "Parent.Text" from GetTextForReplace. Items
 * with Code return that code instead of Text. PxCodeCompletionDataCollection is a plain list of
 * these items.
 */
using System;

using FastColoredTextBoxNS;

namespace LORDEZO.Core.CodeCompletion
{
    public class ELSAVIACodeCompletionData : AutocompleteItem
    {

        /// <summary>
        /// Body inserted instead of Text whenever it is non-empty; it takes precedence over the
        /// parent prefix in GetTextForReplace.
        /// </summary>
        public string Code { get; set; }
        /// <summary>
        /// Placeholder inside Code that the user is asked to rename; empty or null means no dialog
        /// is shown.
        /// </summary>
        public string TemplName { get; set; }

        /// <summary>
        /// Read only while HasObjParent is true: it prefixes the inserted text and is stripped from
        /// the typed fragment in Compare.
        /// </summary>
        public string ParentObjectName { get; set; }
        public bool HasObjParent { get; set; }

        public ELSAVIACodeCompletionData(int imageIndex, string text)
            : base(text, imageIndex)
        {
            HasObjParent = false;            
        }

        public ELSAVIACodeCompletionData(int imageIndex, string text, string description)
            : base(text, imageIndex, description)
        {
            ToolTipTitle = description;
            HasObjParent = false;
        }

        /// <summary>
        /// The description is not passed to the base here. With a parent it only becomes the
        /// tooltip title and ParentObjectName is stored; without one it also becomes the menu text.
        /// </summary>
        public ELSAVIACodeCompletionData(int imageIndex, string text, string description, bool hasObjParent, string parentName)
            : base(text, imageIndex)
        {
            ToolTipTitle = description;
            HasObjParent = hasObjParent;
            if (HasObjParent)
                ParentObjectName = parentName;
            else
                MenuText = description;
        }

        /// <summary>
        /// Chains with an empty template name, so GetTextForReplace never opens the rename dialog
        /// for this item.
        /// </summary>
        public ELSAVIACodeCompletionData(int imageIndex, string text, string description, string code)
            : this(imageIndex, text, description, code, string.Empty)
        {

            HasObjParent = false;
         }

        public ELSAVIACodeCompletionData(int imageIndex, string text, string description, string code, string templName)
            : base(text, imageIndex, description)
        {

            ToolTipTitle = description;
            Code = code;
            TemplName = templName;
            HasObjParent = false;
        }

        /// <summary>
        /// Example: Code empty, HasObjParent true, ParentObjectName "Motor", Text "Speed" gives
        /// "Motor.Speed". With Code set, the parent flag is ignored and the code is returned.
        /// </summary>
        public override string GetTextForReplace()
        {
            if (string.IsNullOrEmpty(Code))
            {
                if (HasObjParent)
                {
                    return ParentObjectName + "." + Text;
                }
                else
                    return Text;
            }
            else
            {
                if (!string.IsNullOrEmpty(TemplName))
                {
                    // If the dialog is confirmed, every occurrence of the template name in the
                    // code is replaced. Code itself keeps the template name, so later inserts
                    // ask for a name again.
                    ELSAVIACodeCompletionNameForm vcc = new ELSAVIACodeCompletionNameForm();
                    vcc.TemplateName = TemplName;
                    if (vcc.Show() == true)
                    {
                        return Code.Replace(TemplName, vcc.TemplateName);
                    }
                }
                // Reached when there is no template name or the dialog does not return true, so
                // the snippet goes in with its template name unchanged.
                return Code;
            }
        }

        /// <summary>
        /// Example with parent "Motor": "Motor.Sp" becomes "Sp" and is compared by the base.
        /// "Motor." leaves nothing, so it returns Visible and every member shows right after the
        /// dot. A fragment with no dot, or one that lacks the parent name, is compared whole.
        /// Replace strips every "Motor." in the fragment, not only the leading one.
        /// </summary>
        public override CompareResult Compare(string fragmentText)
        {
            if (HasObjParent)
            {
                int xx = fragmentText.IndexOf('.');
                if (xx < 0) return base.Compare(fragmentText);

                int x = fragmentText.IndexOf(ParentObjectName);
                if(x <0 ) return base.Compare(fragmentText);

                string tb = fragmentText.Replace(ParentObjectName + ".", "");
                if (string.IsNullOrEmpty(tb)) return CompareResult.Visible;
                return base.Compare(tb);
            }
            else
                return base.Compare(fragmentText);
        }

        /// <summary>
        /// Shows Text alone, without the parent prefix or description.
        /// </summary>
        public override string ToString()
        {
            return Text;
        }
    }

    public class PxCodeCompletionDataCollection : System.Collections.Generic.List<ELSAVIACodeCompletionData>
    {
        public PxCodeCompletionDataCollection()
        {

        }

    }


}
