/*
 * Checks whether a string is a well-formed email address and offers small helpers for hardware,
 * time, UI, file and stream calls. IsValidEmail first rewrites each pattern match through
 * DomainMapper, which turns the domain into its ASCII form and sets the invalid field if that
 * fails. It then tests the rewritten text against a second pattern.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Serialization;
using QlmLicenseLib;

namespace NorlaRix.license
{
	public class DataValidator
	{
		/// <summary>
		/// Set by DomainMapper when a domain cannot be converted; cleared at the start of each
		/// IsValidEmail call.
		/// </summary>
		private bool invalid;

		public bool IsValidEmail(string strIn)
		{
			// Cleared first so that a failure left over from an earlier call does not reject this
			// address.
			this.invalid = false;
			if (string.IsNullOrEmpty(strIn))
			{
				return false;
			}
			try
			{
				// Each match goes to DomainMapper; any exception thrown here makes the method
				// return false.
				strIn = Regex.Replace(strIn, NorlaRix.progress.ProgressManager.DecryptString(41555341, 3), new MatchEvaluator(this.DomainMapper), RegexOptions.None);
			}
			catch (Exception ex)
			{
				return false;
			}
			// Read only after Replace has passed every match through DomainMapper.
			if (this.invalid)
			{
				return false;
			}
			try
			{
				// Any exception here falls through to the final return false.
				return Regex.IsMatch(strIn, NorlaRix.registry.ModifyRegistry.DecodeString(1322398265, 7), RegexOptions.IgnoreCase);
			}
			catch (Exception ex2)
			{
			}
			return false;
		}

		private string DomainMapper(Match match)
		{
			IdnMapping idnMapping = new IdnMapping();
			string text = match.Groups[2].Value;
			try
			{
				text = idnMapping.GetAscii(text);
			}
			catch (ArgumentException ex)
			{
				this.invalid = true;
			}
			// Group 1 is kept unchanged; for example, a group 2 of "bücher.de" becomes
			// "xn--bcher-kva.de".
			return match.Groups[1].Value + text;
		}

		/// <summary>
		/// This method and each one after it returns or performs one call on its arguments.
		/// </summary>
		[System.Security.SecuritySafeCritical]
		internal static string ReadCpuIds(QlmHardware hardware, int key1, int key2)
		{
			return hardware.GetCPUIDs();
		}

		[System.Security.SecuritySafeCritical]
		internal static DateTime GetCurrentTime(int key1, int key2)
		{
			return DateTime.Now;
		}

		[System.Security.SecuritySafeCritical]
		internal static void SetButtonVisualStyle(ButtonBase button, bool value, int key1, int key2)
		{
			button.UseVisualStyleBackColor = value;
		}

		[System.Security.SecuritySafeCritical]
		internal static string GetSelectedFileName(FileDialog dialog, int key1, int key2)
		{
			return dialog.FileName;
		}

		[System.Security.SecuritySafeCritical]
		internal static string GetSpecialFolderPath(Environment.SpecialFolder folder, int key1, int key2)
		{
			return Environment.GetFolderPath(folder);
		}

		[System.Security.SecuritySafeCritical]
		internal static void SerializeToWriter(XmlSerializer serializer, TextWriter writer, object value, int key1, int key2)
		{
			serializer.Serialize(writer, value);
		}

		[System.Security.SecuritySafeCritical]
		internal static int ReadStream(Stream stream, byte[] buffer, int offset, int count, int key1, int key2)
		{
			return stream.Read(buffer, offset, count);
		}
	}
}
