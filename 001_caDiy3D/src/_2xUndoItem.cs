/*
 * Holds one snapshot of a scene: cloned copies of every scene object, with the selected copies
 * also listed in a second list. Push copies live objects into the snapshot, Pop clones the
 * snapshot back into the caller's live lists, and Clear releases the GL resources of the held
 * copies. A selected copy is the same instance in both lists, so reference comparison can find the
 * selection again.
 */
using System.Collections.Generic;

namespace caDiy3D
{
    internal class _2xUndoItem
    {
        private List<_2xObject> SceneModels;
        private List<_2xObject> SelectModels;

        public _2xUndoItem()
        {
            SceneModels = new List<_2xObject>();
            SelectModels = new List<_2xObject>();
        }

        /// <summary>
        /// Copies another snapshot through Push. Its select entries are the same instances as its
        /// scene entries, so reference comparison still finds them.
        /// </summary>
        public _2xUndoItem(_2xUndoItem item)
        {
            SceneModels = new List<_2xObject>();
            SelectModels = new List<_2xObject>();

            Push(item.SceneModels, item.SelectModels);
        }

        public void Clear()
        {
            foreach (_2xObject model in SceneModels)
            {
                model.FinalizeGL();
                if (model.PartsName != null)
                {
                    model.PartsName.FinalizeGL();
                }
            }

            foreach (_2xObject model in SelectModels)
            {
                model.FinalizeGL();
                if (model.PartsName != null)
                {
                    model.PartsName.FinalizeGL();
                }
            }

            SceneModels.Clear();
            SelectModels.Clear();
        }

        public void Push(List<_2xObject> scene, List<_2xObject> select)
        {
            // Earlier copies are released first, so a second push into the same item keeps only
            // the latest state.
            Clear();

            _2xObject model = null;
            foreach (_2xObject ptr in scene)
            {
                // モデルの情報をセット
                ptr.Clone(ref model);
                // The copy is given the UniqueID of the object it came from.
                model.UniqueID = ptr.UniqueID;

                foreach (_2xObject sel_ptr in select)
                {
                    // Selection is matched by reference, and a matched copy is added to both
                    // lists.
                    if (ptr == sel_ptr)
                    {
                        SelectModels.Add(model);
                    }
                }
                SceneModels.Add(model);
            }
        }

        /// <summary>
        /// Replaces the caller's live lists. Their objects release GL resources first, then fresh
        /// clones of the snapshot are added, so the stored copies stay intact for later pops.
        /// </summary>
        public void Pop(List<_2xObject> scene, List<_2xObject> select)
        {
            _2xObject model;
            foreach (_2xObject ptr in scene)
            {
                ptr.FinalizeGL();
                if (ptr.PartsName != null)
                {
                    ptr.PartsName.FinalizeGL();
                }
            }

            foreach (_2xObject ptr in select)
            {
                ptr.FinalizeGL();
                if (ptr.PartsName != null)
                {
                    ptr.PartsName.FinalizeGL();
                }
            }

            scene.Clear();
            select.Clear();


            model = null;

            foreach (_2xObject ptr in SceneModels)
            {
                // モデルの情報をセット

                ptr.Clone(ref model);
                model.UniqueID = ptr.UniqueID;
                if (model.PartsName != null)
                {
                    model.PartsName.ResetText();
                }
                foreach (_2xObject sel_ptr in SelectModels)
                {
                    if (ptr == sel_ptr)
                    {
                        model.Selected = true;
                        select.Add(model);
                    }
                }
                scene.Add(model);
            }
        }
    }
}
