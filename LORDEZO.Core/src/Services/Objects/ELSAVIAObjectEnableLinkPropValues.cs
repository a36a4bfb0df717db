/*
 * Holds a list of values stored as one comma-separated string. FromString replaces the list with
 * the trimmed tokens, and ToString joins them back with commas and no spaces.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Velrazo.Core.Xml;

namespace LORDEZO.Core.Services.Objects
{
    public class ELSAVIAObjectEnableLinkPropValues : List<string>
    {
        public ELSAVIAObjectEnableLinkPropValues()
            : base()
        {
        }

        public void FromString(string str)
        {
            this.Clear();
            if (string.IsNullOrEmpty(str)) { return; }
            // Empty tokens are kept; e.g. "a, ,b" gives "a", "" and "b", which ToString turns back
            // into "a,,b".
            string[] tokens = str.Split(new char[] { ',' });
            foreach (string token in tokens)
            {
                this.Add(token.Trim());
            }
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            bool mIsFirst = true;

            foreach (string str in this)
            {
                if (!mIsFirst) { sb.Append(","); }
                sb.Append(str);
                mIsFirst = false;
            }

            return sb.ToString();
        }
    }
}
