/*
 * Keeps a bounded history of scene snapshots for undo and redo, where the top of the undo list is
 * the current state. Pop needs at least two entries: it moves the top to the redo list and
 * restores the entry below. The initial state therefore has to be pushed as well, or the first
 * edit cannot be undone. Redo restores the newest redo entry and pushes it back as the new current
 * state. Edited becomes true after Push, Pop or Redo and false after Clear.
 */
using System.Collections.Generic;

namespace caDiy3D
{
    internal class _2xUndoManager
    {
        private List<_2xUndoItem> m_UndoList;
        private List<_2xUndoItem> m_RedoList;

        /// <summary>
        /// Redo sets this just before its own Push so that push keeps the remaining redo entries.
        /// Push resets it afterwards, so any other push clears them.
        /// </summary>
        private bool m_RedoEnabled;

        private bool m_Editing;









        public bool Edited
        {
            get { return m_Editing; }
            set { m_Editing = value; }
        }

        public _2xUndoManager()
        {
            m_UndoList = new List<_2xUndoItem>();
            m_RedoList = new List<_2xUndoItem>();

            m_RedoEnabled = false;

            m_Editing = false;
        }

        public void Push(List<_2xObject> Scene, List<_2xObject> Select)
        {

            // Once more than 20 items exist, the oldest is released before the new one is added,
            // so the list never exceeds 21 entries.
            if (m_UndoList.Count > 20)
            {
                _2xUndoItem temp = m_UndoList[0];
                temp.Clear();
                m_UndoList.Remove(temp);
            }

            m_UndoList.Add(new _2xUndoItem());
            _2xUndoItem it = m_UndoList[m_UndoList.Count - 1];
            it.Push(Scene, Select);

            // A new edit invalidates the redo history, so redo items are released unless this push
            // comes from Redo.
            if (!m_RedoEnabled)
            {
                //Clear all redo objects.
                foreach (_2xUndoItem ptr in m_RedoList)
                {
                    ptr.Clear();
                }
                m_RedoList.Clear();
            }
            m_RedoEnabled = false;

            m_Editing = true;
        }

        public void Pop(List<_2xObject> Scene, List<_2xObject> Select)
        {
            // With one item left there is no earlier state to return to; IsUndoPossible uses the
            // same test.
            if (m_UndoList.Count <= 1)
            {
                return;
            }

            _2xUndoItem it;


            foreach (_2xObject ptr in Scene)
            {
                ptr.FinalizeGL();
                if (ptr.PartsName != null)
                {
                    ptr.PartsName.FinalizeGL();
                }
            }

            foreach (_2xObject ptr in Select)
            {
                ptr.FinalizeGL();
                if (ptr.PartsName != null)
                {
                    ptr.PartsName.FinalizeGL();
                }
            }

            Scene.Clear();
            Select.Clear();


            // Pop up the last object.
            it = m_UndoList[m_UndoList.Count - 1];
            // The state being undone is copied into the redo list before its own copies are
            // released.
            m_RedoList.Add(new _2xUndoItem(it));
            it.Clear();
            m_UndoList.Remove(it);

            // Restore it to the render window.
            m_UndoList[m_UndoList.Count - 1].Pop(Scene, Select);

            m_Editing = true;
        }

        public void Redo(List<_2xObject> Scene, List<_2xObject> Select)
        {
            if (m_RedoList.Count < 1)
            {
                return;
            }

            _2xUndoItem it;


            foreach (_2xObject ptr in Scene)
            {
                ptr.FinalizeGL();
                if (ptr.PartsName != null)
                {
                    ptr.PartsName.FinalizeGL();
                }
            }

            foreach (_2xObject ptr in Select)
            {
                ptr.FinalizeGL();
                if (ptr.PartsName != null)
                {
                    ptr.PartsName.FinalizeGL();
                }
            }

            Scene.Clear();
            Select.Clear();


            // Restore last object.
            it = m_RedoList[m_RedoList.Count - 1];
            // The redo state becomes the live scene first, and then Push snapshots it as the new
            // top of the undo list.
            it.Pop(Scene, Select);
            m_RedoEnabled = true;

            Push(Scene, Select);

            it.Clear();
            m_RedoList.Remove(it);

            m_Editing = true;
        }

        /// <summary>
        /// Releases every snapshot and empties both histories.
        /// </summary>
        public void Clear()
        {
            foreach (_2xUndoItem ptr in m_UndoList)
            {
                ptr.Clear();
            }

            foreach (_2xUndoItem ptr in m_RedoList)
            {
                ptr.Clear();
            }

            m_UndoList.Clear();
            m_RedoList.Clear();

            m_Editing = false;
        }

        public bool IsUndoPossible()
        {
            return (m_UndoList.Count <= 1) ? false : true;
        }

        public bool IsRedoPossible()
        {
            return (m_RedoList.Count == 0) ? false : true;
        }
    }
}
