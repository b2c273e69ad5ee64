/*
 * Holds one shared float constant in a class that can't be instantiated.
 */
namespace caDiy3D
{
	abstract class MyDefine
	{
		public const float MANI_SIZE = 0.4f;
	}
}
