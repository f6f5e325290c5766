/*
 * Walks a list of drive entries from a position before the first item, with MoveNext advancing an
 * index and Current reading the list at that index.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace BradeRo
{
    public class DriverDataEnum : IEnumerator
    {
        public DriverDataEnum(List<DriverData> list)
        {
            // Keeps the caller's list itself, so later changes to that list show through.
            _DriverData = list;
        }

        public bool MoveNext()
        {
            position++;
            // Past the end the index keeps growing, so further calls stay false until Reset unless
            // the list grows.
            return position < _DriverData.Count;
        }

        public void Reset()
        {
            position = -1;
        }

        object IEnumerator.Current
        {
            get
            {
                return this.Current;
            }
        }

        public DriverData Current
        {
            get
            {
                try
                {
                    return _DriverData[position];
                }
                catch (IndexOutOfRangeException)
                {
                    throw new InvalidOperationException();
                }
            }
        }

        // Enumerators are positioned before the first element
        // until the first MoveNext() call.
        public List<DriverData> _DriverData;
        int position = -1;
    }
}
