/*
 * Runs a small Windows Forms dialog that reads and writes two device strings, a printer name and
 * factory info, on a printer handed in through SetPrinter. The Read and Write buttons both go to
 * DO, which validates only before a write and then calls DoAction. DoAction uses the printer field
 * and the protocol flag set in SetPrinter, so SetPrinter must be called before any Read or Write.
 * Each field is read or written only while its check box is ticked. The constructor builds the
 * controls first and then loads the localized message fragments that validation uses.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
namespace BRITETO.Printer.FunctionSimple
{
	public class FormSetingIDSN_Dealer : Form
	{
		#region page read value
		/// <summary>
		/// The setter also shows or hides btnWrite, so false leaves only Read and Close on the
		/// dialog.
		/// </summary>
		public bool IsDealer
		{
			set
			{
				isDealer = value;
				btnWrite.Visible = value;
			}
			get
			{
				return isDealer;
			}
		}

		#endregion page~

		#region my var

		private string factoryInfo="";
		private string noEmpty="";
		private string tooLong="";

		#endregion

		#region my property

		private string PrinterName="";
		private string BTMACAddress = "MPTEII,SMP-M250,SM-L200,";
		private string SaveFilePath="";

		private bool isFactory;
		private bool isDealer;
		private bool isTSC;

		#endregion

		#region Prepare Connect printer

		private BasePrinter printer;
		public FormSetingIDSN_Dealer()
		{
			InitializeComponent();
			readResources();
		}

		/// <summary>
		/// isTSC is true when IsESCProtocol returns the printer's TSC_Protocol value, and DoAction
		/// uses it to choose between the two command sets.
		/// </summary>
		public void SetPrinter(BasePrinter prn)
		{
			printer = prn;
            PrinterName = printer.ModelName;
			isTSC = printer.IsESCProtocol() == printer.TSC_Protocol;
		}

		#endregion

		#region page close~
		private void btnClose_Click(object sender, EventArgs e)
		{
			base.Dispose();
			this.Close();
		}
		#endregion page~

		#region param change

		/// <summary>
		/// The &amp;&amp; stops at the first failure, so at most one message box appears per click.
		/// The name must be non-blank, and both fields are capped at 32 trimmed characters.
		/// </summary>
		private bool CheckValue()
		{
			return checkOne(checkPrinterName,txtPrinterName,"printerName",true,32)
				&& checkOne(checkFactoryInfo,txtFactoryInfo,"factoryInfo",false,32);
		}
		/// <summary>
		/// An unchecked box passes without its text being examined, and a maxLength of zero or less
		/// turns off the length test. Example: a 40-character name with maxLength 32 shows
		/// "printerName", then the tooLong text, then "32！".
		/// </summary>
		private bool checkOne(CheckBox chk, TextBox txt, string fieldName, bool checkNull,int maxLength)
		{
			string errorMsgNull = "{0}"+ noEmpty;
			string errorMsgTooLong="{0}"+tooLong+"{1}！";
			if (chk.Checked)
			{
				if (checkNull && string.IsNullOrEmpty(txt.Text.Trim()))
				{
					MessageBox.Show(string.Format(errorMsgNull, fieldName));
					txt.Focus();
					return false;
				}
				if (maxLength >0 && txt.Text.Trim().Length>maxLength)
				{
					MessageBox.Show(string.Format(errorMsgTooLong, fieldName,maxLength));
					txt.Focus();
					return false;
				}
			}
			return true;
		}
		/// <summary>
		/// Read and Write share this handler, and the sender tells them apart. Only a write is
		/// validated first.
		/// </summary>
		private void DO(object sender, EventArgs e)
		{
			if (sender == btnRead)
			{
				DoAction(Action.Read);
			}
			if (sender == btnWrite)
			{
				if (CheckValue())
				{
					DoAction(Action.Write);
				}
			}
		}

        public enum Action { Read, Write, Print }
		/// <summary>
		/// Read replaces each checked text box with the value fetched from the printer. Print
		/// reaches the default branch and does nothing, and every path returns an empty string.
		/// </summary>
		public string DoAction(Action action)
		{
			switch (action)
			{
				case Action.Read:
					if (checkPrinterName.Checked)
					{
						txtPrinterName.Text = printer.GetPrinterAnyInfo(isTSC ? Command.Get_Alias_Name_TSC : Command.Get_FriendlyName);
					}
					if (checkFactoryInfo.Checked)
					{
						txtFactoryInfo.Text = printer.GetPrinterAnyInfo(isTSC ? Command.Get_Manufacturer_TSC : Command.Get_Prod_Code);
					}
					break;
				case Action.Write:
                    try
                    {
                        // TSC printers get their own set and get commands, and the TSC set call
                        // takes an extra argument of 14. The other path uses SetDeviceAnyInfo
                        // without that argument.
                        if (isTSC)
                        {
                            if (checkPrinterName.Checked)
                            {
                                printer.SetDeviceAnyInfoTSC(txtPrinterName.Text.Trim(), Command.Set_Alias_Name_TSC, 14);
                            }
                            if (checkFactoryInfo.Checked)
                            {
                                printer.SetDeviceAnyInfoTSC(txtFactoryInfo.Text.Trim(), Command.Set_Manufacturer_TSC, 14);
                            }
                        }
                        else
                        {
                            if (checkPrinterName.Checked)
                            {
                                printer.SetDeviceAnyInfo(txtPrinterName.Text.Trim(), Command.Set_FriendlyName);
                            }
                            if (checkFactoryInfo.Checked)
                            {
                                printer.SetDeviceAnyInfo(txtFactoryInfo.Text.Trim(), Command.Set_Prod_Code);
                            }
                        }
                        // Shown only if every checked write returns without throwing. A throw
                        // skips the rest, and the catch shows its message instead.
                        MessageBox.Show("Command is Send.");                    
                    }
                    catch (Exception ex) { MessageBox.Show(ex.Message); }
					break;
                default: break;
			}
            return "";
		}

		/// <summary>
		/// Only btnClose is wired to this handler.
		/// </summary>
		private void btnDo(object sender, EventArgs e)
		{
            if (sender == btnClose)
            {
                this.Close();
            }
		}
		public void checkIsBoxChecked(bool check)
		{
			checkPrinterName.Checked=check;
			checkFactoryInfo.Checked=check;
		}
		public void clearTextBox()
		{
			txtFactoryInfo.Text="";
			txtPrinterName.Text="";
		}
		/// <summary>
		/// This must run before any validation, since checkOne builds its messages from noEmpty and
		/// tooLong.
		/// </summary>
		public void readResources()
		{
            factoryInfo = MyResources.factoryInfo;
            noEmpty = MyResources.noEmpty;
            tooLong = MyResources.tooLong;
		}
		private void CheckMAC(object sender, KeyPressEventArgs e)
		{
			// Lets through only digits, uppercase A–F and Backspace; the second test rejects
			// the punctuation between '9' and 'A', and lowercase letters fail the first.
			if ((e.KeyChar < '0' || e.KeyChar > 'F') && e.KeyChar != (char)Keys.Back)
			{
				e.Handled = true;
			}
			else if (e.KeyChar > '9' && e.KeyChar < 'A')
			{
				e.Handled = true;
			}
		}
		#endregion
		#region 自动生成的代码
		/// <summary>
		/// The designer's components container is disposed only on an explicit dispose, not from a
		/// finalizer.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		// Required by the Windows Form Designer
		private System.ComponentModel.IContainer components = null;

		// NOTE: The following procedure is required by the Windows Form Designer
		// It can be modified using the Windows Form Designer.  
		// Do not modify it using the code editor.
		private Label labPrintName;
		private CheckBox checkPrinterName;
		private TextBox txtPrinterName;
		private Label labFactoryInfo;
		private CheckBox checkFactoryInfo;
		private TextBox txtFactoryInfo;
		private GroupBox groupDeviceInfo;
		private Button btnClose;
		private Button btnWrite;
		private Button btnRead;

		/// <summary>
		/// Each control takes its localized text and layout from resources keyed by its name. Both
		/// check boxes start ticked, so Read and Write cover both fields by default.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager MyLanguage = new System.ComponentModel.ComponentResourceManager(typeof(FormSetingIDSN_Dealer));
			this.labPrintName = new System.Windows.Forms.Label();
			this.checkPrinterName = new System.Windows.Forms.CheckBox();
			this.txtPrinterName = new System.Windows.Forms.TextBox();
			this.labFactoryInfo = new System.Windows.Forms.Label();
			this.checkFactoryInfo = new System.Windows.Forms.CheckBox();
			this.txtFactoryInfo = new System.Windows.Forms.TextBox();
			this.groupDeviceInfo = new System.Windows.Forms.GroupBox();
			this.btnClose = new System.Windows.Forms.Button();
			this.btnWrite = new System.Windows.Forms.Button();
			this.btnRead = new System.Windows.Forms.Button();
			this.groupDeviceInfo.SuspendLayout();
			this.SuspendLayout();
			// 
			// labPrintName
			// 
            MyLanguage.ApplyResources(this.labPrintName, "labPrintName");
			this.labPrintName.Name = "labPrintName";
			// 
			// checkPrinterName
			// 
            MyLanguage.ApplyResources(this.checkPrinterName, "checkPrinterName");
			this.checkPrinterName.Checked = true;
			this.checkPrinterName.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkPrinterName.Name = "checkPrinterName";
			this.checkPrinterName.UseVisualStyleBackColor = true;
			// 
			// txtPrinterName
			// 
            MyLanguage.ApplyResources(this.txtPrinterName, "txtPrinterName");
			this.txtPrinterName.Name = "txtPrinterName";
			// 
			// labFactoryInfo
			// 
            MyLanguage.ApplyResources(this.labFactoryInfo, "labFactoryInfo");
			this.labFactoryInfo.Name = "labFactoryInfo";
			// 
			// checkFactoryInfo
			// 
            MyLanguage.ApplyResources(this.checkFactoryInfo, "checkFactoryInfo");
			this.checkFactoryInfo.Checked = true;
			this.checkFactoryInfo.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkFactoryInfo.Name = "checkFactoryInfo";
			this.checkFactoryInfo.UseVisualStyleBackColor = true;
			// 
			// txtFactoryInfo
			// 
            MyLanguage.ApplyResources(this.txtFactoryInfo, "txtFactoryInfo");
			this.txtFactoryInfo.Name = "txtFactoryInfo";
			// 
			// groupDeviceInfo
			// 
            MyLanguage.ApplyResources(this.groupDeviceInfo, "groupDeviceInfo");
			this.groupDeviceInfo.Controls.Add(this.txtFactoryInfo);
			this.groupDeviceInfo.Controls.Add(this.checkFactoryInfo);
			this.groupDeviceInfo.Controls.Add(this.labFactoryInfo);
			this.groupDeviceInfo.Controls.Add(this.txtPrinterName);
			this.groupDeviceInfo.Controls.Add(this.checkPrinterName);
			this.groupDeviceInfo.Controls.Add(this.labPrintName);
			this.groupDeviceInfo.Name = "groupDeviceInfo";
			this.groupDeviceInfo.TabStop = false;
			// 
			// btnClose
			// 
            MyLanguage.ApplyResources(this.btnClose, "btnClose");
			this.btnClose.Name = "btnClose";
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new System.EventHandler(btnDo);
			// 
			// btnWrite
			// 
            MyLanguage.ApplyResources(this.btnWrite, "btnWrite");
			this.btnWrite.Name = "btnWrite";
			this.btnWrite.UseVisualStyleBackColor = true;
			this.btnWrite.Click += new System.EventHandler(DO);
			// 
			// btnRead
			// 
            MyLanguage.ApplyResources(this.btnRead, "btnRead");
			this.btnRead.Name = "btnRead";
			this.btnRead.UseVisualStyleBackColor = true;
			this.btnRead.Click += new System.EventHandler(DO);
			// 
			// FormSetingIDSN_Dealer
			// 
            MyLanguage.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.btnRead);
			this.Controls.Add(this.btnWrite);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.groupDeviceInfo);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormSetingIDSN_Dealer";
			this.ShowIcon = false;
			this.groupDeviceInfo.ResumeLayout(false);
			this.groupDeviceInfo.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

	}
}
