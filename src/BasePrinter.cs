using System.IO;
using System.Text;
namespace BRITETO.Printer
{
	/// <summary>
	/// A printer on its open connection. Values travel as UTF-8 text that a NUL byte ends.
	/// </summary>
	public class BasePrinter
	{
		public readonly int ESC_Protocol = 0;
		public readonly int TSC_Protocol = 1;
		public readonly string ModelName;
		private readonly Stream port;
		private readonly int protocol;

		public BasePrinter(Stream port, string modelName, bool isTSC)
		{
			this.port = port;
			ModelName = modelName;
			protocol = isTSC ? TSC_Protocol : ESC_Protocol;
		}

		public int IsESCProtocol()
		{
			return protocol;
		}

		public string GetPrinterAnyInfo(byte[] command)
		{
			send(command);
			MemoryStream answer = new MemoryStream();
			int b;
			while ((b = port.ReadByte()) != 0)
			{
				if (b < 0)
				{
					throw new IOException("The printer closed the connection.");
				}
				answer.WriteByte((byte)b);
			}
			return Encoding.UTF8.GetString(answer.ToArray());
		}

		public void SetDeviceAnyInfo(string value, byte[] command)
		{
			send(command, Encoding.UTF8.GetBytes(value), new byte[1]);
		}

		/// <summary>
		/// Sends the value in a field of exactly length bytes, padded with NUL bytes or cut.
		/// </summary>
		public void SetDeviceAnyInfoTSC(string value, byte[] command, int length)
		{
			byte[] field = Encoding.UTF8.GetBytes(value);
			System.Array.Resize(ref field, length);
			send(command, field);
		}

		private void send(params byte[][] parts)
		{
			foreach (byte[] part in parts)
			{
				port.Write(part, 0, part.Length);
			}
			port.Flush();
		}
	}
}
