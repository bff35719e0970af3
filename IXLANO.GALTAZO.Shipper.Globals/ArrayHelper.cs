/*
 * Turns a byte array into a C# byte-array declaration, for example {1, 255} into "byte[] token =
 * {0x1, 0xFF};".
 */
using System;
using System.Text;

namespace IXLANO.GALTAZO.Shipper.Globals
{
	public static class ArrayHelper
	{
		public static string FormatForCodeEmbedding(this byte[] data, string variableName = "token")
		{
			string txt = "";
			if (data != null && data.Length > 0)
			{
				var sbt = new StringBuilder(data.Length*5);
				for (int i = 0; i < data.Length; i++)
				{
					byte b = data[i];
					// Format "X" adds no zero padding, so 10 becomes 0xA. Null or empty input
					// gives empty braces.
					string txtB = b.ToString("X");
					if (sbt.Length > 0)
					{
						sbt.AppendFormat(", 0x{0}", txtB);
					}
					else
					{
						sbt.AppendFormat("0x{0}", txtB);
					}
				}

				txt = sbt.ToString();
			}

			return String.Format("byte[] {0} = {{{1}}};", variableName, txt);
		}
	}
}
