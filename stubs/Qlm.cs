// Stand-in for the QLM licence library (QlmLicenseLib) and its licence server, with only the members
// the add-in calls. Keys are read and stored for real, in a file under the user's folder; no key
// ever validates, and every call that would reach the licence server refuses.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;

namespace QlmLicenseLib
{
    [Flags]
    public enum ELicenseStatus
    {
        None = 0
    }

    public enum ELicenseType
    {
        Generic,
        Activation,
        ComputerName,
        UserDefined
    }

    public enum ReturnStatus
    {
        Success,
        Failure
    }

    public interface ILicenseInfo
    {
        ReturnStatus Status { get; }
        string ComputerKey { get; }
    }

    public class LicenseInfo : ILicenseInfo
    {
        public ReturnStatus Status { get; set; }
        public string ComputerKey { get; set; } = "";
    }

    public class QlmLicense
    {
        private bool valid;

        public QlmLicense(bool useDefaults)
        {
        }

        public string PublicKey { get; set; }
        public string EncryptionKey { get; set; }
        public string CommunicationEncryptionKey { get; set; }
        public string DefaultWebServiceUrl { get; set; }

        // What the last validation found; a key that did not validate leaves them at their defaults.
        public ELicenseType LicenseType { get; private set; }
        public bool EvaluationLicense { get; private set; }
        public int Duration { get; private set; }
        public int DaysLeft { get; private set; }
        public DateTime ExpiryDate { get; private set; }
        public int Features { get; private set; }
        public int NumberOfLicenses { get; private set; }
        public int MajorVersion { get; private set; }
        public int MinorVersion { get; private set; }

        public bool DefineProduct(int productId, string productName, int majorVersion, int minorVersion, string encryptionKey, string guid)
        {
            return true;
        }

        /// <summary>No key is valid here, whatever it and the computer id are.</summary>
        public string ValidateLicenseEx(string activationKey, string computerId)
        {
            valid = false;
            return "The key " + activationKey + " is not valid on this computer.";
        }

        public bool IsValid()
        {
            return valid;
        }

        public ELicenseStatus GetStatus()
        {
            return ELicenseStatus.None;
        }

        public bool ReadKeys(ref string activationKey, ref string computerKey)
        {
            if (!File.Exists(KeysFile))
            {
                return false;
            }
            string[] lines = File.ReadAllLines(KeysFile);
            activationKey = lines.ElementAtOrDefault(0);
            computerKey = lines.ElementAtOrDefault(1);
            return true;
        }

        public void StoreKeys(string activationKey, string computerKey)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(KeysFile));
            File.WriteAllLines(KeysFile, new[] { activationKey ?? "", computerKey ?? "" });
        }

        public void RegisterUser(string webServiceUrl, string userName, string email, string company, string phone, string address1, string address2, string city, string state, string zip, string country, string fax, string comments, string userData, string licenseKey, bool notify, ref string response)
        {
            throw Refused(webServiceUrl);
        }

        public void ActivateLicense(string webServiceUrl, string activationKey, string computerId, string computerName, string version, string userData, string affiliateId, ref string response)
        {
            throw Refused(webServiceUrl);
        }

        public void ActivateLicenseForUser(string webServiceUrl, string activationKey, string email, string computerId, string computerName, string version, string userData, string affiliateId, ref string response)
        {
            throw Refused(webServiceUrl);
        }

        /// <summary>Nothing the server sent grants a key.</summary>
        public void ParseResults(string response, ref ILicenseInfo licenseInfo, ref string message)
        {
            licenseInfo = new LicenseInfo { Status = ReturnStatus.Failure };
            message = response;
        }

        private static string KeysFile
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "QlmLicenseLib", "keys"); }
        }

        private static WebException Refused(string webServiceUrl)
        {
            return new WebException("The licence server " + webServiceUrl + " refused the request.", WebExceptionStatus.ConnectFailure);
        }
    }

    /// <summary>Identifiers of this machine.</summary>
    public class QlmHardware
    {
        public string GetCPUIDs()
        {
            string model = File.Exists("/proc/cpuinfo")
                ? File.ReadAllLines("/proc/cpuinfo").FirstOrDefault(line => line.StartsWith("model name")) : null;
            // This returns a model name joined to the core count, for example a model string
            // followed by "x8" on eight cores, rather than the processor IDs the QLM library
            // reads.
            return (model ?? Environment.GetEnvironmentVariable("PROCESSOR_IDENTIFIER")) + "x" + Environment.ProcessorCount;
        }

        public string GetVolumeSerialNumber(string drive)
        {
            DriveInfo info = new DriveInfo(drive);
            // Gives the drive's total size in hex rather than its volume serial number, so two
            // disks of the same size give the same value here.
            return info.TotalSize.ToString("X");
        }

        public string GetMACAddresses()
        {
            return string.Join(",", NetworkInterface.GetAllNetworkInterfaces()
                .Select(adapter => adapter.GetPhysicalAddress().ToString())
                .Where(address => address.Length > 0));
        }
    }
}
