/*
 * Records, for one selected object, which size operation was applied, the size it had before and
 * its model type, as plain settable values.
 */
namespace caDiy3D
{
	public class MultiSizeChangeObject
	{
		public int ObjectSelectIndex { get; set; }
		public int SizeChangeOperation { get; set; }
		public float ObjectBeforeSize { get; set; }
		public ModelType ObjectType { get; set; }

		public MultiSizeChangeObject(int selectIndex,int operation, float beforeSize,ModelType type)
		{
			this.ObjectSelectIndex = selectIndex;
			this.SizeChangeOperation = operation;
			this.ObjectBeforeSize = beforeSize;
			this.ObjectType = type;
		}
	}
}
