/*
 * Pairs a ProjectObject with an int errorCode, and is the element type of UpdateLibraryPou's error
 * list.
 */
namespace GalleRex.FA.PLC
{
	public struct UpdateLibPouError
	{
		public ProjectObject projectObject;

		public int errorCode;
	}
}
