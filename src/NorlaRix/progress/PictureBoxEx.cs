/*
 * Defines a PictureBox whose window gets an extra extended style bit when it is created. It also
 * holds static helpers that each forward one call to a QlmLicense object, Process.Start, Convert
 * or assembly-resolve arguments.
 */
namespace NorlaRix.progress
{
	using System;
	using System.Diagnostics;
	using System.Reflection;
	using System.Windows.Forms;
	using QlmLicenseLib;
	using RibbonUi;

	public class PictureBoxEx : PictureBox
	{

		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams @params = base.CreateParams;
				// WinForms reads CreateParams when it creates the handle; bit 32 is ORed in
				// whatever GetExtendedStyle returns.
				@params.ExStyle = IxlarelRibbon.GetExtendedStyle(@params, 118, 39) | 32;
				return @params;
			}
		}

		internal static void SetPublicKey(QlmLicense license, string publicKey, int key1, int key2)
		{
			license.PublicKey = publicKey;
		}

		internal static Process StartProcess(string fileName, int key1, int key2)
		{
			return Process.Start(fileName);
		}

		internal static bool ReadLicenseKeys(QlmLicense license, ref string activationKey, ref string computerKey, int key1, int key2)
		{
			// The two keys that ReadKeys reads are written back through the ref arguments into the
			// caller's variables.
			return license.ReadKeys(ref activationKey, ref computerKey);
		}

		internal static int ToIntOrLength(string text, int key1, int key2)
		{
			// With equal keys the XOR is 0: key1=3, key2=3 and "42" give 2. With key1=3 and key2=4
			// the XOR is 7, so Convert.ToInt32 gives 42, and it throws FormatException for
			// non-numeric text.
			if ((key2 ^ key1) == 0)
				return text.Length;
			return Convert.ToInt32(text);
		}

		internal static string ValidateLicense(QlmLicense license, string activationKey, string computerKey, int key1, int key2)
		{
			return license.ValidateLicenseEx(activationKey, computerKey);
		}

		internal static Assembly GetRequestingAssembly(ResolveEventArgs args, int key1, int key2)
		{
			return args.RequestingAssembly;
		}
	}
}
