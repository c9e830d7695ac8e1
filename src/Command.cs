namespace BRITETO.Printer
{
	/// <summary>
	/// The commands that BasePrinter sends: the protocol byte (ESC, or '~' for TSC), 'G' to get or
	/// 'S' to set, and the setting, which a get and its set share.
	/// </summary>
	public static class Command
	{
		public static readonly byte[] Get_FriendlyName = { 0x1B, (byte)'G', (byte)'N' };
		public static readonly byte[] Set_FriendlyName = { 0x1B, (byte)'S', (byte)'N' };
		public static readonly byte[] Get_Prod_Code = { 0x1B, (byte)'G', (byte)'P' };
		public static readonly byte[] Set_Prod_Code = { 0x1B, (byte)'S', (byte)'P' };
		public static readonly byte[] Get_Alias_Name_TSC = { (byte)'~', (byte)'G', (byte)'A' };
		public static readonly byte[] Set_Alias_Name_TSC = { (byte)'~', (byte)'S', (byte)'A' };
		public static readonly byte[] Get_Manufacturer_TSC = { (byte)'~', (byte)'G', (byte)'M' };
		public static readonly byte[] Set_Manufacturer_TSC = { (byte)'~', (byte)'S', (byte)'M' };
	}
}
