/*
 * Each property looks its key up anew through one shared ResourceManager in the current UI
 * culture; a key missing from the resources gives null, not an exception.
 */
using System.Resources;
namespace BRITETO.Printer.FunctionSimple
{
	/// <summary>
	/// The dialog's texts, read from MyResources.resx.
	/// </summary>
	internal static class MyResources
	{
		private static readonly ResourceManager resourceManager = new ResourceManager(typeof(MyResources));

		internal static string factoryInfo
		{
			get { return resourceManager.GetString("factoryInfo"); }
		}

		internal static string noEmpty
		{
			get { return resourceManager.GetString("noEmpty"); }
		}

		internal static string tooLong
		{
			get { return resourceManager.GetString("tooLong"); }
		}
	}
}
