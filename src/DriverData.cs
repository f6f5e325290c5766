/*
 * Holds one drive entry: index, caption, size in bytes, an optional name, and a display label
 * built once at construction from the caption and the size in gigabytes.
 */
using System;
using System.Windows.Forms;

namespace BradeRo
{
    public class DriverData
    {
        public DriverData(uint index,string caption,ulong size )
        {
            this.index = index;
            this.caption = caption;
            this.size = size;

            this.label = dataLabel(caption, sizeToString(size));
        }

        public DriverData(uint index, string name, string caption, ulong size)
        {
            this.index = index;
            this.name = name;
            this.caption = caption;
            this.size = size;

            this.label = dataLabel(caption, sizeToString(size));
        }

        private string dataLabel(string caption, string size)
        {
            return caption + " " + size;
        }

        private string sizeToString(ulong size)
        {
            // Divides bytes by 2^30 and rounds to one decimal, e.g. 1610612736 bytes gives 1.5GB.
            return Math.Round((double)size / 1073741824, 1).ToString() + "GB";
        }

        public uint index { get; set;}
        public string caption { get; set; }
        public ulong size { get; set; }
        /// <summary>
        /// Not recomputed when caption or size are set later.
        /// </summary>
        public string label { get; set; }
        public string name { get; set; }
    }
}
