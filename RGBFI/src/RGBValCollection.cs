/*
 * Keeps colours in a List<IRGBVal> and exposes them through the COM collection interface. Contains
 * and Remove compare the R, G and B values instead of object identity, so two separate RGBVal
 * objects with equal channels count as the same item. Enumeration goes through RGBValEnumerator,
 * which indexes back into the live list instead of a snapshot.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace RGBFI
{
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("FD85E1C0-DFCF-4011-8638-B3DDEFAA3FF9")]
    public class RGBValCollection:IRGBValCollection
    {
        private List<IRGBVal> innerCol;
        public int Count { get { return innerCol.Count; } }
        public bool IsReadOnly
        {get {return false;}}
        public RGBValCollection()
        {
            innerCol = new List<IRGBVal>();
        }
        public IEnumerator<IRGBVal> GetEnumerator()
        {
            return new RGBValEnumerator(this);
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return new RGBValEnumerator(this);
        }
        public IRGBVal this[int index]  
        {  
            get {  
                return innerCol[index];  
            }  
            set  
            {  
                innerCol[index] = value;  
            }  
        }

        public bool Contains(IRGBVal item)
        {
            foreach(IRGBVal e in innerCol)
            {
                // A null item, or a null entry met before a match, throws NullReferenceException
                // here.
                if (e.R == item.R && e.G == item.G && e.B == item.B)
                    return true;
            }
            return false;
        }
        public void Add(IRGBVal item)
        {
            innerCol.Add(item);
        }
        public void Clear()
        {
            if(innerCol.Count>0)
                innerCol.Clear();
        }

        public void CopyTo(IRGBVal[] array, int arrayIndex)
        {
            // The checks follow the ICollection<T>.CopyTo rules; for example, 3 items at
            // arrayIndex 2 need an array length of at least 5, or ArgumentException is thrown.
            if(array == null)
                throw new ArgumentNullException("The array cannot be null.");
            if(arrayIndex<0)
                throw new ArgumentOutOfRangeException("The starting array index cannot be negative.");
            if(Count > array.Length-arrayIndex)
                throw new ArgumentException("The destination array has fewer elements than the collection.");
            for (int i = 0; i < innerCol.Count; i++)
            {
                array[i + arrayIndex] = innerCol[i];
            }
        }

        public bool Remove(IRGBVal item)
        {
            bool br = false;
            for (int i = 0; i < innerCol.Count; i++)
            {
                IRGBVal e = innerCol[i];
                // Only the first entry matching on all three channels is removed; later duplicates
                // stay, and the break stops the loop before the shifted indices matter.
                if(e.R == item.R && e.G == item.G && e.B == item.B)
                {
                    innerCol.RemoveAt(i);
                    br = true;
                    break;
                }
            }
            return br;
        }
   }

    class RGBValEnumerator : IEnumerator<IRGBVal>
    {
        /// <summary>
        /// A reference to the live collection, so removing items during enumeration can skip one:
        /// removing index 1 while at index 1 moves the next item into slot 1, and the next MoveNext
        /// reads slot 2.
        /// </summary>
        RGBValCollection _colls;
        int curIndex;
        IRGBVal curVal;
        public IRGBVal Current
        {
            get { return curVal; }
        }

        object IEnumerator.Current
        {
            get { return Current; }
        }

        public RGBValEnumerator(RGBValCollection colls)
        {
            _colls = colls;
            // Starts one before the first item so the first MoveNext reads index 0.
            curIndex = -1;
            curVal = null;
        }
        public bool MoveNext()
        {
            // Pre-increment: an empty collection compares 0 >= 0 on the first call and returns
            // false.
            if (++curIndex >= _colls.Count)
            {
                return false;
            }
            else
            {
                curVal = _colls[curIndex];
                return true;
            }
        }
        public void Reset()
        {
            // Only the index is reset; Current still returns the last item until MoveNext runs
            // again.
            curIndex = -1;
        }
        void IDisposable.Dispose() { }
    }


}
