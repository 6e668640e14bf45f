/*
 * Wraps TCP sockets. A server accepts connections on a background thread, and every socket,
 * accepted or connected, gets its own receive thread. Each receive thread decodes UTF-8 and passes
 * the text to the handler, or buffers it in data for GetNetData when no handler is set. The
 * connect callback runs before receiving starts, and the disconnect callback runs once the loop
 * ends.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace WindmillEngine {
	class BaseNetwork {
		public bool sOK;
		Network.pHandler h;
		Network.pConnect c;
		Network.pDisConnect d;
		string data = "";

		public bool Ini(Network.pHandler h, Network.pConnect c, Network.pDisConnect d) {
			this.h = h;
			this.c = c;
			this.d = d;
			return true;
		}

		public bool CreateServer(int port) {
			TcpListener server = new TcpListener(IPAddress.Any, port);
			try {
				server.Start();
			} catch(SocketException) {
				return false;
			}
			new Thread(() => {
				while(true) {
					// AcceptSocket blocks, so this loop never exits. The background thread does
					// not keep the process alive.
					Receive(server.AcceptSocket());
				}
			}) { IsBackground = true }.Start();
			return true;
		}

		public bool CreateClient(string IPAdress, int port) {
			Socket s;
			try {
				s = new TcpClient(IPAdress, port).Client;
			} catch(SocketException) {
				return false;
			}
			Receive(s);
			return true;
		}

		void Receive(Socket s) {
			if(c != null) c(s, ((IPEndPoint)s.RemoteEndPoint).Address.ToString());
			new Thread(() => {
				byte[] buff = new byte[4096];
				char[] chars = new char[Encoding.UTF8.GetMaxCharCount(buff.Length)];
				// One decoder per socket carries an unfinished multibyte sequence into the next
				// read, so 0xC3 then 0xA9 in separate reads yields one é.
				Decoder decoder = Encoding.UTF8.GetDecoder();
				int n;
				try {
					while((n = s.Receive(buff)) > 0) {
						string text = new string(chars, 0, decoder.GetChars(buff, 0, n, chars, 0));
						// A read holding only part of a character decodes to nothing and is
						// skipped.
						if(text.Length == 0) continue;
						if(h != null) h(s, text);
						else lock(this) data += text;
					}
				} catch(Exception) { }
				// Runs after an orderly close, where Receive returns 0, and after any exception
				// alike.
				if(d != null) d(s);
			}) { IsBackground = true }.Start();
		}

		public void Send(Socket s, string buff) {
			s.Send(Encoding.UTF8.GetBytes(buff));
		}

		public void NetClose(Socket s) {
			s.Shutdown(SocketShutdown.Both);
			s.Close();
		}

		public int GetNetData(ref string data) {
			lock(this) {
				data = this.data;
				this.data = "";
			}
			// Returns the character count of the drained text, 0 when nothing was buffered.
			return data.Length;
		}
	}
}
