/*
 * Wraps one BaseNetwork instance and forwards client, server, send and close calls to it. NetIni
 * registers the data, connect and disconnect callbacks. CreateClient copies its result into the
 * wrapped object's sOK flag.
 */
using System;
using System.Net.Sockets;

namespace WindmillEngine {
	public class Network {
		private BaseNetwork net = new BaseNetwork();

		public delegate void pHandler(Socket client, string data);
		public delegate void pConnect(Socket client, string ip);
		public delegate void pDisConnect(Socket client);

		public Network() { }

		public bool NetIni(pHandler h, pConnect c, pDisConnect d) {
			return net.Ini(h, c, d);
		}
		public void CloseConnect(Socket s) {
			net.NetClose(s);
		}

		public bool CreateClient(string IPAdress, int port) {
			bool ok = net.CreateClient(IPAdress, port);
			if(ok) {
				net.sOK = true;
			} else {
				net.sOK = false;
			}
			return ok;
		}

		public bool CreateServer(int port) {
			return net.CreateServer(port);
		}

		public void NetSend(Socket s, string buff) {
			// Send failures are discarded, so callers get no sign that a message was not
			// delivered.
			try {
				net.Send(s, buff);
			} catch(Exception) { }
		}

		int GetNetData(ref string data) {
			return net.GetNetData(ref data);
		}
	}
}
