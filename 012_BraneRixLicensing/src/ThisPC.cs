/*
 * Collects identifying values of the local machine through WMI and the network interfaces. These
 * are the serial of the first disk drive that reports one, the volume serial number of a logical
 * disk, and MAC addresses from MacAddressSelector. They are gathered once into the static
 * Instance, and HasMACAddress checks an address against the current adapters.
 */
using System;
using System.Net.NetworkInformation;
using BraneRix.Cryptography;
using System.Management;

namespace BraneRix.Licensing
{
  public static class ThisPC
  {
    /// <summary>
    /// Built during static initialization, so a WMI failure here surfaces as a
    /// TypeInitializationException on first use of ThisPC.
    /// </summary>
    public static readonly HardwareInfo Instance = new HardwareInfo( GetHardDriveSerial(), GetCPUId(), GetMACAddresses() );

    public static bool HasMACAddress( string address )
    {
      // Both sides go through Base16.Trim and upper-casing before an exact comparison.
      address = Base16.Trim( address.ToUpper() );

      foreach ( NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces() )
      {
        string sMAC = Base16.Trim( nic.GetPhysicalAddress().ToString().ToUpper() );
        if ( sMAC.ToUpper().CompareTo( address.ToUpper() ) == 0 )
          return true;
      }

      return false;
    }

    static MacAddresses GetMACAddresses()
    {
      MacAddressSelector selector = new MacAddressSelector();
      return selector.GetMACAddresses();
    }

    /// <summary>
    /// Returns the VolumeSerialNumber of the SystemDrive logical disk. Without a SystemDrive
    /// variable, it uses the first drive from c to z that yields one. It returns an empty string
    /// when none is read.
    /// </summary>
    private static string GetCPUId()
    {
      string cpuID = null;
      String drive = System.Environment.GetEnvironmentVariable( "SystemDrive" );
      if ( drive != null )
      {
        string driveLetter = drive.Substring( 0, 1 );
        ManagementObject dsk = new ManagementObject( @"win32_logicaldisk.deviceid=""" + driveLetter + @":""" );
        dsk.Get();
        try { cpuID = dsk["VolumeSerialNumber"].ToString(); }
        catch { }
      }
      else
      {
        for ( char letter = 'c'; letter <= 'z'; letter++ )
        {
          ManagementObject dsk = new ManagementObject( @"win32_logicaldisk.deviceid=""" + letter.ToString() + @":""" );
          dsk.Get();
          try { cpuID = dsk["VolumeSerialNumber"].ToString(); }
          catch { continue; }
          break;
        }
      }

      if ( cpuID == null )
        return string.Empty;
      return cpuID;
    }

    private static string GetHardDriveSerial()
    {
      string identifier = string.Empty;
      ManagementClass classHardDriveSerial = new ManagementClass( "Win32_DiskDrive" );
      ManagementObjectCollection manageCollection = classHardDriveSerial.GetInstances();

      // Stops at the first non-empty SerialNumber and returns an empty string when no drive
      // reports one.
      foreach ( ManagementObject mo in manageCollection )
      {
        identifier = Convert.ToString( mo.Properties["SerialNumber"].Value );
        if ( string.IsNullOrEmpty( identifier ) == false )
          break;
      }

      return identifier;
    }
  }
}
