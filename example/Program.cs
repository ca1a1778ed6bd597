/*
 * Creates a project at the path in the first command-line argument, prints the names of the PLC
 * series and of the types in the project's own series, closes it with saving, then reopens it and
 * prints its type string before destroying the factory's instance. Check reports whether a result
 * equals Success and prints a message when it does not. The 32-byte callID, filled by the create
 * and open calls, names the project to each later call.
 */
using System;
using System.Collections.Generic;
using GalleRex.FA.PLC;

IGXW3OpenIFManaged tool = GXW3OpenIFManagedFactory.Instance.Create();
int returnCode = 0;
bool Check(int result) {
	if (result != (int)ErrorCodes.Success) Console.WriteLine($"failed: {(ErrorCodes)returnCode}");
	return result == (int)ErrorCodes.Success;
}

byte[] callID = new byte[32];
if (Check(tool.CreateNewProject(args[0], "Example", (int)SaveType.SingleProject, (uint)PlcSeries.RCPU, (uint)PlcType.R04, (uint)Language.Ladder, 30, (int)OpenInterfaceMode.Silent, ref callID, ref returnCode))) {
	uint size = 0, plcType = 0, plcSeries = 0;
	var products = new List<ProductInfo>();
	Check(tool.GetPlcSeriesList(callID, 30, ref size, products, ref returnCode));
	Console.WriteLine("series: " + string.Join(", ", products.ConvertAll(product => product.name)));
	Check(tool.GetPlcType(callID, ref plcType, ref plcSeries, ref returnCode));
	products.Clear();
	Check(tool.GetPlcTypeList(callID, plcSeries, 30, ref size, products, ref returnCode));
	Console.WriteLine("types: " + string.Join(", ", products.ConvertAll(product => product.name)));
	Check(tool.CloseProject(callID, (int)CloseOption.Save, ref returnCode));
	bool readOnly = false;
	string typeString = null;
	if (Check(tool.OpenProject(args[0], 30, (int)OpenInterfaceMode.Silent, ref callID, ref readOnly, ref returnCode))) {
		Check(tool.GetPlcTypeString(callID, ref typeString, ref returnCode));
		Console.WriteLine($"reopened, PLC type {typeString}");
		Check(tool.CloseProject(callID, 0, ref returnCode));
	}
}
GXW3OpenIFManagedFactory.Instance.Destroy();
