/*
 * Plain data holders: one entry with an integer DataType plus Name, Description and Code strings,
 * and a List of such entries with no behavior of its own.
 */
using System.Collections.Generic;

using Velrazo.Core;
using Velrazo.Core.Xml;

using Velrazo.Core.Extensions;

using LORDEZO.Core.Services.Tasks;

namespace LORDEZO.Core.Services.Objects
{
	public class ELSAVIAObjectCodeCompletion
	{
		public ELSAVIAObjectCodeCompletion()
		{
		}

		public int DataType
		{
			get;
			set;
		}

		public string Name
		{
			get;
			set;
		}

		public string Description
		{
			get;
			set;
		}

		public string Code
		{
			get;
			set;
		}
	}

	public class ELSAVIAObjectCodeCompletionDatas : List<ELSAVIAObjectCodeCompletion>
	{
		public ELSAVIAObjectCodeCompletionDatas()
		{
		}
	}
}
