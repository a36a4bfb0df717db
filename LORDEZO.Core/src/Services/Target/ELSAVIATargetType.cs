/*
 * Describes one target data type by name and bit width, with two flags. The parameterless
 * constructor gives an 8-bit CHAR with both flags set. The three-argument constructor sets
 * IsFixedType to true.
 */
namespace LORDEZO.Core.Services.Target
{
	/// <summary>
	/// Implements the variable type information
	/// </summary>
	public class ELSAVIATargetType
	{

		#region Private variables

		string _typeName = string.Empty;
		int _bitDim;
		bool _useForBit;
		bool _isFixedType;

		#endregion

		#region Ctor

		/// <summary>
		/// Default constructor
		/// </summary>
		public ELSAVIATargetType()
			: this( "CHAR", 8, true, true )
		{
		}
		public ELSAVIATargetType( string typeName, int bitDim, bool useForBit )
			: this( typeName, bitDim, useForBit, true )
		{
		}
		public ELSAVIATargetType( string typeName, int bitDim, bool useForBit, bool isFixedType )
		{
			_typeName = typeName;
			_bitDim = bitDim;
			_useForBit = useForBit;
			_isFixedType = isFixedType;
		}
		#endregion

		public string TypeName
		{
			get { return _typeName; }
			set { _typeName = value; }
		}

		public int BitDimension
		{
			get { return _bitDim; }
			set { _bitDim = value; }
		}
		
		public int ByteDimension
		{
			get
			{
				// Counts whole bytes only: widths under 8 give 0 and the rest use integer
				// division, so 1 bit gives 0, 12 gives 1 and 16 gives 2.
				if ( _bitDim < 8 )
					return 0;
				else
					return _bitDim / 8;
			}
		}

		public bool UseForBit
		{
			get { return _useForBit; }
			set { _useForBit = value; }
		}

		public bool IsFixedType
		{
			get { return _isFixedType; }
			set { _isFixedType = value; }
		}


		public override string ToString()
		{
			// Returning the name makes lists and string formatting show the type name.
			return TypeName;
		}

	}
}
