using System;
using System.IO;
using System.Linq;
using System.Management;

namespace BradeRo
{
    /// <summary>
    /// Lists, checks and formats the USB disks through WMI and diskpart, which exist only on
    /// Windows.
    /// </summary>
    class USBManagement
    {
        /// <summary>
        /// The USB disks attached now. A disk with a volume gets its root, such as "E:\", as name;
        /// a disk with none keeps a null name.
        /// </summary>
        public static DriverDatas GetUSBInfo()
        {
            DriverDatas datas = new DriverDatas();
            using (ManagementObjectSearcher disks = new ManagementObjectSearcher("SELECT * FROM Win32_DiskDrive WHERE InterfaceType = 'USB'"))
            {
                foreach (ManagementObject disk in disks.Get())
                {
                    uint index = Convert.ToUInt32(disk["Index"]);
                    string caption = Convert.ToString(disk["Caption"]);
                    ulong size = Convert.ToUInt64(disk["Size"]);
                    string name = null;

                    //Disk -> partitions -> volumes
                    using (ManagementObjectSearcher partitions = new ManagementObjectSearcher("ASSOCIATORS OF {" + disk.Path.RelativePath + "} WHERE AssocClass = Win32_DiskDriveToDiskPartition"))
                    {
                        foreach (ManagementObject partition in partitions.Get())
                        {
                            using (ManagementObjectSearcher volumes = new ManagementObjectSearcher("ASSOCIATORS OF {" + partition.Path.RelativePath + "} WHERE AssocClass = Win32_LogicalDiskToPartition"))
                            {
                                foreach (ManagementObject volume in volumes.Get())
                                {
                                    if (name == null)
                                        name = volume["Name"] + "\\";
                                }
                            }
                        }
                    }

                    if (name != null)
                        datas.add(new DriverData(index, name, caption, size));
                    else
                        datas.add(new DriverData(index, caption, size));
                }
            }
            return datas;
        }

        /// <summary>
        /// True only while the disk with this Win32_DiskDrive Index is attached and is a USB disk.
        /// </summary>
        public static bool CheckUSBInfo(int index)
        {
            using (ManagementObjectSearcher disks = new ManagementObjectSearcher("SELECT Index FROM Win32_DiskDrive WHERE InterfaceType = 'USB' AND Index = " + index))
            {
                return disks.Get().Count > 0;
            }
        }

        /// <summary>
        /// Wipes the disk and makes one FAT32 partition on the first free letter from D to Z,
        /// handed back in EmptyDrive. finished is called when diskpart exits.
        /// </summary>
        public static void FormatUSB(DriverData dd, EventHandler finished, out char EmptyDrive)
        {
            EmptyDrive = '-';
            string[] usedDrives = Environment.GetLogicalDrives();
            for (char letter = 'D'; letter <= 'Z'; letter++)
            {
                if (!usedDrives.Any(drive => char.ToUpper(drive[0]) == letter))
                {
                    EmptyDrive = letter;
                    break;
                }
            }

            string script = Path.GetTempFileName();
            File.WriteAllLines(script, new string[] {
                "select disk " + dd.index,
                "clean",
                "create partition primary",
                "format fs=fat32 quick",
                "assign letter=" + EmptyDrive });

            // A 32-bit process on 64-bit Windows sees SysWOW64 as System32; Sysnative is the real one.
            string system = (Environment.Is64BitOperatingSystem && !Environment.Is64BitProcess) ? "Sysnative" : "System32";
            Functions.ProcessHandle(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), system, "diskpart.exe"), "/s \"" + script + "\"", finished);
        }
    }
}
