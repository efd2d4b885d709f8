using UnityEngine;
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;

/// <summary>
/// One-shot UDP broadcast of text, on port 9050 unless set otherwise; the object passed to Send
/// and Receive is discarded and a new socket is made each call.
/// </summary>
public class Communication
{
	/// <summary>
	/// Where Send sends the text, and the port that Receive listens on.
	/// </summary>
	public IPAddress address = IPAddress.Broadcast;
	public int port = 9050;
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
		if (this.socket == null)
			return;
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
		this.iep = new IPEndPoint (this.address, this.port);
		
		byte[] sent = this.enc8.GetBytes (this.text.ToString());
		sockTemp.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, true);
		// Text is sent as UTF-8 to the address, by default every host on the local broadcast address.
		try
		{
			sockTemp.SendTo (sent, this.iep);
		}
		finally
		{
			sockTemp.Close ();
			this.isWorking = false;
		}
	}

	public void Receive(System.Object sock)
	{
		Socket sockTemp = (Socket)sock;
		
		this.isWorking = true;
		
		sockTemp = new Socket (AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
		this.socket = sockTemp;
		this.iep = new IPEndPoint (IPAddress.Any, this.port);
		this.ep = (EndPoint)iep;
		sockTemp.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, true);
		try
		{
			sockTemp.Bind (iep);
			
			// Blocks until a datagram arrives or Close is called, so it should run off the main thread.
			int received = sockTemp.ReceiveFrom (this.data, ref this.ep);
			this.text = this.enc8.GetString (this.data, 0, received);
		}
		finally
		{
			this.socket = null;
			sockTemp.Close ();
			this.isWorking = false;
		}
	}
}
