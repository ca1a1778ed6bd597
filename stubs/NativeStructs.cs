// Stand-in for the native side: the native structs, declared as C++/CLI shows native types. The
// wrapper reaches their bytes by offset.
namespace GalleRex.FA.PLC {

	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 6114)]
	internal struct _ST_CONNECTION_INFO {
	}

	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 522)]
	internal struct _ST_UPDATELIBPOU_ERROR {
	}

	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 48)]
	internal struct ST_PRODUCT_INFO {
	}
}
