/*
 * Holds shared static helpers: an index lookup in a string array, the assembly folder and help
 * file path, and text read from the executing assembly's attributes. It also converts between
 * Image and OLE IPictureDisp, encodes strings as lowercase hex of their UTF-8 bytes and back, and
 * runs a DES round trip between text and Base64. The hex pair reuses static buffers across calls.
 * Enco and Deco use the same key and IV, so Deco reverses Enco's output.
 */
using System;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Drawing;      // Image

namespace TELSALIA {
  public static class Tools {
    /// <summary>
    /// An extension method that returns the index of the first element equal to str under ordinal
    /// string equality; for example, "b" in {"a","b","b"} gives 1. It returns -1 when nothing
    /// matches or the array is empty.
    /// </summary>
    public static int StrItemIndex(this string str, string[] strArr) {
    	int v = -1;
    	foreach (string s in strArr) {
    		v++;
    		if (s == str) return v;
    	}
    	return -1;
    }

    public static string GetHelpFileName() {
		return System.IO.Path.Combine(GetAssemblyDir(), Constants.FILE_HELP);
    }

		public static string GetAssemblyDir() {
			return System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
		}
    
		public static string GetTitle() {		
			// Each attribute reader returns the first matching attribute's value, or null when the
			// assembly lacks that attribute; GetProduct serves as the message box caption in
			// InsMarkForm.
			object[] attrs = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
			if (attrs.Length > 0)
				 return ((AssemblyTitleAttribute)attrs[0]).Title;
			else
				return null;
		}

		public static string GetDescription() {		
			object[] attrs = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
			if (attrs.Length > 0)
				 return ((AssemblyDescriptionAttribute)attrs[0]).Description;
			else
				return null;
		}
		
		public static string GetCompany() {		
			object[] attrs = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
			if (attrs.Length > 0)
				 return ((AssemblyCompanyAttribute)attrs[0]).Company;
			else
				return null;
		}

		public static string GetProduct() {		
			object[] attrs = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);
			if (attrs.Length > 0)
				 return ((AssemblyProductAttribute)attrs[0]).Product;
			else
				return null;
		}

		public static string GetVersion(int fieldCount) {
			return Assembly.GetExecutingAssembly().GetName().Version.ToString(fieldCount);		
		}

		public static string GetCopyright() {		
			object[] attrs = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
			if (attrs.Length > 0)
				 return ((AssemblyCopyrightAttribute)attrs[0]).Copyright;
			else
				return null;
		}
		
		/// <summary>
		/// OleImage类。
		/// </summary>
		/// <remarks>
		/// 将图片转化为IPictureDisp类型。
		/// </remarks>
		public class OleImage : AxHost {
			/// <summary>
			/// The constructor is private and nothing creates an instance; the class derives from
			/// AxHost only to reach its protected static picture-conversion methods.
			/// </summary>
			private OleImage() : base(String.Empty) {
			}

		    /// <summary>
		    /// 由Image类型转换到IPictureDisp类型。
		    /// </summary>
		    /// <param name="image">要转换的图片。</param>
		    /// <returns>转换后的IPictureDisp类型图片。</returns>
		    public static stdole.IPictureDisp ImageToPictureDisp(Image image) {
		        return (stdole.IPictureDisp)GetIPictureDispFromPicture(image);
		    }
		    
		    /// <summary>
		    /// 由IPictureDisp类型转换到Image类型。
		    /// </summary>
		    /// <param name="pictureDisp">要转换的图片。</param>
		    /// <returns>转换后的Image类型图片。</returns>
		    public static Image PictureDispToImage(stdole.IPictureDisp pictureDisp) {
		        return GetPictureFromIPicture(pictureDisp);
		    }
		}
		
		#region 十六进制编、解码
		
		// System.Text.StringBuilder
		private static StringBuilder strBuf = new StringBuilder();
		
		// byte[]
		private static byte[] byteBuf = new byte[1000];
		
		/// <summary>
		/// 将字符串编码为十六进制字符串，每个字符占用2个16进制数。
		/// </summary>
		/// <param name="str">要编码的字符串。</param>
		/// <returns>十六进制编码后的字符串。</returns>
		public static string HexStrEncode(string str) {
			// Clears the shared builder so that output from a previous call is not carried over.
			strBuf.Length = 0;
			byte[] utf8 = System.Text.Encoding.UTF8.GetBytes(str);
			
			// Each UTF-8 byte becomes two lowercase hex digits: "A" gives "41", and a three-byte
			// Chinese character gives six digits.
			foreach (byte b in utf8) strBuf.Append(b.ToString("x2"));

			return strBuf.ToString();
		}
		
		/// <summary>
		/// 将十六进制字符串解码为普通字符串。
		/// </summary>
		/// <param name="hexStr">要解码的字符串。</param>
		/// <returns>解码后的字符串。</returns>
		public static string HexStrDecode(string hexStr) {
			int n = hexStr.Length;
			int r;
			int byteCount = Math.DivRem(n, 2, out r);
			// Empty or odd-length input cannot form whole bytes, so the method returns null.
			if (n == 0 || r != 0) return null;
			// The shared buffer grows to fit and keeps its larger size; only the first byteCount
			// bytes are decoded below.
			if (byteCount > byteBuf.Length) byteBuf = new byte[byteCount];
			
			char c, d;
			int v;
			for (int i = 0; i < byteCount; i++) {
				c = hexStr[i * 2];
				d = hexStr[i * 2 + 1];
				v = 0;
				// The first character gives the high nibble and the second the low one, so "4a"
				// yields 4*16+10 = 74. Only digits and lowercase a–f are matched, which is the
				// form HexStrEncode writes.
				if (c >= '0' && c <= '9')
					v = (c - '0') << 4;  // same as * 16
				else if (c >= 'a' && c <= 'f')
					v = (c - 'a' + 10) << 4;
				if (d >= '0' && d <= '9')
					v += d - '0';
				else if (d >= 'a' && d <= 'f')
					v += d - 'a' + 10;
				byteBuf[i] = (byte)v;
			}

			var res = Encoding.UTF8.GetString(byteBuf, 0, byteCount);

			return res;
		}
		
		#endregion
		
		
    #region DESCryptoServiceProvider
    public static string Enco(string str) {
      try {
  		  System.Security.Cryptography.DESCryptoServiceProvider DES = new System.Security.Cryptography.DESCryptoServiceProvider();
   			// DES needs an 8-byte key and an 8-byte IV; both are taken from the same Base64
   			// constant, which must match in Deco.
   			DES.Key = Convert.FromBase64String("UExBQ0VIT0w=");
   			DES.IV = Convert.FromBase64String("UExBQ0VIT0w=");
        byte[] arr = Encoding.UTF8.GetBytes(str);
   			// TransformFinalBlock encrypts the whole input in one call, using the provider's
   			// default CBC mode and PKCS7 padding, and the cipher bytes are returned as Base64.
   			byte[] res = DES.CreateEncryptor().TransformFinalBlock(arr, 0, arr.Length);
   			return Convert.ToBase64String(res);
   		} catch {
   			// Any exception, such as a null str, is turned into a null result.
   			return null;
   		}
    }
    
  	public static string Deco(string str) {
      try {
   			System.Security.Cryptography.DESCryptoServiceProvider DES = new System.Security.Cryptography.DESCryptoServiceProvider();
   			DES.Key = Convert.FromBase64String("UExBQ0VIT0w=");
   			DES.IV = Convert.FromBase64String("UExBQ0VIT0w=");
   			// Input that is not valid Base64, or cipher text made with other key bytes, throws and
   			// so yields null through the catch.
   			byte[] arr = Convert.FromBase64String(str);
   			byte[] res = DES.CreateDecryptor().TransformFinalBlock(arr, 0, arr.Length);
   			return Encoding.UTF8.GetString(res);
   		} catch {
   			return null;
   		}
    }
  	#endregion
  }
}
