/*
 * Keeps paints grouped into numbered paint sets and hands out paint IDs from a block of 100 per
 * set, so set 3 owns IDs 300 to 399. _2xPaintManager holds one set's paints. Adding a paint copies
 * it and fills a negative ID with the first free ID in the block. Setting PaintSetID renumbers the
 * paints already in the list by their position. _2xPaintSetManager holds the sets and gives out
 * set IDs 0 to 99, renumbering a set's paints when it assigns the set a new ID. Both classes carry
 * XmlElement attributes for XML storage.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace caDiy3D
{
    [Serializable]
    public class _2xPaintManager
    {
        /// <summary>
        /// Size of each set's paint ID block: set N owns N*100 up to N*100+99.
        /// </summary>
        private const int MAX_PAINT_LOCAL_ID = 100;
        /// <summary>
        /// ResetPaintID leaves paint IDs unchanged when the set ID equals this value.
        /// </summary>
        private const int USINGPAINTSETID = 500;

        private List<_2xPaintings> m_PaintList;
        private int m_PaintSetID;

        /// <summary>
        /// The setter replaces the list object itself, so later adds go into whatever list was
        /// assigned.
        /// </summary>
        [XmlElement("Paint")]
        public List<_2xPaintings> PaintList
        {
            get { return m_PaintList; }
            set { m_PaintList = value; }
        }
        [XmlElement("PaintSetID")]
        public int PaintSetID
        {
            get { return m_PaintSetID; }
            set
            {
                m_PaintSetID = value;
                // Renumbering runs on every assignment, including the one in the copy constructor
                // and in _2xPaintSetManager.AddPaintSet.
                ResetPaintID();
            }
        }
        [XmlElement("PaintSetName")]
        public string PaintSetName { get; set; }

         public _2xPaintManager()
        {
            this.m_PaintList = new List<_2xPaintings>();
        }
        /// <summary>
        /// Paints are copied, so the renumbering by the PaintSetID setter below leaves the source
        /// set's paints and IDs alone.
        /// </summary>
        public _2xPaintManager(_2xPaintManager paintManager)
        {
            this.m_PaintList = new List<_2xPaintings>();
            foreach (_2xPaintings paint in paintManager.PaintList)
            {
                this.m_PaintList.Add(new _2xPaintings(paint));
            }
            // The set ID is assigned after the paints are copied, so its setter renumbers the
            // copies by position; a source set 3 holding IDs 300, 305 and 310 gives copies 300,
            // 301 and 302.
            this.PaintSetID = paintManager.PaintSetID;
            this.PaintSetName = paintManager.PaintSetName;
        }

        public void Clear()
        {
            this.m_PaintList.Clear();
        }

        /// <summary>
        /// Returns the lowest ID in this set's block not used by any paint in the list, or -1 when
        /// all 100 are taken. With set 2 holding IDs 200, 201 and 203, the result is 202.
        /// </summary>
        public int GenaratePaintID()
        {
            int id = -1;
            int start = this.PaintSetID * MAX_PAINT_LOCAL_ID;
            int end = (this.PaintSetID + 1) * MAX_PAINT_LOCAL_ID;

            for (int i = start; i < end; i++)
            {
                bool isExist = false;
                foreach (_2xPaintings paint in this.m_PaintList)
                {
                    if (paint.PaintID == i)
                    {
                        isExist = true;
                        break;
                    }
                }
                if (isExist == false)
                {
                    id = i;
                    break;
                }
            }
            return id;
        }
        public void ResetPaintID()
        {
            // A negative set ID means no ID has been assigned yet, and there is no block to number
            // into.
            if (this.m_PaintSetID < 0)
            {
                return;
            }
            if (this.m_PaintSetID == USINGPAINTSETID)
            {
                return;
            }
            // IDs follow list order. Set 4 with three paints gives 400, 401 and 402. A 101st paint
            // would get 500, which lies in the next set's block.
            int i = 0;
            foreach (_2xPaintings paint in this.m_PaintList)
            {
                paint.PaintID = this.m_PaintSetID * MAX_PAINT_LOCAL_ID + i;
                i++;
            }
        }
        /// <summary>
        /// Stores a copy, not the caller's object, and returns that copy so the caller can work
        /// with the stored paint. A non-negative incoming ID is kept as it is, even when it is
        /// outside this block or already used.
        /// </summary>
        public _2xPaintings AddPaint(_2xPaintings paint)
        {
            _2xPaintings addPaint = new _2xPaintings(paint);
            if (addPaint.PaintID < 0)
            {
                addPaint.PaintID = this.GenaratePaintID();
                if (addPaint.PaintID < 0)
                {
                    // No free ID: the copy is returned with PaintID -1 and is not added, which is
                    // how a caller can tell the add failed.
                    return addPaint;
                }
            }

            this.m_PaintList.Add(addPaint);

            return addPaint;
        }
        public void AddPaintList(_2xPaintManager paintSet)
        {
            foreach (_2xPaintings paint in paintSet.PaintList)
            {
                // The ID is cleared on a copy, so each added paint gets a fresh ID in this set's
                // block and the source set keeps its IDs.
                _2xPaintings addPaint = new _2xPaintings(paint);
                addPaint.PaintID = -1;
                this.AddPaint(addPaint);
            }
        }
        /// <summary>
        /// Creates a default paint with a generated ID and stores that same instance. Unlike
        /// AddPaint, it is added even when no ID was free and PaintID stays -1.
        /// </summary>
        public _2xPaintings NewPaint()
        {
            _2xPaintings newPaint = new _2xPaintings();
            newPaint.PaintID = this.GenaratePaintID();
            if (this.m_PaintList != null)
            {
                this.m_PaintList.Add(newPaint);  
            }
            return newPaint;
        }

        public void RemovePaint(_2xPaintings paint)
        {
            if (this.m_PaintList != null)
            {
                this.m_PaintList.Remove(paint);
            }
        }
        /// <summary>
        /// Moves the paint one place toward the front of the list. It does nothing when the paint
        /// is already first.
        /// </summary>
        public void ExchangePrevPaint(_2xPaintings paint)
        {
            if (this.m_PaintList != null)
            {
                int index = this.m_PaintList.IndexOf(paint);
                if (index == 0)
                {
                    return;
                }
                index--;
                this.m_PaintList.Remove(paint);
                this.m_PaintList.Insert(index, paint);
            }
        }
        /// <summary>
        /// Moves the paint one place toward the end of the list. It does nothing when the paint is
        /// already last.
        /// </summary>
        public void ExchangeNextPaint(_2xPaintings paint)
        {
            if (this.m_PaintList != null)
            {
                int index = this.m_PaintList.IndexOf(paint);
                if (index >= this.m_PaintList.Count - 1)
                {
                    return;
                }
                index++;
                this.m_PaintList.Remove(paint);
                this.m_PaintList.Insert(index, paint);
            }
        }

        /// <summary>
        /// Clears the caller's list, then fills it with paint names in list order, so indexes match
        /// GetPaint.
        /// </summary>
        public void GetPaintList(ref List<string> list)
        {
            list.Clear();
            foreach (_2xPaintings paint in this.m_PaintList)
            {
                list.Add(paint.PaintName);
            }
        }
        /// <summary>
        /// Returns 0 when obj is null or not a paint, and -1 when it is a paint that is not in this
        /// set.
        /// </summary>
        public int GetIndex(object obj)
        {
            _2xPaintings paint = obj as _2xPaintings;
            int index = 0;
            if (paint != null)
            {            
                index = this.m_PaintList.IndexOf(paint);
            }
            return index;
        }

        /// <summary>
        /// Out-of-range indexes, negative or at least Count, return null instead of throwing.
        /// </summary>
        public _2xPaintings GetPaint(int index)
        {
            if (index < 0)
            {
                return null;
            }
            if (index >= this.m_PaintList.Count)
            {
                return null;
            }
            return this.m_PaintList[index];
        }

        /// <summary>
        /// Collects each non-empty maker once, in the order first seen. Makers "A", "", "B", "A"
        /// give the list "A", "B".
        /// </summary>
        public void GetMakerList(ref List<string> list)
        {
            list.Clear();
            foreach (_2xPaintings paint in this.m_PaintList)
            {
                if (paint.PaintMaker.Length > 0)
                {
                    bool isExistMaker = false;
                    foreach (string maker in list)
                    {
                        if (maker == paint.PaintMaker)
                        {
                            isExistMaker = true;
                            break;
                        }
                    }
                    if (!isExistMaker)
                    {
                        list.Add(paint.PaintMaker);
                    }
                }
            }
        }

        public override string ToString()
        {
            return this.PaintSetName;
        }
        
        /// <summary>
        /// Linear search that returns the first paint with the given ID, or null.
        /// </summary>
        public _2xPaintings SearchPaintOnPaintid(int paintid)
        {
            foreach (_2xPaintings paint in this.m_PaintList)
            {
                if (paint.PaintID == paintid)
                {
                    return paint;
                }
            }
        return null;
        }

        /// <summary>
        /// Finds the first paint whose ID is previd. A non-null chgpaintdata replaces that slot
        /// with the given object itself, not a copy. A non-null detail list is then assigned to
        /// whatever paint now sits in the slot. It returns true in every case, including when no
        /// paint matched.
        /// </summary>
        public bool ChangePaint(int previd, _2xPaintings chgpaintdata, List<_2xPaintDetail> chgdetaildatas)
        {
            for (int cnt = 0; cnt < this.m_PaintList.Count; cnt++)
            {
                if (this.m_PaintList[cnt].PaintID == previd)
                {
                    if (chgpaintdata != null)
                    {
                        this.m_PaintList[cnt] = chgpaintdata;
                    }
                    if (chgdetaildatas == null)
                    {
                        break;
                    }
                    this.m_PaintList[cnt].Details = chgdetaildatas;
                    break;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns true when any paint matches the given one on ID, name and color together; other
        /// fields are not compared.
        /// </summary>
        public bool SearchMatchPaint(_2xPaintings paint)
        {
            bool   matchproperty = false;

            if (this.m_PaintList.Count > 0)
            {
                foreach (_2xPaintings p in this.m_PaintList)
                {
                    if ((p.PaintID == paint.PaintID) && (p.PaintName == paint.PaintName) &&
                        (p.PaintColor == paint.PaintColor))
                    {                         
                        matchproperty = true;
                    }
                }
            }
            return matchproperty;
        }
    }

    [Serializable]
    public class _2xPaintSetManager
    {
        /// <summary>
        /// Set IDs run from 0 to 99, so paint IDs across all sets span 0 to 9999.
        /// </summary>
        public const int MAX_PAINT_SET_ID = 100;

        private List<_2xPaintManager> m_PaintSetList;

        [XmlElement("PaintSet")]
        public List<_2xPaintManager> PaintSetList
        {
            get { return m_PaintSetList; }
            set { m_PaintSetList = value; }
        }

        public _2xPaintSetManager()
        {
            this.m_PaintSetList = new List<_2xPaintManager>();
        }

        /// <summary>
        /// Renames only the first set with the given ID; an unknown ID changes nothing.
        /// </summary>
        public void ChangePaintSetName(int setID, string setName)
        {
            foreach (_2xPaintManager paintSet in this.m_PaintSetList)
            {
                if (paintSet.PaintSetID == setID)
                {
                    paintSet.PaintSetName = setName;
                    break;
                }
            }
        }

        /// <summary>
        /// Returns the smallest set ID from 0 to 99 not used by any set, or -1 when all 100 are in
        /// use.
        /// </summary>
        public int GetNewPaintSetID()
        {
            int id = -1;
            for (int i=0; i<MAX_PAINT_SET_ID; i++)
            {            
                bool isExist = false;
                foreach (_2xPaintManager paintSet in this.m_PaintSetList)
                {
                    if (paintSet.PaintSetID == i)
                    {
                        isExist = true;
                        break;
                    }
                }
                if (isExist == false)
                {
                    id = i;
                    break;
                }
            }
            return id;
        }

        /// <summary>
        /// Adds the caller's object itself, not a copy. When newID is true or the set has a
        /// negative ID, a fresh ID is assigned through the PaintSetID setter, which also renumbers
        /// the set's paints. Otherwise the existing ID is kept even if another set already uses it.
        /// </summary>
        public bool AddPaintSet(_2xPaintManager paintSet, bool newID = false)
        {            
            if ((newID == true) || (paintSet.PaintSetID < 0))
            {
                paintSet.PaintSetID = this.GetNewPaintSetID();
                if (paintSet.PaintSetID == -1)
                {
                    // The setter stored -1, and ResetPaintID skips negative IDs, so the paints
                    // keep their old IDs and the set is not added.
                    return false;
                }
            }
            this.m_PaintSetList.Add(paintSet);
            return true;
        }

        /// <summary>
        /// isExistSetID reports whether any set shares the ID. The return value is true only when a
        /// set with that ID also has the same name, and the scan goes on past ID matches whose
        /// names differ.
        /// </summary>
        public bool SerchPaintSet(_2xPaintManager paintSet, out bool isExistSetID)
        {
            bool isExist = false;
            isExistSetID = false;
            foreach (_2xPaintManager tempPaintSet in this.m_PaintSetList)
            {
                if (tempPaintSet.PaintSetID == paintSet.PaintSetID)
                {
                    isExistSetID = true;
                    if (tempPaintSet.PaintSetName == paintSet.PaintSetName)
                    {
                        isExist = true;
                        break;
                    }
                }
            }
            return isExist;
        }

        public _2xPaintManager GetPaintSet(int paintSetID)
        {
            _2xPaintManager paintSetForReturn = null;
            foreach (_2xPaintManager paintSet in this.m_PaintSetList)
            {
                if (paintSet.PaintSetID == paintSetID)
                {
                    paintSetForReturn = paintSet;
                    break;
                }
            }
            return paintSetForReturn;
        }

        /// <summary>
        /// Removes only the first set with the ID. The break right after Remove is required,
        /// because continuing a foreach over a list that was just changed throws.
        /// </summary>
        public void DeletePaintSet(int paintSetID)
        {
            foreach (_2xPaintManager paintSet in this.m_PaintSetList)
            {
                if (paintSet.PaintSetID == paintSetID)
                {
                    this.m_PaintSetList.Remove(paintSet);
                    break;
                }
            }
        }
     }
}
