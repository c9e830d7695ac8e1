using System.Net.Sockets;
using System.Windows.Forms;
using BRITETO.Printer;
using BRITETO.Printer.FunctionSimple;
namespace Example
{
	/// <summary>
	/// The host's part: connects to the printer and shows the dealer dialog.
	/// Usage: Example.exe HOST PORT MODEL ESC|TSC
	/// </summary>
	static class Program
	{
		static void Main(string[] args)
		{
			using (TcpClient client = new TcpClient(args[0], int.Parse(args[1])))
			{
				FormSetingIDSN_Dealer form = new FormSetingIDSN_Dealer();
				form.SetPrinter(new BasePrinter(client.GetStream(), args[2], args[3] == "TSC"));
				Application.Run(form);
			}
		}
	}
}
