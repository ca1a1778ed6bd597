/*
 * Holds one label's properties, mostly as strings, and is the element type of the list that
 * GetLabels takes.
 */
namespace GalleRex.FA.PLC
{
	public struct LabelInfo
	{
		public string name;

		public string dataType;

		public string className;

		public string assignment;

		public string initialValue;

		public string constant;

		public string comment;

		public string remark;

		/// <summary>
		/// accessFromExternalDevice and dataTransferVariable are ints, unlike the string fields
		/// around them.
		/// </summary>
		public int accessFromExternalDevice;

		public int dataTransferVariable;

		public string hardwareNameExtension;
	}
}
