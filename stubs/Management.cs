// 替代品：Windows 上的 WMI（System.Management）在 Mono 下没有实现。
// 这里只有程序调用到的成员：Win32_DiskDrive 为系统报告了型号（/sys/block/*/device/model）的每块硬盘给出一个对象，
// 没有硬盘报告型号时一个也没有。
using System;
using System.Collections.Generic;
using System.IO;

namespace System.Management
{
    public class ManagementClass
    {
        // 只有 Win32_DiskDrive 一类
        public ManagementClass(String path)
        {
        }

        public ManagementObjectCollection GetInstances()
        {
            ManagementObjectCollection moc = new ManagementObjectCollection();
            String[] disks = Directory.GetDirectories("/sys/block");
            Array.Sort(disks);
            foreach (String disk in disks)
            {
                String modelPath = Path.Combine(disk, "device/model");
                if (File.Exists(modelPath))
                {
                    ManagementObject mo = new ManagementObject();
                    // Only Model is filled in, so reading any other Win32_DiskDrive property here
                    // throws KeyNotFoundException, whereas WMI exposes every property of the
                    // class.
                    mo.Properties["Model"] = new PropertyData { Value = File.ReadAllText(modelPath).Trim() };
                    moc.Add(mo);
                }
            }
            return moc;
        }
    }

    public class ManagementObjectCollection : List<ManagementObject>
    {
    }

    public class ManagementObject
    {
        public Dictionary<String, PropertyData> Properties = new Dictionary<String, PropertyData>();
    }

    public class PropertyData
    {
        public Object Value;
    }
}
