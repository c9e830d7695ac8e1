using System;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BRITETO.Printer;
using BRITETO.Printer.FunctionSimple;
using BRITETO.Printer.Stub;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The dialog as its own code builds it, on a BasePrinter connected to the stand-in printer.
/// </summary>
public class DialogTests : IDisposable
{
	/// <summary>
	/// The connection that connect wraps; closing it makes the dialog's next printer call fail.
	/// </summary>
	private readonly TcpClient client;
	private readonly FormSetingIDSN_Dealer form = new FormSetingIDSN_Dealer();

	public DialogTests()
	{
		// Port 0 lets the system pick a free port, which is read back from LocalEndpoint below.
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		// Serve never returns, so it runs on a background thread that won't keep the test process
		// alive.
		new Thread(() => new PrinterStub().Serve(listener)) { IsBackground = true }.Start();
		client = new TcpClient("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
		// The form must be shown, because a control on a hidden form always reports Visible as
		// false.
		form.Show();
	}

	public void Dispose()
	{
		form.Dispose();
		client.Close();
	}

	private BasePrinter connect(bool isTSC)
	{
		// Each test builds at most one printer over the same stream.
		BasePrinter printer = new BasePrinter(client.GetStream(), "MPTEII", isTSC);
		form.SetPrinter(printer);
		return printer;
	}

	private T find<T>(string name) where T : Control
	{
		// Searches nested containers too; an unknown name throws IndexOutOfRangeException and
		// fails the test.
		return (T)form.Controls.Find(name, true)[0];
	}

	/// <summary>
	/// Clicks the button and returns the text of the last message box it shows, or null.
	/// </summary>
	private string click(string button)
	{
		string message = null;
		using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 })
		{
			// PerformClick blocks in the message box's modal loop, which still dispatches timer
			// ticks. Each tick takes the first open form other than the dialog, reads its
			// non-public msgbox_text field and closes it, so PerformClick can return. A later box
			// overwrites message.
			timer.Tick += (s, e) =>
			{
				foreach (Form box in Application.OpenForms)
				{
					if (box != form)
					{
						message = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
						box.Close();
						break;
					}
				}
			};
			timer.Start();
			find<Button>(button).PerformClick();
		}
		// Stays null if no box appeared.
		return message;
	}

	[Fact]
	public void OpensWithItsTextsFromTheResources()
	{
		Assert.Equal("Printer name and factory info", form.Text);
		Assert.Equal("Printer name", find<Label>("labPrintName").Text);
		Assert.Equal("Write", find<Button>("btnWrite").Text);
	}

	[Fact]
	public void WriteWithAnEmptyNameShowsNoEmptyAndCallsNoPrinter()
	{
		BasePrinter printer = connect(false);
		find<TextBox>("txtFactoryInfo").Text = "P-58";
		Assert.Equal("printerName cannot be empty!", click("btnWrite"));
		Assert.Equal("", printer.GetPrinterAnyInfo(Command.Get_Prod_Code));
	}

	[Fact]
	public void ACheckedValueOver32CharactersAfterTrimmingShowsTooLong()
	{
		connect(false);
		// Trimmed, the name is exactly 32 characters and passes, so the 33-character factory info
		// is the one reported.
		find<TextBox>("txtPrinterName").Text = "  " + new string('A', 32) + "  ";
		find<TextBox>("txtFactoryInfo").Text = new string('B', 33);
		Assert.Equal("factoryInfo is longer than 32！", click("btnWrite"));
	}

	[Fact]
	public void AnUncheckedFieldIsNotChecked()
	{
		connect(false);
		// Cleared, the box skips the check on the name, which is empty by default.
		find<CheckBox>("checkPrinterName").Checked = false;
		find<TextBox>("txtFactoryInfo").Text = "P-58";
		Assert.Equal("Command is Send.", click("btnWrite"));
	}

	[Fact]
	public void IsDealerFalseHidesWrite()
	{
		form.IsDealer = false;
		Assert.False(find<Button>("btnWrite").Visible);
	}

	[Fact]
	public void CloseClosesTheDialog()
	{
		// The form is then disposed, and Dispose disposing it again does nothing.
		click("btnClose");
		Assert.True(form.IsDisposed);
	}

	[Fact]
	public void ReadOnAnEscPrinterFillsOnlyTheCheckedFields()
	{
		BasePrinter printer = connect(false);
		printer.SetDeviceAnyInfo("Shop printer", Command.Set_FriendlyName);
		printer.SetDeviceAnyInfo("P-58", Command.Set_Prod_Code);
		find<CheckBox>("checkFactoryInfo").Checked = false;
		find<TextBox>("txtFactoryInfo").Text = "kept";
		find<Button>("btnRead").PerformClick();
		Assert.Equal("Shop printer", find<TextBox>("txtPrinterName").Text);
		Assert.Equal("kept", find<TextBox>("txtFactoryInfo").Text);
	}

	[Fact]
	public void ReadOnATscPrinterUsesTheTscCommands()
	{
		BasePrinter printer = connect(true);
		printer.SetDeviceAnyInfoTSC("Label printer", Command.Set_Alias_Name_TSC, 14);
		printer.SetDeviceAnyInfoTSC("Maker", Command.Set_Manufacturer_TSC, 14);
		find<Button>("btnRead").PerformClick();
		Assert.Equal("Label printer", find<TextBox>("txtPrinterName").Text);
		Assert.Equal("Maker", find<TextBox>("txtFactoryInfo").Text);
	}

	[Fact]
	public void WriteOnAnEscPrinterStoresBothValues()
	{
		BasePrinter printer = connect(false);
		find<TextBox>("txtPrinterName").Text = " Shop printer ";
		find<TextBox>("txtFactoryInfo").Text = "P-58";
		Assert.Equal("Command is Send.", click("btnWrite"));
		// The spaces around the name were trimmed before sending.
		Assert.Equal("Shop printer", printer.GetPrinterAnyInfo(Command.Get_FriendlyName));
		Assert.Equal("P-58", printer.GetPrinterAnyInfo(Command.Get_Prod_Code));
	}

	[Fact]
	public void WriteOnATscPrinterStoresTheValuesThroughThe14ByteField()
	{
		BasePrinter printer = connect(true);
		find<TextBox>("txtPrinterName").Text = "Warehouse label printer";
		find<TextBox>("txtFactoryInfo").Text = "Maker";
		Assert.Equal("Command is Send.", click("btnWrite"));
		Assert.Equal("Warehouse labe", printer.GetPrinterAnyInfo(Command.Get_Alias_Name_TSC));
		Assert.Equal("Maker", printer.GetPrinterAnyInfo(Command.Get_Manufacturer_TSC));
	}

	[Fact]
	public void AWriteWhoseConnectionHasFailedShowsTheError()
	{
		connect(false);
		// This disposes the stream the printer writes to, so the write throws
		// ObjectDisposedException, and the dialog shows its message.
		client.Close();
		find<TextBox>("txtPrinterName").Text = "Shop printer";
		Assert.StartsWith("Cannot access a disposed object", click("btnWrite"));
	}
}
