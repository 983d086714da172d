/*
 * Builds a hardware fingerprint from WMI processor, BIOS and baseboard properties, caches it in a
 * static field and can append an application id to it. GetValue returns an MD5 hash of the result
 * as uppercase hex in dash-separated groups. Each property is read from the first WMI instance
 * that yields a value, and a property that can't be read adds an empty string.
 */
using System;
using System.Management;
using System.Security.Cryptography;
using System.Text;
using System.Collections.Generic;
namespace NorleRio.PrintMonitor.Model
{
    public class UniqueHWID
    {
    private static string _fingerPrint = string.Empty;

        private static string GetValue()
        {
            return GetValue(null);
        }
        /// <summary>
        /// The hardware part is queried once per process and cached. The app id is appended to a
        /// copy, so different app ids give different hashes from the same cached fingerprint.
        /// </summary>
        public static string GetValue(string appId)
        {
            if (string.IsNullOrEmpty(_fingerPrint))
            {
                _fingerPrint = "CPU >> " + CpuId() + "\n"
                 + "BIOS >> " + BiosId() + "\n"
                + "BASE >> " + BaseId();
            }            
            StringBuilder stringBuilt = new StringBuilder(_fingerPrint);

            // enhance the id fingerprint with appid
            if (!string.IsNullOrEmpty(appId))
                stringBuilt.Append("\nAPP >> " + appId);

            return GetHash(stringBuilt.ToString());
        }

        /// <summary>
        /// The string is turned into ASCII bytes, whose order is reversed before hashing, so the
        /// result differs from a plain MD5 of the same text. Under ASCII encoding, characters
        /// outside ASCII become '?'.
        /// </summary>
        public static string GetHash(string s)
        {
            MD5 sec = new MD5CryptoServiceProvider();
            byte[] bt = Encoding.ASCII.GetBytes(s);

            Array.Reverse(bt);

            return GetHexString(sec.ComputeHash(bt));
        }

        /// <summary>
        /// Writes each byte as two hex digits, high nibble first; for example 0x3C becomes "3C". A
        /// dash follows each odd index below 13, so a 16-byte MD5 hash gives eight four-digit
        /// groups joined by seven dashes.
        /// </summary>
        private static string GetHexString(IList<byte> bt)
        {
            string s = string.Empty;
            for (int i = 0; i < bt.Count; i++)
            {
                byte b = bt[i];
                int n, n1, n2;
                n = (int)b;
                n1 = n & 15;
                n2 = (n >> 4) & 15;
                if (n2 > 9)
                    s += ((char)(n2 - 10 + (int)'A')).ToString();
                else
                    s += n2.ToString();
                if (n1 > 9)
                    s += ((char)(n1 - 10 + (int)'A')).ToString();
                else
                    s += n1.ToString();
                if ((i + 1) < bt.Count - 1 && (i + 1) % 2 == 0)
                    s += "-";
            }
            return s;
        }

        #region Original Device ID Getting Code

        //Return a hardware identifier
        private static string Identifier
        (string wmiClass, string wmiProperty, string wmiMustBeTrue)
        {
            string result = "";
            System.Management.ManagementClass mc =
                new System.Management.ManagementClass(wmiClass);
            System.Management.ManagementObjectCollection moc = mc.GetInstances();
            foreach (System.Management.ManagementBaseObject mo in moc)
            {
                // Only instances whose flag property reads "True" count. When reading or
                // converting the wanted property throws, as a null value does on ToString, the
                // error is swallowed and the next instance is tried.
                if (mo[wmiMustBeTrue].ToString() == "True" && result == "")
                {
                    //Only get the first one
                    try
                    {
                        result = mo[wmiProperty].ToString();
                        break;
                    }
                    catch
                    {
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Returns the first instance's property that converts to a string, or "" if none does.
        /// </summary>
        private static string Identifier(string wmiClass, string wmiProperty)
        {
            string result = "";
            System.Management.ManagementClass mc =
                new System.Management.ManagementClass(wmiClass);
            System.Management.ManagementObjectCollection moc = mc.GetInstances();
            foreach (System.Management.ManagementBaseObject mo in moc)
            {
                if (result == "")
                {
                    try
                    {
                        result = mo[wmiProperty].ToString();
                        break;
                    }
                    catch
                    {
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Falls back from UniqueId to ProcessorId to Name to Manufacturer. The maximum clock speed
        /// is appended only on the paths after both UniqueId and ProcessorId came back empty.
        /// </summary>
        private static string CpuId()
        {
            //Uses first CPU identifier available in order of preference
            string cpuId = Identifier("Win32_Processor", "UniqueId");
            if (string.IsNullOrEmpty(cpuId)) //If no UniqueID, use ProcessorID
            {
                cpuId = Identifier("Win32_Processor", "ProcessorId");
                if (string.IsNullOrEmpty(cpuId)) //If no ProcessorID, use Name
                {
                    cpuId = Identifier("Win32_Processor", "Name");
                    if (string.IsNullOrEmpty(cpuId)) //If no Name, use Manufacturer
                    {
                        cpuId = Identifier("Win32_Processor", "Manufacturer");
                    }
                    //Add clock speed
                    cpuId += Identifier("Win32_Processor", "MaxClockSpeed");
                }
            }
            return cpuId;
        }

        private static string BaseId()
        {
            string baseId = Identifier("Win32_BaseBoard", "Model");
            string baseId2 = Identifier("Win32_BaseBoard", "Manufacturer");
            string baseId3 = Identifier("Win32_BaseBoard", "Name");
            string baseId4 = Identifier("Win32_BaseBoard", "SerialNumber");
            // The four baseboard values are joined with no separator.
            return baseId + baseId2 + baseId3 + baseId4;
        }

        private static string DiskId()
        {
            string diskId = Identifier("Win32_DiskDrive", "Model");
            string diskId2 = Identifier("Win32_DiskDrive", "Manufacturer");
            string diskId3 = Identifier("Win32_DiskDrive", "Signature");
            string diskId4 = Identifier("Win32_DiskDrive", "TotalHeads");
            return diskId + diskId2 + diskId3 + diskId4;
        }

        private static string BiosId()
        {
            return Identifier("Win32_BIOS", "Manufacturer")
            + Identifier("Win32_BIOS", "IdentificationCode")
            + Identifier("Win32_BIOS", "SerialNumber");
        }

        private static string MacId()
        {
            // Takes the MAC address of the first adapter whose IPEnabled property reads "True".
            return Identifier("Win32_NetworkAdapterConfiguration", "MACAddress", "IPEnabled");
        }
        #endregion
    }
}
