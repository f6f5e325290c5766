/*
 * Growable collection of drive entries with a running count, where each enumeration hands out a
 * fresh DriverDataEnum over the same list.
 */
using System.Collections;
using System.Windows.Forms;
using System.Collections.Generic;

namespace BradeRo
{
    class DriverDatas : IEnumerable
    {
        public DriverDatas()
        {
            list = new List<DriverData>();
            itemNum = 0;
        }

        internal void add(DriverData dd)
        {
            list.Add(dd);
            // itemNum counts only the additions made through this method.
            itemNum++;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            // Forwards to the public method, so both routes give the same enumerator type.
            return GetEnumerator();
        }

        public DriverDataEnum GetEnumerator()
        {
            return new DriverDataEnum(list);
        }

        public int itemNum;
        private List<DriverData> list;

        /// <summary>
        /// index must lie in 0..itemNum-1.
        /// </summary>
        internal DriverData itemAt(int index)
        {
            return list[index];
        }
    }
}
