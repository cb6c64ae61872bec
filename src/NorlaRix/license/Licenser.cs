/*
 * Holds a product license key and a per-machine activation key and decides whether the current
 * install counts as activated. The constructor configures a QlmLicense and QlmHardware pair. Most
 * public methods first check that both objects exist; if not, they log a warning and return an
 * empty or false result. Keys are loaded lazily through ReReadKeys, changed in memory by the
 * setters and handed on only by StoreKeys. Each status query builds fresh SKeyDetails snapshots
 * with GetKeyDetails: one for the license key alone, and one for the activation key checked
 * against the activation request, which is a hash of the license key over a hardware string.
 */
using System;
using System.Text.RegularExpressions;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using QlmLicenseLib;
using RibbonUi;
using NorlaRix;
using NorlaRix.license;
using NorlaRix.progress;
using NorlaRix.registry;
using NorlaRix.powerpoint;

namespace NorlaRix.license
{
  public class Licenser
  {
    /// <summary>
    /// Shared by all instances and compiled once; GetSystemDriveLetter removes its matches from the
    /// system path root.
    /// </summary>
    protected static Regex m_regex_TrailingSlashes = new Regex( ModifyRegistry.DecodeString( 1322398245, 5 ), RegexOptions.Compiled );
    /// <summary>
    /// Web service address shared by all instances; it becomes the license object's default URL and
    /// is passed to the registration and activation calls in ActivateOnline.
    /// </summary>
    protected static string m_strWebService = LicenseToggleRibbon.DecodeString( 1381111015, 7 );

    protected QlmHardware m_qlm_Hardware;
    protected QlmLicense m_qlm_License;
    /// <summary>
    /// Null means not yet loaded, which makes GetLicenseKey call ReReadKeys; after any read or set
    /// it holds a string, with "" standing for no key.
    /// </summary>
    protected string m_strLicenseKey;
    protected string m_strActivationKey;
    /// <summary>
    /// Cached hardware string built by GetHardwareIDHash; it is reused while non-empty, so the
    /// activation request stays the same for the life of the instance.
    /// </summary>
    protected string m_strHardwareHash;

    public Licenser()
    {
      m_qlm_License = new QlmLicense( true );
      m_qlm_Hardware = new QlmHardware();

      if ( !VerifyLibsIntegrity() )
      {
        TraceLog.Instance().LogWarning( LicenseToggleRibbon.DecodeString( 1381110934, 0 ) );

        return;
      }

      if ( ( m_qlm_License == null ) || ( m_qlm_Hardware == null ) )
      {
        TraceLog.Instance().LogWarning( LicenseToggleRibbon.DecodeString( 1381110934, 0 ) );

        return;
      }

      // Product definition, public key, encryption keys and web service URL must all be set before
      // any validation or activation runs on m_qlm_License; the early returns above leave them
      // unset.
      RibbonToggleController.DefineLicenseProduct( m_qlm_License, 1, LicenseToggleRibbon.DecodeString( 1381110920, 2 ), 1, 0,
        RibbonHandler.DecodeString( 1497726415, 2 ), RibbonHandler.DecodeString( 1497726413, 4 ), 443, 509 );
      
      PictureBoxEx.SetPublicKey( m_qlm_License, ModifyRegistry.DecodeString( 1322398383, 5 ), 1, 4 );
      
      LazyStringDecoder.ApplyEncryptionKey( m_qlm_License, "", 569, 572 );
      m_qlm_License.CommunicationEncryptionKey = ProgressManager.DecryptString( 41555242, 6 );
      m_qlm_License.DefaultWebServiceUrl = m_strWebService ;
    }

    /// <summary>
    /// Returns the cached key, loading both keys through ReReadKeys only when this field is still
    /// null; the same read also fills the activation key.
    /// </summary>
    public string GetLicenseKey()
    {
      if ( m_qlm_License == null )
      {
        TraceLog.Instance().LogWarning( LicenseToggleRibbon.DecodeString( 1381110929, 7 ) );

        return "";
      }

      if ( m_qlm_Hardware == null )
      {
        TraceLog.Instance().LogWarning( LicenseToggleRibbon.DecodeString( 1381110929, 7 ) );

        return "";
      }

      if ( m_strLicenseKey == null )
      {
        ReReadKeys();
      }

      return m_strLicenseKey;
    }

    /// <summary>
    /// Mirrors GetLicenseKey for the activation key; a single ReReadKeys call serves both getters.
    /// </summary>
    public string GetActivationKey()
    {
      if ( m_qlm_License == null )
      {
        TraceLog.Instance().LogWarning( LicenseToggleRibbon.DecodeString( 1381110933, 3 ) );

        return "";
      }

      if ( m_qlm_Hardware == null )
      {
        TraceLog.Instance().LogWarning( LicenseToggleRibbon.DecodeString( 1381110933, 3 ) );

        return "";
      }

      if ( m_strActivationKey == null )
      {
        ReReadKeys();
      }

      return m_strActivationKey;
    }

    /// <summary>
    /// Reloads both keys, overwriting any values set in memory but not yet stored.
    /// </summary>
    public void ReReadKeys()
    {
      if ( m_qlm_License == null )
      {
        TraceLog.Instance().LogWarning( LicenseToggleRibbon.DecodeString( 1381110928, 6 ) );

        return;
      }

      if ( m_qlm_Hardware == null )
      {
        TraceLog.Instance().LogWarning( LicenseToggleRibbon.DecodeString( 1381110928, 6 ) );

        return;
      }

      string strLicenseKey = "";

      string strActivationKey = "";

      // Both locals start as "" and are passed by ref, so whatever comes back replaces them.
      PictureBoxEx.ReadLicenseKeys( m_qlm_License, ref strLicenseKey, ref strActivationKey, 0x121, 0x14d );

      // Null results become "", so the fields are non-null afterwards and the getters stop
      // reloading on every call.
      m_strLicenseKey = strLicenseKey == null ? "" : strLicenseKey;
      m_strActivationKey = strActivationKey == null ? "" : strActivationKey;
    }

    /// <summary>
    /// Passes the current in-memory pair on as is; either value may still be null if it was never
    /// read or set.
    /// </summary>
    public void StoreKeys()
    {
      if ( m_qlm_License == null )
      {
        TraceLog.Instance().LogWarning( LicenseToggleRibbon.DecodeString( 1381110935, 1 ) );

        return;
      }

      if ( m_qlm_Hardware == null )
      {
        TraceLog.Instance().LogWarning( LicenseToggleRibbon.DecodeString( 1381110935, 1 ) );

        return;
      }

      GarlaDor.StoreLicenseKeys( m_qlm_License, m_strLicenseKey, m_strActivationKey, 0x214, 0x22c );
    }

    /// <summary>
    /// The result is used as the hardware id when validating the activation key, so a changed
    /// license key makes an earlier activation key check against a different request.
    /// </summary>
    public string GetActivationRequest()
    {
      if ( m_qlm_License == null )
      {
        TraceLog.Instance().LogWarning( LicenseToggleRibbon.DecodeString( 1381110929, 7 ) );

        return "";
      }

      if ( m_qlm_Hardware == null )
      {
        TraceLog.Instance().LogWarning( LicenseToggleRibbon.DecodeString( 1381110929, 7 ) );

        return "";
      }

      // The license key is hashed over the cached hardware string and then formatted by
      // GetDisplayKey.
      return AboutDialog.GetDisplayKey( HashLicenseCodeOverHardwareHash( GetLicenseKey(), GetHardwareIDHash() ) );
    }

    /// <summary>
    /// Changes only the in-memory key; null is stored as "" so that GetLicenseKey will not reload
    /// over it.
    /// </summary>
    public void SetLicenseKey( string strLicenseKey )
    {
      if ( m_qlm_License == null )
      {
        TraceLog.Instance().LogWarning( LicenseToggleRibbon.DecodeString( 1381110931, 5 ) );

        return;
      }

      if ( m_qlm_Hardware == null )
      {
        TraceLog.Instance().LogWarning( LicenseToggleRibbon.DecodeString( 1381110931, 5 ) );

        return;
      }

      strLicenseKey = strLicenseKey == null ? "" : strLicenseKey;

      m_strLicenseKey = strLicenseKey;
    }

    public void SetActivationKey( string strActivationKey )
    {
      if ( m_qlm_License == null )
      {
        TraceLog.Instance().LogWarning( LicenseToggleRibbon.DecodeString( 1381110931, 5 ) );

        return;
      }

      if ( m_qlm_Hardware == null )
      {
        TraceLog.Instance().LogWarning( LicenseToggleRibbon.DecodeString( 1381110931, 5 ) );

        return;
      }

      strActivationKey = strActivationKey == null ? "" : strActivationKey;

      m_strActivationKey = strActivationKey;
    }

    /// <summary>
    /// Decides activation from both keys. Example: a valid Generic license whose status lacks bit
    /// 512 goes to GetCurrentActivationStatusGeneric. A Generic license with bit 512 set falls
    /// through to the type check and returns false, because it is not Activation.
    /// </summary>
    public bool GetCurrentActivationStatus()
    {
      if ( m_qlm_License == null )
      {
        TraceLog.Instance().LogWarning( LicenseToggleRibbon.DecodeString( 1381110942, 8 ) );

        return false;
      }

      if ( m_qlm_Hardware == null )
      {
        TraceLog.Instance().LogWarning( LicenseToggleRibbon.DecodeString( 1381110942, 8 ) );

        return false;
      }

      string strKey = GetLicenseKey();
      string strHardware = GetActivationRequest();
      string strActivation = GetActivationKey();

      // The license key is validated with an empty hardware id, so it is checked without binding
      // it to this machine.
      SKeyDetails keyDetailsLicense = GetKeyDetails( strKey, "" );      

      if ( !keyDetailsLicense.bValid )
      {
        // Invalid license, no license found.
        return false;
      }

      // Status bit 8 on the license key rejects it before either type-specific check runs.
      if ( ( (int)keyDetailsLicense.eStatus & 8 ) != 0 )
      {
        return false;
      }

      if ( keyDetailsLicense.eType == ELicenseType.Generic ) 
      {
        if ( ( (int)keyDetailsLicense.eStatus & 512 ) == 0 )
        {
          return GetCurrentActivationStatusGeneric( keyDetailsLicense );
        }
      }

      if ( keyDetailsLicense.eType != ELicenseType.Activation )
      {
        return false;
      }

      // Activation-type licenses pass only with bit 512 set; only then is the activation key
      // validated against this machine's request.
      if ( ( (int)keyDetailsLicense.eStatus & 512 ) == 0 ) 
      {
        return false;
      }

      SKeyDetails keyDetailsActivation = GetKeyDetails( strActivation, strHardware );

      return GetCurrentActivationStatusActivation( keyDetailsLicense, keyDetailsActivation );
    }

    /// <summary>
    /// No library null checks are made here; keys that fail validation are ignored, and a positive
    /// duration on either key makes the result true.
    /// </summary>
    public bool IsDaysBased()
    {
      SKeyDetails keyDetailsLicense = GetKeyDetails( GetLicenseKey(), "" );
      SKeyDetails keyDetailsActivation = GetKeyDetails( GetActivationKey(), GetActivationRequest() );

      if ( keyDetailsLicense.bValid )
      {
        if ( keyDetailsLicense.nDuration > 0 )
        {
          return true;
        }
      }

      if ( keyDetailsActivation.bValid )
      {
        if ( keyDetailsActivation.nDuration > 0 )
        {
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Any expiry year after 2011 counts as date based; a key with an expiry in 2010 returns false
    /// for that key, and an invalid key keeps the default DateTime, whose year is 1.
    /// </summary>
    public bool IsDateBased()
    {
      SKeyDetails keyDetailsLicense = GetKeyDetails( GetLicenseKey(), "" );
      SKeyDetails keyDetailsActivation = GetKeyDetails( GetActivationKey(), GetActivationRequest() );

      if ( keyDetailsLicense.bValid )
      {
        if ( keyDetailsLicense.dateExpiry.Year > 2011 )
        {
          return true;
        }
      }

      if ( keyDetailsActivation.bValid )
      {
        if ( keyDetailsActivation.dateExpiry.Year > 2011 )
        {
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Returns -1 when neither key is days based. Otherwise it returns the smaller days-left figure
    /// of the two keys, or the license figure alone when the activation key is invalid. Example: 30
    /// license days and 12 activation days give 12.
    /// </summary>
    public int GetRemainingDays()
    {
      if ( IsDaysBased() )
      {
        string strKey = GetLicenseKey();
        SKeyDetails keyDetailsLicense = GetKeyDetails( strKey, "" );

        string strActivation = GetActivationKey();
        SKeyDetails keyDetailsActivation = GetKeyDetails( strActivation, GetActivationRequest() );

        if ( !keyDetailsActivation.bValid )
        {
          return keyDetailsLicense.nDaysLeft;
        }

        return keyDetailsLicense.nDaysLeft < keyDetailsActivation.nDaysLeft ? keyDetailsLicense.nDaysLeft : keyDetailsActivation.nDaysLeft;
      }

      return -1;
    }

    /// <summary>
    /// Returns the default DateTime when no key is date based; otherwise the earlier of the two
    /// expiries, or the license expiry alone when the activation key is invalid.
    /// </summary>
    public DateTime GetExpirationDate()
    {
      if ( IsDateBased() )
      {
        string strKey = GetLicenseKey();
        SKeyDetails keyDetailsLicense = GetKeyDetails( strKey, "" );

        string strActivation = GetActivationKey();
        SKeyDetails keyDetailsActivation = GetKeyDetails( strActivation, GetActivationRequest() );

        if ( !keyDetailsActivation.bValid )
        {
          return keyDetailsLicense.dateExpiry;
        }

        return keyDetailsLicense.dateExpiry < keyDetailsActivation.dateExpiry
          ? keyDetailsLicense.dateExpiry : keyDetailsActivation.dateExpiry;
      }

      return new DateTime();
    }

    /// <summary>
    /// Clears both keys and stores the empty pair; the later getters return "" without reloading,
    /// because the fields are no longer null.
    /// </summary>
    public void ResetActivation()
    {
      if ( m_qlm_License == null )
      {
        TraceLog.Instance().LogWarning( LicenseToggleRibbon.DecodeString( 1381110935, 1 ) );

        return;
      }

      if ( m_qlm_Hardware == null )
      {
        TraceLog.Instance().LogWarning( LicenseToggleRibbon.DecodeString( 1381110935, 1 ) );

        return;
      }

      SetLicenseKey( "" );
      SetActivationKey( "" );
      StoreKeys();
    }

    /// <summary>
    /// Only a valid license key of type Activation allows online activation.
    /// </summary>
    public bool CanActivateOnline()
    {
      if ( m_qlm_License == null )
      {
        TraceLog.Instance().LogWarning( LicenseToggleRibbon.DecodeString( 1381110932, 2 ) );

        return false;
      }

      if ( m_qlm_Hardware == null )
      {
        TraceLog.Instance().LogWarning( LicenseToggleRibbon.DecodeString( 1381110932, 2 ) );

        return false;
      }

      string strKey = GetLicenseKey();
      SKeyDetails keyDetailsLicense = GetKeyDetails( strKey, "" );

      if ( keyDetailsLicense.bValid )
      {
        if ( keyDetailsLicense.eType == ELicenseType.Activation )
        {
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Any license key that passes validation allows offline activation, whatever its type.
    /// </summary>
    public bool CanActivateOffline()
    {
      if ( m_qlm_License == null )
      {
        TraceLog.Instance().LogWarning( LicenseToggleRibbon.DecodeString( 1381110931, 5 ) );

        return false;
      }

      if ( m_qlm_Hardware == null )
      {
        TraceLog.Instance().LogWarning( LicenseToggleRibbon.DecodeString( 1381110931, 5 ) );

        return false;
      }

      string strKey = GetLicenseKey();
      SKeyDetails keyDetailsLicense = GetKeyDetails( strKey, "" );

      return keyDetailsLicense.bValid;
    }

    /// <summary>
    /// Returns true only when no call throws, the parsed response has the default ReturnStatus and
    /// a non-empty computer key came back. That key is set only in memory, so StoreKeys has to run
    /// afterwards for it to be handed on.
    /// </summary>
    public bool ActivateOnline( string strUserName, string strUserEmail )
    {
      if ( m_qlm_License == null )
      {
        TraceLog.Instance().LogWarning( LicenseToggleRibbon.DecodeString( 1381110935, 1 ) );

        return false;
      }

      if ( m_qlm_Hardware == null )
      {
        TraceLog.Instance().LogWarning( LicenseToggleRibbon.DecodeString( 1381110935, 1 ) );

        return false;
      }

      string strServerResponse = string.Empty;

      bool bResult = false;

      try
      {
        // A non-empty email first registers the user and then activates with that email. A null or
        // empty email goes straight to activation without one.
        if ( strUserEmail != null && 0 < PictureBoxEx.ToIntOrLength( strUserEmail, 869, 869 ) )
        {
          if ( strUserName == null )
          {
            strUserName = string.Empty;
          }

          // The same strServerResponse is passed by ref to registration and then activation, and
          // only its final value is parsed below.
          ProgressDlg.RegisterUser( m_qlm_License, m_strWebService, strUserName, strUserEmail, "", "", "",
            "", "", "", "",
            "", "", "", "",
            "",
            false, ref strServerResponse, 876, 873 );

          Nag.ActivateLicense( m_qlm_License, m_strWebService, GetLicenseKey(), strUserEmail, GetActivationRequest(), "", LazyStringDecoder.DecodeString( 2030991246, 1 ),
            GetUserDataString(), "", ref strServerResponse, 17, 113 );
        }
        else
        {
          IxlarelShape.ActivateLicense( m_qlm_License, m_strWebService, GetLicenseKey(), GetActivationRequest(), "", LazyStringDecoder.DecodeString( 2030991247, 0 ),
            GetUserDataString(), "", ref strServerResponse, 666, 711 );
        }

        // Reaching this line means only that nothing threw; whether the server accepted the
        // request is decided by parsing the response.
        bResult = true;
      }
      catch ( Exception exc )
      {
        bResult = false;

        TraceLog.Instance().LogInfo( ActivationDialog.Concatenate( ProgressManager.DecryptString( 41555206, 3 ), Globals.GetMessage( exc, 48, 57 ), 949, 945 ) );
      }

      if ( !bResult )
      {
        return false;
      }

      string strInfo = string.Empty;
      ILicenseInfo licenseInfo = new LicenseInfo();
      
      IxlarelShape.ParseLicenseResponse( m_qlm_License, strServerResponse, ref licenseInfo, ref strInfo, 596, 561 );

      // default(ReturnStatus) is the enum value 0; any other status rejects the response.
      if ( licenseInfo.Status != default( ReturnStatus ) )
      {
        return false;
      }

      if ( licenseInfo.ComputerKey.Length > 0 )
      {
        SetActivationKey( licenseInfo.ComputerKey );

        return true;
      }
      else
      {
        return false;
      }
    }

    /// <summary>
    /// Only called for Generic keys, so bIsSubscription is true here. A non-evaluation key with bit
    /// 2 set and bit 4 clear passes at once. Otherwise bit 64 or 128 rejects it, and everything
    /// else passes. Example: an evaluation key whose status is 0 returns true.
    /// </summary>
    protected bool GetCurrentActivationStatusGeneric( SKeyDetails keyLicense )
    {
      if ( !keyLicense.bEvalation )
      {
        bool bIsSubscription = ELicenseType.Generic == keyLicense.eType;

        if ( bIsSubscription && ( 2 & (int)keyLicense.eStatus ) != 0 && ( 4 & (int)keyLicense.eStatus ) == 0 )
        {
          // Success
          return true;
        }
      }

      if ( ( 64 & (int)keyLicense.eStatus ) != 0 )
      {
        return false;
      }

      if ( ( 128 & (int)keyLicense.eStatus ) != 0 )
      {
        return false;
      }

      // Success
      return true;
    }

    /// <summary>
    /// Checks only that both library objects exist.
    /// </summary>
    protected bool VerifyLibsIntegrity()
    {
      if ( m_qlm_License == null )
      {
        TraceLog.Instance().LogWarning( LicenseToggleRibbon.DecodeString( 1381110931, 5 ) );

        return false;
      }

      if ( m_qlm_Hardware == null )
      {
        TraceLog.Instance().LogWarning( LicenseToggleRibbon.DecodeString( 1381110931, 5 ) );

        return false;
      }

      return true;
    }

    /// <summary>
    /// Rejects an invalid activation key, status bits 8, 256 or 512, and any type other than
    /// UserDefined or ComputerName, then applies the same tail rules as the Generic check: bit 2
    /// set with bit 4 clear on a non-evaluation key passes, otherwise bits 64 and 128 reject.
    /// </summary>
    protected bool GetCurrentActivationStatusActivation( SKeyDetails keyLicense, SKeyDetails keyActivation )
    {
      if ( !keyActivation.bValid )
      {
        // Invalid input, can not operate
        return false;
      }

      if ( ( 8 & (int)keyActivation.eStatus ) != 0 )
      {
        return false;
      }

      if ( ( 256 & (int)keyActivation.eStatus ) != 0 )
      {
        return false;
      }

      if ( ( 512 & (int)keyActivation.eStatus ) != 0 )
      {
        return false;
      }

      if ( ELicenseType.UserDefined != keyActivation.eType && ELicenseType.ComputerName != keyActivation.eType )
      {
        return false;
      }

      if ( !keyActivation.bEvalation )
      {
        if ( ( 2 & (int)keyActivation.eStatus ) != 0 && ( 4 & (int)keyActivation.eStatus ) == 0 )
        {
          // Success
          return true;
        }
      }

      if ( ( 64 & (int)keyActivation.eStatus ) != 0 )
      {
        return false;
      }

      if ( ( 128 & (int)keyActivation.eStatus ) != 0 )
      {
        return false;
      }

      // Success
      return true;
    }

    /// <summary>
    /// Builds the user data sent with activation: a prefixed remote text, a newline, then CPU ids,
    /// "|", MAC addresses, a separator and a volume serial lookup.
    /// </summary>
    protected string GetUserDataString()
    {
      string strUserData = string.Empty;

      try
      {
        // A network read on every call; the bare catch turns any failure, of whatever kind, into
        // the fallback text below so that activation can still proceed.
        using ( Stream stream = ProgressCancelException.OpenRemoteStream( new WebClient(), LicenseToggleRibbon.DecodeString( 1381110971, 1 ), 553, 621 ) )
        using ( StreamReader readerStream = new StreamReader( stream ) )
        {
          strUserData = Nag.ReadAllText( readerStream, 73, 78 );
        }
      }
      catch
      {
        strUserData = ProgressManager.DecryptString( 41555311, 2 );
      }

      string strData = ActivationDialog.Concatenate( ModifyRegistry.DecodeString( 1322398393, 0 ), strUserData, 708, 704 ) + "\n" + 
        DataValidator.ReadCpuIds( m_qlm_Hardware, 364, 357 ) + "|" +
        Globals.GetMacAddresses( m_qlm_Hardware, 600, 591 ) +
        ProgressManager.DecryptString( 41555324, 1 ) +
        m_qlm_Hardware.GetVolumeSerialNumber( GetSystemDriveLetter() + RibbonHandler.DecodeString( 1497726457, 8 ) + IxlarelAddIn.GetPublishedVersion() );

      return strData;
    }

    /// <summary>
    /// Path root of the system directory with the regex matches removed; both hardware strings use
    /// it.
    /// </summary>
    protected string GetSystemDriveLetter()
    {
      string strSystemDrive = IxlarelShape.GetPathRoot(
        RibbonController2.GetSystemDirectory( 145, 210 ), 544, 624 );
      return m_regex_TrailingSlashes.Replace( strSystemDrive, "" );
    }
    
    /// <summary>
    /// Despite its name, this returns the plain concatenation of CPU ids and system volume serial,
    /// with no hashing. An empty cached value is rebuilt. m_qlm_Hardware is not checked here, so
    /// callers check it first.
    /// </summary>
    protected string GetHardwareIDHash()
    {
      if ( m_strHardwareHash != null && 0 < PictureBoxEx.ToIntOrLength( m_strHardwareHash, 470, 470 ) )
      {
        return m_strHardwareHash;
      }

      string strPart1 = DataValidator.ReadCpuIds( m_qlm_Hardware, 229, 236 );
      string strPart2 = SlideExporter.ReadVolumeSerial( m_qlm_Hardware, GetSystemDriveLetter(), 993, 1018 );

      m_strHardwareHash = strPart1 + strPart2;
      return m_strHardwareHash;
    }

    /// <summary>
    /// Null inputs count as "". The hardware string comes first, then the license code.
    /// </summary>
    protected string HashLicenseCodeOverHardwareHash( string strLicenseCode, string strHardwareHash )
    {
      if ( strLicenseCode == null )
      {
        strLicenseCode = "";
      }

      if ( strHardwareHash == null )
      {
        strHardwareHash = "";
      }

      string strAllData = ActivationDialog.Concatenate( strHardwareHash, strLicenseCode, 953, 957 );
      SHA256 sha256 = RibbonToggleController.CreateSha256( 549, 619 );

      byte[] bAllData = LazyStringDecoder.GetEncodedBytes( ProgressCancelException.PickEncoding( 856, 839 ), strAllData, 593, 591 );
      byte[] bHash = Bootstrap.ComputeHash( sha256, bAllData, 371, 366 );

      StringBuilder builder = new StringBuilder();
      int dictionarySize = 25;

      // Each digest byte maps to a letter from 'A' to 'Y', because the modulus is 25, so 'Z' never
      // appears. Example: byte 127 gives 127 % 25 = 2, which is 'C'. A 32-byte SHA-256 digest
      // therefore gives 32 letters.
      for ( int i = 0; i < bHash.Length; i++ )
      {
        builder.Append( ( char )( 'A' + ( bHash[ i ] % dictionarySize ) ) );
      }

      return builder.ToString();
    }

    protected void CopyDLLs()
    {
      // The destination is the folder holding the QlmLicense assembly; the source is the local
      // path of the folder this class's assembly was loaded from.
      string strOutPath = ProgressDlg.GetDirectoryName( FrameworkShims.GetAssemblyLocation( 
        SlideExporter.ResolveAssembly( typeof( QlmLicense ), 977, 935 ), 350, 373 ), 490, 500 );

      string strDLLTempPath = RibbonController.GetUriLocalPath( new Uri( ProgressDlg.GetDirectoryName(
        RibbonController.GetAssemblyCodeBase( SlideExporter.ResolveAssembly( typeof( Licenser ), 121, 15 ), 442, 489 ), 846, 848 ) ), 143, 233 );

      if ( !ProgressCancelException.DirectoryExists( ActivationDialog.Concatenate( strOutPath, ModifyRegistry.DecodeString( 1322398389, 0 ), 920, 924 ), 190, 156 ) )
      {
        ProgressCancelException.EnsureDirectory( ActivationDialog.Concatenate( strOutPath, ModifyRegistry.DecodeString( 1322398390, 3 ), 938, 942 ), 34, 76 );
      }

      //If the directory doesn't exist then create it.
      if ( !ProgressCancelException.DirectoryExists( ActivationDialog.Concatenate( strOutPath, ModifyRegistry.DecodeString( 1322398344, 4 ), 207, 203 ), 264, 298 ) )
      {
        Directory.CreateDirectory( strOutPath + ModifyRegistry.DecodeString( 1322398350, 2 ) );
      }
      // Files are copied only when the destination file is missing; the overwrite flag therefore
      // matters only if one appears in between.
      if ( !File.Exists( strOutPath + ModifyRegistry.DecodeString( 1322398351, 8 ) ) )
      {
        File.Copy( strDLLTempPath + ModifyRegistry.DecodeString( 1322398337, 6 ), strOutPath + ModifyRegistry.DecodeString( 1322398340, 3 ), true );
      }

      if ( File.Exists( strOutPath + LicenseToggleRibbon.DecodeString( 1381110988, 8 ) ) )
      {
        return;
      }
      File.Copy( strDLLTempPath + LicenseToggleRibbon.DecodeString( 1381110978, 6 ), strOutPath + LicenseToggleRibbon.DecodeString( 1381110988, 8 ), true );
    }

    /// <summary>
    /// Returns bValid false with all other fields at their defaults for a null key, a null hardware
    /// id, or a key for which ToIntOrLength gives 0.
    /// </summary>
    protected SKeyDetails GetKeyDetails( string strKey, string strHwID )
    {
      SKeyDetails keyDetails = new SKeyDetails();
      keyDetails.strKey = strKey;
      keyDetails.strHwID = strHwID;

      if ( strKey == null )
      {
        TraceLog.Instance().LogInfo( ProgressManager.DecryptString( 41555314, 0 ) );
        keyDetails.bValid = false;

        return keyDetails;
      }

      if ( strHwID == null )
      {
        TraceLog.Instance().LogInfo( ProgressManager.DecryptString( 41555314, 0 ) );
        keyDetails.bValid = false;

        return keyDetails;
      }

      if ( PictureBoxEx.ToIntOrLength( strKey, 892, 892 ) == 0 )
      {
        TraceLog.Instance().LogInfo( ProgressManager.DecryptString( 41555314, 0 ) );
        keyDetails.bValid = false;

        return keyDetails;
      }

      // Validation loads its result into the shared m_qlm_License, and every field below is read
      // from that object straight afterwards, so the snapshot reflects the key just validated.
      keyDetails.strValidationString = PictureBoxEx.ValidateLicense( m_qlm_License, strKey, strHwID, 676, 761 );

      keyDetails.bValid = ProgressManager.IsLicenseValid( m_qlm_License, 924, 1011 );

      if ( !keyDetails.bValid )
      {
        TraceLog.Instance().LogInfo( ActivationDialog.Concatenate( LazyStringDecoder.DecodeString( 2030991257, 0 ),
          keyDetails.strValidationString, 650, 654 ) );

        return keyDetails;
      }

      keyDetails.eStatus = ActivationDialog.GetLicenseStatus( m_qlm_License, 47, 79 );
      keyDetails.eType = ProgressHelper.GetLicenseType( m_qlm_License, 726, 658 );
      keyDetails.bEvalation = SizeSetter.IsEvaluation( m_qlm_License, 404, 477 );

      keyDetails.nDuration = ProgressManager.GetLicenseDuration( m_qlm_License, 113, 114 );
      keyDetails.nDaysLeft = ProgressManager.GetLicenseDuration( m_qlm_License, 59, 63 );
      keyDetails.dateExpiry = Nag.GetExpiryDate( m_qlm_License, 309, 286 );

      keyDetails.nFeatures = ProgressCancelException.ReadLicenseValue( m_qlm_License, 669, 713 );
      keyDetails.nTotalActivations = ProgressCancelException.ReadLicenseValue( m_qlm_License, 987, 910 );

      keyDetails.nMajorVersion = IxlarelSlide.CameraSettings.GetLicenseVersion( m_qlm_License, 520, 560 );
      keyDetails.nMinorVersion = IxlarelSlide.CameraSettings.GetLicenseVersion( m_qlm_License, 168, 145 );

      // Writes the whole snapshot to the trace log as one info line.
      TraceLog.Instance().LogInfo( string.Concat( RibbonHandler.DecodeString( 1497726339, 3 ),
        keyDetails.strValidationString,
        LicenseToggleRibbon.DecodeString( 1381111031, 8 ), keyDetails.eStatus,
        LazyStringDecoder.DecodeString( 2030991284, 6 ), keyDetails.eType,
        ProgressManager.DecryptString( 41555378, 7 ), keyDetails.bEvalation,
        ModifyRegistry.DecodeString( 1322398438, 8 ), keyDetails.nDuration,
        ModifyRegistry.DecodeString( 1322398438, 2 ), keyDetails.nDaysLeft,
        ModifyRegistry.DecodeString( 1322398458, 8 ), keyDetails.dateExpiry,
        ModifyRegistry.DecodeString( 1322398412, 4 ), keyDetails.nFeatures,
        ModifyRegistry.DecodeString( 1322398407, 1 ), keyDetails.nTotalActivations,
        ModifyRegistry.DecodeString( 1322398420, 8 ), keyDetails.nMajorVersion,
        ModifyRegistry.DecodeString( 1322398249, 3 ), keyDetails.nMinorVersion ) );

      return keyDetails;
    }

    /// <summary>
    /// A value type, so each GetKeyDetails call returns an independent copy. For invalid keys
    /// eStatus is 0, the numbers are 0 and dateExpiry is the default DateTime.
    /// </summary>
    protected struct SKeyDetails
    {
      public string strKey;
      public string strHwID;

      public string strValidationString;
      public bool bValid;
      public ELicenseStatus eStatus;
      public ELicenseType eType;
      public bool bEvalation;
      public int nDaysLeft;
      public int nDuration;
      public DateTime dateExpiry;
      public int nFeatures;
      public int nTotalActivations;
      public int nMajorVersion;
      public int nMinorVersion;
    }
  }
}
