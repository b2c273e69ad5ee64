/*
 * Bundles a type code, an object, an index and a vector for snap searches, and pairs a source
 * entry with a destination entry.
 */
namespace caDiy3D
{
    // 探索対象のオブジェクトをセットで保持するクラス
    public class SnapSearchObj
    {
        public SnapSearchObj(int _type, _2xObject _obj, int _index, OpenTK.Vector3 _value)
        {
            this.type = _type;
            this.obj = _obj;
            this.index = _index;
            this.value = _value;
        }

        public int type { get; set; }
        public _2xObject obj { get; set; }
        public int index { get; set; }
        public OpenTK.Vector3 value { get; set; }
    }

    public class SnapSearchPair
    {
        /// <summary>
        /// Both entries start null until assigned.
        /// </summary>
        public SnapSearchPair() { }
        public SnapSearchObj dest_obj { get; set; }
        public SnapSearchObj src_obj { get; set; }

    }
}
