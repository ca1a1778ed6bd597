// Stand-in for the native side: the C runtime calls and the native class's constructor (aiu) and
// destructor (aiw) that the wrapper was linked against. Not the tool's own code.
namespace GalleRex.FA.PLC {

	internal static unsafe class Module1 {

		internal static void* @new(uint size) {
			return System.Runtime.InteropServices.NativeMemory.AllocZeroed(size);
		}

		internal static void delete(void* memory) {
			System.Runtime.InteropServices.NativeMemory.Free(memory);
		}

		/// <summary>
		/// As the C runtime's: a null source or a count larger than the target clears the target and
		/// returns EINVAL.
		/// </summary>
		internal static int memcpy_s(void* dest, ulong destSize, void* src, ulong count) {
			if (src == null || count > destSize) {
				System.Runtime.InteropServices.NativeMemory.Clear(dest, (nuint)destSize);
				return 22;
			}
			System.Buffer.MemoryCopy(src, dest, destSize, count);
			return 0;
		}

		/// <summary>
		/// Constructs the native object in place: it becomes a new client of the tool.
		/// </summary>
		internal static GXW3OpenIFNative* aiu(GXW3OpenIFNative* native) {
			native->client = ++GXW3OpenIFNative.LastClient;
			return native;
		}

		/// <summary>
		/// Destructs the native object: the projects its client still has open close unsaved.
		/// </summary>
		internal static void aiw(GXW3OpenIFNative* native) {
			native->CloseClient();
		}
	}
}
