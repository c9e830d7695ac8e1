// Stands in for the printer, a device: it listens on 127.0.0.1, answers the commands that
// BasePrinter sends and keeps the four settings in memory. Usage: PrinterStub.exe PORT
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
namespace BRITETO.Printer.Stub
{
	public class PrinterStub
	{
		// The TSC setting commands carry their value in a field of this many bytes.
		private const int TSCFieldLength = 14;
		private static readonly Dictionary<char, string> settingNames = new Dictionary<char, string>
		{
			{ 'N', "friendly name" }, { 'P', "product code" }, { 'A', "alias name" }, { 'M', "manufacturer" }
		};
		private readonly Dictionary<char, string> settings = new Dictionary<char, string>();

		static void Main(string[] args)
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
			listener.Start();
			Console.WriteLine("Printer stand-in listening on " + listener.LocalEndpoint);
			new PrinterStub().Serve(listener);
		}

		public void Serve(TcpListener listener)
		{
			while (true)
			{
				TcpClient client = listener.AcceptTcpClient();
				new Thread(() => answer(client)) { IsBackground = true }.Start();
			}
		}

		private void answer(TcpClient client)
		{
			using (client)
			{
				try
				{
					NetworkStream stream = client.GetStream();
					byte[] command = new byte[3];
					while (readFully(stream, command))
					{
						string name = settingNames[(char)command[2]];
						string value;
						if (command[1] == 'G')
						{
							lock (settings)
							{
								settings.TryGetValue((char)command[2], out value);
							}
							byte[] answer = Encoding.UTF8.GetBytes((value ?? "") + "\0");
							stream.Write(answer, 0, answer.Length);
							Console.WriteLine("get " + name + ": " + value);
							continue;
						}
						byte[] field = command[0] == '~' ? new byte[TSCFieldLength] : readToEnd(stream);
						if (command[0] == '~' && !readFully(stream, field))
						{
							return;
						}
						value = Encoding.UTF8.GetString(field).TrimEnd('\0');
						lock (settings)
						{
							settings[(char)command[2]] = value;
						}
						Console.WriteLine("set " + name + ": " + value);
					}
				}
				catch (IOException)
				{
				}
			}
		}

		private static bool readFully(Stream stream, byte[] buffer)
		{
			int read = 0, count;
			while (read < buffer.Length && (count = stream.Read(buffer, read, buffer.Length - read)) > 0)
			{
				read += count;
			}
			return read == buffer.Length;
		}

		private static byte[] readToEnd(Stream stream)
		{
			MemoryStream value = new MemoryStream();
			int b;
			while ((b = stream.ReadByte()) > 0)
			{
				value.WriteByte((byte)b);
			}
			return value.ToArray();
		}
	}
}
