/*
 * A List of strings whose ToString joins the items with commas and no spaces.
 */
using System.Collections.Generic;
using System.Text;

namespace Velrazo.Ethercat.Common
{
	public class PxEthercatStringList : List<string>
	{
		public override string ToString()
		{
			StringBuilder	s = new StringBuilder();
			bool			first = true;
			// For ["A","B"] this yields "A,B", and an empty list yields an empty string.
			foreach (string item in this)
			{
				if (first)
				{
					s.Append(item);
					first = false;
				}
				else
				{
					s.Append(",");
					s.Append(item);
				}
			}

			return s.ToString();
		}
	}
}
