/*
 * Operator kinds stored with each expression in a PxBnfRule entry.
 */
namespace Velrazo.Parsing.Parser
{
	public enum BnfRuleOperator
	{
		Request = 1,
		Optional = 2,
		And = 3,
		Or = 4,
		Last = 5,
		List = 6
	}
}
