/*
 * Encodes strings as hex text that can be reversed, and decodes them back. Each character whose
 * code lies from 29 to 483 maps to exactly three hex digits, so decoding reads fixed groups of
 * three digits. CreateStart puts BeginHexCode in front of an encoded value and ExtractStart
 * reverses that, while GetCheck decodes a bare encoded string. On decoding, text that starts with
 * an apostrophe after trimming is treated as plain and returned unchanged.
 */
namespace LORDEZO.Core.Services.Utils {
	using System;

	/// <summary>
	/// ELSAVIACodeCripter 的摘要说明。
	/// </summary>
	public class ELSAVIACodeCripter {
		#region Constants
		public const string tagStartCrypt = "'[Start_Crypt]";
		public const string tagEndCrypt = "'[End_Crypt]";

		/// <summary>
		/// 表示CRC的Begin Hex CODE字符串。此标记指示生成的代码数据的开始，并将后面是加密的CRC。
		/// </summary>
		public const string BeginHexCode = "$$BEGIN_CODE_HEX";

		/// <summary>
		/// 表示CRC的结束十六进制代码字符串。此标记指示文件末尾的生成代码数据和CRC的开始。
		/// </summary>
		public const string EndHexCode = "$$END_CODE_HEX";
		#endregion

		#region Methods

		/// <summary>
		/// 从加密字符串中提取校验。
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		public static string GetCheck(string str) {
			string retCheck = string.Empty;
			UnCript(str, ref retCheck);
			return retCheck;
		}

		/// <summary>
		/// 从加密字符串中提取校验。
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		public static string ExtractStart(string str) {
			if (string.IsNullOrEmpty(str)) {
				return "";
			}

			// The marker must open the string at index 0 and be followed by at least one
			// character; otherwise the result is empty.
			int index = str.IndexOf(BeginHexCode);
			if (index != 0) {
				return "";
			}

			int index0 = index + BeginHexCode.Length;
			if (index0 >= str.Length) {
				return "";
			}

			// Whatever follows the marker is trimmed before decoding, so spaces between the marker
			// and the digits are tolerated.
			string checksum = str.Substring(index0).Trim();
			string retCheck = String.Empty;
			UnCript(checksum, ref retCheck);
			return retCheck;
		}

		/// <summary>
		/// 使用BeginHex Code检查
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		public static string CreateStart(string str) {
			string retValue = string.Empty;
			Cript(str, ref retValue);
			// The encoding follows the marker directly, with no separator.
			return BeginHexCode + retValue;
		}

		#endregion

		#region Cript Metohd

		/// <summary>
		/// Each character code c becomes 9c − 254 in upper-case hex, left-padded to three digits.
		/// For example, 'A' (65) gives 331 = "14B", and '0' (48) gives 178 = "B2", padded to "0B2".
		/// </summary>
		private static void Cript(string Lint, ref string Rets) {
			string a;
			Rets = "";
			int bigi;
			for (int i = 0; i < Lint.Length; i++) {
				bigi = Convert.ToInt32(Lint[i]);
				bigi = bigi * 9;
				bigi = bigi - 254;
				a = bigi.ToString("X");
				if (a.Length < 2) {
					a = a.Insert(0, "00");
				}
				if (a.Length < 3) {
					a = a.Insert(0, "0");
				}
				Rets = Rets + a;
			}
		}

		/// <summary>
		/// Empty or blank input gives an empty result. Otherwise each group of three hex digits v
		/// turns back into a character via (v + 254) / 9, so "14B" gives 'A'. The untrimmed input
		/// is decoded. A length that is not a multiple of three, or a group that is not hex, raises
		/// an error. That error comes out as an ApplicationException carrying the input and the
		/// text decoded so far.
		/// </summary>
		private static void UnCript(string Lint, ref string Rets) {
			int index = 0;
			Rets = "";

			if (string.IsNullOrEmpty(Lint)) {
				return;
			}

			char chCripted;

			string str0 = Lint.Trim();
			if (string.IsNullOrEmpty(str0)) {
				return;
			}

			if (str0[0] == '\'') {
				Rets = Lint;
				return;
			}

			try {
				for (int i = 0; i < Lint.Length; i++) {
					string cripted = Lint.Substring(index, 3);
					index += 3;
					chCripted = Convert.ToChar((Convert.ToInt32(cripted, 16) + 254) / 9);
					Rets = Rets + chCripted.ToString();
					if (index == Lint.Length) {
						break;
					}
				}
			} catch (Exception e) {
				throw new ApplicationException(e.Message + "\nLint : " + Lint + "\n" + "Rets : " + Rets + "\n", e);
			}
		}

		/// <summary>
		/// Produces the same encoding as the private Cript above.
		/// </summary>
		public static void Cript(string Lint, string psw, ref string Rets) {
			string a;
			Rets = "";
			int bigi;
			for (int i = 0; i < Lint.Length; i++) {
				bigi = Convert.ToInt32(Lint[i]);
				bigi = bigi * 9;
				bigi = bigi - 254;
				a = bigi.ToString("X");
				if (a.Length < 2) {
					a = a.Insert(0, "00");
				}
				if (a.Length < 3) {
					a = a.Insert(0, "0");
				}
				Rets = Rets + a;
			}
		}

		/// <summary>
		/// Follows the same decoding rules and errors as the private UnCript above.
		/// </summary>
		public static void UnCript(string Lint, string psw, ref string Rets) {
			int index = 0;
			Rets = "";

			if (string.IsNullOrEmpty(Lint)) {
				return;
			}

			char chCripted;

			string str0 = Lint.Trim();
			if (string.IsNullOrEmpty(str0)) {
				return;
			}

			if (str0[0] == '\'') {
				Rets = Lint;
				return;
			}

			try {
				for (int i = 0; i < Lint.Length; i++) {
					string cripted = Lint.Substring(index, 3);
					index += 3;
					chCripted = Convert.ToChar((Convert.ToInt32(cripted, 16) + 254) / 9);
					Rets = Rets + chCripted.ToString();
					if (index == Lint.Length) {
						break;
					}
				}
			} catch (Exception e) {
				throw new ApplicationException(e.Message + "\nLint : " + Lint + "\n" + "Rets : " + Rets + "\n", e);
			}
		}

		#endregion
	}
}
