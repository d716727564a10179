/*
 * Wraps a List<IRGBDev> behind the COM collection interface and walks it with a hand-written,
 * index-based enumerator. The enumerator keeps a reference to the collection and reads Count and
 * the indexer on each MoveNext, so it does no version check and sees later changes. Contains, Add,
 * Clear, CopyTo, IsReadOnly and Remove are public on the class only; with ClassInterfaceType.None,
 * COM callers see just the interface members.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Collections;


namespace RGBFI
{
    class RGBDevEnumerator : IEnumerator<IRGBDev>
    {
        RGBDevCollection rgbColl;
        int curIndex;
        IRGBDev curIRgb;
        public IRGBDev Current
        {
            get { return curIRgb; }
        }
        object IEnumerator.Current
        {
            get { return Current; }
        }
        public RGBDevEnumerator(RGBDevCollection _coll)
        {
            rgbColl = _coll;
            // Starts one before the first item so the first MoveNext lands on index 0.
            curIndex = -1;
            curIRgb = null;
        }
        public bool MoveNext()
        {
            // Pre-increment: an empty collection makes the first call compare 0 >= 0 and return
            // false.
            if (++curIndex >= rgbColl.Count) return false;
            else
            {
                curIRgb = rgbColl[curIndex];
                return true;
            }
        }
        public void Reset()
        {
            // Only the index is reset; Current keeps the last item until the next MoveNext.
            curIndex = -1;
        }
        void IDisposable.Dispose() { }
    }

    [ClassInterface(ClassInterfaceType.None)]
    [Guid("C57CDCB0-7DA2-4C32-AD1F-40A7B8620291")]
    public class RGBDevCollection:IRGBDevCollection
    {
        private List<IRGBDev> innerCol;
        public int Count { get { return innerCol.Count; } }

        public IEnumerator<IRGBDev> GetEnumerator()
        {
            return new RGBDevEnumerator(this);
        }

        private System.Collections.IEnumerator GetEnumerator1()
        {
            return GetEnumerator();
        }
        /// <summary>
        /// The non-generic path goes through GetEnumerator1 to the same generic enumerator.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator1();
        }

        public RGBDevCollection()
        {
            innerCol = new List<IRGBDev>();
        }
        public IRGBDev this[int index]  
        {  
            get {  
                // An out-of-range index throws ArgumentOutOfRangeException from the list.
                return innerCol[index];  
            }  
            set  
            {  
                innerCol[index] = value;  
            }  
        }

        public bool Contains(IRGBDev item)
        {
            // Matches with the items' Equals, which is reference equality unless the device type
            // overrides it.
            return innerCol.Contains(item);
        }
        public void Add(IRGBDev item)
        {
            innerCol.Add(item);
        }
        public void Clear()
        {
            innerCol.Clear();
        }

        /// <summary>
        /// No argument checks: a null array throws NullReferenceException, and a short array throws
        /// IndexOutOfRangeException; for example, 3 items at aryIndex 1 need a length of at least
        /// 4.
        /// </summary>
        public void CopyTo(IRGBDev[] array, int aryIndex)
        {
            for (int i = 0; i < innerCol.Count; i++)
            {
                array[i + aryIndex] = innerCol[i];
            }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Remove(IRGBDev item)
        {
            return innerCol.Remove(item);
        }
    }
}
