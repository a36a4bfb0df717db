/*
 * Token list whose ToString joins each token's multi-line text in order, with no separators.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Velrazo.Parsing.Lexer
{
	public class PxTokensCollection : List<PxToken>
	{
	public PxTokensCollection()
	{}

	public override String ToString()
	{
		StringBuilder str = new StringBuilder();

		foreach (PxToken tk in this)
		{
			str.Append(tk.ToString());
		}
		return str.ToString();
	}
	}

}
