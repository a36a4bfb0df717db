using System.Collections.Generic;

using Velrazo.Parsing.Lexer;

namespace Velrazo.Parsing.Parser
{
	public class PxBnfRuleData
	{
		public PxBnfRuleData()
		{
		}

		/// <summary>
		/// Pairs a grammar expression with the operator that says how it combines inside a rule.
		/// </summary>
		public PxBnfRuleData(PxBnfExpression expr, BnfRuleOperator op)
		{
			Expression = expr;
			Operator = op;
		}

		public PxBnfExpression Expression
		{
			get;
			private set;
		}

		public BnfRuleOperator Operator
		{
			get;
			private set;
		}

	}

	/// <summary>
	/// Add(expr, op) stores entries in the protected _table and in the list this class inherits,
	/// so Count and enumeration see them.
	/// </summary>
	public class PxBnfRule : List<PxBnfRuleData>
	{
		protected List<PxBnfRuleData> _table = new List<PxBnfRuleData>();

		public PxBnfRule()
		{
		}

		public void Add(PxBnfExpression expr, BnfRuleOperator op)
		{
			var data = new PxBnfRuleData(expr, op);
			_table.Add(data);
			Add(data);
        }
	}
}
