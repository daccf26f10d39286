/*
 * Keeps a list of ExpainInfo records keyed by their Index field, each with an int array sized by
 * count. Lookups and removals scan the list linearly by that key, while GetMissionInfo reads by
 * list position. Records are structs, so Find and the indexer return copies, and edits to a
 * returned record do not change the stored one; Push stores the record it is given.
 */
namespace Data_Base {
    public struct ExpainInfo {
        public int Index;
        public int count;
        public int[] value;
    
        public void Clear() {
            Index = -1;
            count = 0;
            value = null;
        }

        /// <summary>
        /// Allocates value with count elements, so count must be set first; a negative count
        /// throws.
        /// </summary>
        public void init() {
            value = new int[count];
        }
    }

    public class ExpainInfoTable : System.Collections.Generic.List<ExpainInfo> {
        public ExpainInfoTable() { 
            Reset(); 
        }
    
        /// <summary>
        /// A size of zero or less returns before Clear and keeps existing entries; otherwise the
        /// list is rebuilt with nSize blank records whose Index is -1.
        /// </summary>
        public void Init(int nSize = 0) {
            if (nSize <= 0) {
                return;
            }

            Clear();
            int nCnt = 0;
            for (nCnt = 0; nCnt < nSize; nCnt++) {
                ExpainInfo smi = new ExpainInfo();
                smi.Clear();
                this.Add(smi);
            }
        }
    
        public void Reset() {
            int nCnt = 0;
            for (nCnt = 0; nCnt < this.Count; nCnt++) {
                this[nCnt].Clear();
            }
        }
    
        public void Push() {
            ExpainInfo smi = new ExpainInfo();
            smi.Clear();
            Add(smi);
        }
    
        /// <summary>
        /// Drops entries with the same Index before appending, so pushing a record with Index 5
        /// replaces the stored one and moves it to the end.
        /// </summary>
        public void Push(ExpainInfo mi) {
            Remove(mi.Index);
            Add(mi);
        }
    
        public void Remove(int index) {
            int i = 0;
            for (i = 0; i < this.Count; i++) {
                if (this[i].Index == index) {
                    this.Remove(this[i]);
                }
            }
        }
    
        /// <summary>
        /// A miss returns a blank record with Index -1 and a null value array, so a miss shows as
        /// Index == -1.
        /// </summary>
        public ExpainInfo Find(int index) {
            ExpainInfo blankInfo = new ExpainInfo();
            blankInfo.Clear();
            int i = 0;
            for (i = 0; i < this.Count; i++) {
                if (this[i].Index == index) {
                    return this[i];
                }
            }

            return blankInfo;
        }
    
        /// <summary>
        /// Works as a membership test: it returns the searched key itself when present, otherwise
        /// -1.
        /// </summary>
        public int GetIndex(int index) {
            int i = 0;
            for (i = 0; i < this.Count; i++) {
                if (this[i].Index == index) {
                    return this[i].Index;
                }
            }
            return -1;
        }
    
        public int GetTotal() {
            return this.Count;
        }

        public ExpainInfo GetMissionInfo(int idx) {
            return this[idx];
        }
    }
}
