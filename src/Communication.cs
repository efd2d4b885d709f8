using UnityEngine;
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;

/// <summary>
/// One-shot UDP broadcast of text on port 9050; the object passed to Send and Receive is discarded
/// and a new socket is made each call.
/// </summary>
public class Communication
{
	private bool isWorking = false;
	private Socket socket;
	private IPEndPoint iep;
	private EndPoint ep;
	private string text = string.Empty;
	private Encoding enc8 = Encoding.UTF8;
	/// <summary>
	/// Receive buffer of 1024 bytes; a longer datagram does not fit in it.
	/// </summary>
	private byte[] data = new byte[1024];

	public string GetText()
	{
		return text;
	}

	/// <summary>
	/// The argument must be a string, or the cast throws.
	/// </summary>
	public void SetText(System.Object ip)
	{
		this.text = (string)ip;
	}

	public bool IsWorking()
	{
		return this.isWorking;
	}

	public void Close()
	{
		try
		{
			this.socket.Shutdown (SocketShutdown.Both);
		}
		catch (SocketException e) 
		{
			Debug.Log(e);
		}
	}
	public void Send(System.Object sock)
	{
		Socket sockTemp = (Socket)sock;

		this.isWorking = true;

		sockTemp = new Socket (AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
		this.iep = new IPEndPoint (IPAddress.Broadcast, 9050);
		
		this.data = this.enc8.GetBytes (this.text.ToString());
		sockTemp.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, true);
		// Text is sent as UTF-8 to every host on the local broadcast address.
		sockTemp.SendTo (this.data, this.iep);
		sockTemp.Close ();
		this.isWorking = false;
	}

	public void Receive(System.Object sock)
	{
		Socket sockTemp = (Socket)sock;
		
		this.isWorking = true;
		
		sockTemp = new Socket (AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
		this.iep = new IPEndPoint (IPAddress.Any, 9050);
		this.ep = (EndPoint)iep;
		sockTemp.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, true);
		sockTemp.Bind (iep);
		
		// Blocks until a datagram arrives, so it should run off the main thread.
		int received = sockTemp.ReceiveFrom (this.data, ref this.ep);
		this.text = this.enc8.GetString (this.data, 0, received);
	
		sockTemp.Close ();
		this.isWorking = false;
	}
}
