/*
 * Keeps one TCP connection to a game server and exchanges length-prefixed binary frames over it.
 * Connect resolves the configured host, connects synchronously and starts a receive loop. In that
 * loop ReceiveCallback joins each read to any bytes kept from the previous read and hands the
 * result to ProcessReceiveData, which cuts out whole frames, passes each to an InputHandler and
 * stores an unfinished tail in mByteLeftPrev. Outgoing calls run the other way: each request
 * method fills a proto message, SendProto serializes it, SendPacket adds the header and SendData
 * posts the bytes. DisconnectSocket closes and clears the socket, which also ends the receive
 * loop, because a callback whose state is not the current socket returns at once.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using System.Runtime.InteropServices;

/// <summary>
/// Request methods need a socket made by Connect; SendPacket drops a request with only a log line
/// when IsSocketConnected reports false.
/// </summary>
public class K2Socket1
{
	private const int TIMEOUT_MILLISECONDS = 5000;
	private const int MAX_BUFFER_SIZE = 2048;

	/// <summary>
	/// Current socket, or null before Connect and after DisconnectSocket. Each receive is posted
	/// with this object as its state, so replacing or clearing it tells older callbacks to stop.
	/// </summary>
	private Socket mSocket;
	/// <summary>
	/// Set true only after a successful Connect and cleared on every failure path;
	/// IsSocketConnected requires it as well as a socket.
	/// </summary>
	public bool mConnected = false;
	
	/// <summary>
	/// Attempt counter read by CheckToSwitchServer and reset to zero by InitToReConnect.
	/// </summary>
	public int countConnect;
	
	/// <summary>
	/// Bytes of a frame that ended a read unfinished, always starting at the first byte of that
	/// frame's header. Null or empty means the next read starts on a frame boundary;
	/// ReceiveCallback puts these bytes in front of the next read and clears the field.
	/// </summary>
	byte[] mByteLeftPrev = null;
	
	/// <summary>
	/// Receives every whole frame as a K2Packet, on the thread that ran the receive callback.
	/// </summary>
	private InputHandler mHandler = new InputHandler();
	
	/// <summary>
	/// Binding to a native function linked into the app itself; "__Internal" is the Unity
	/// convention for statically linked native code.
	/// </summary>
	[DllImport ("__Internal")]
	private static extern int _ResolveIPv4Address (string ixpv4, StringBuilder buffer, int bufferSize);

	/// <summary>
	/// Target of every BeginReceive, so one read yields at most 8142 bytes; a longer frame arrives
	/// over several reads and is rebuilt through mByteLeftPrev. It is reused by each read, which is
	/// why its bytes are copied out before parsing.
	/// </summary>
	byte[] _recieveBuffer = new byte[8142];
	public K2Socket1()
	{
		
	}
	
	/// <summary>
	/// Static, so shared by every instance; ReceiveCallback signals it after posting each next
	/// receive and it is never reset here.
	/// </summary>
	static ManualResetEvent _clientDone = new ManualResetEvent(false);
	
	/// <summary>
	/// Synchronous: the DNS lookup and the TCP connect both block the calling thread. With no
	/// server info it only clears mConnected. A SocketException is logged and leads to
	/// DisconnectSocket, leaving mSocket null.
	/// </summary>
	public void Connect()
	{
		ServerInfo serverInfo = ServerManager.GetInstance().GetServerInfo();
		if(serverInfo==null)
		{
			mConnected=false;
			return;
		}
		
		// Server ids below 1000 clear the context's isOnSvTestOrSm flag; other ids leave it as it
		// was.
		if(serverInfo.mServerId<1000)
		{
			RallatorContext.GetInstance().isOnSvTestOrSm=false;
		}
			
		
		try
		{
			
			// Only the first address the resolver returns is tried, and the socket's address
			// family is taken from it, so an IPv6 result gets an IPv6 socket.
			IPAddress[] dsIpAddress = Dns.GetHostAddresses(serverInfo.mHost);

			IPAddress ipAddress = dsIpAddress[0];
			
			mSocket = new Socket(ipAddress.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
			
			IPEndPoint endPoint = new IPEndPoint(ipAddress, serverInfo.mPort);
			mSocket.Connect(endPoint);
			
			Debug.Log("connect socket success");
			
			// Update
			mConnected = true;
			

			RallatorContext inst = RallatorContext.GetInstance();
			// The current scene is flagged as soon as the connection exists, before any data has
			// arrived.
			inst.mCurrentScence.mReconnected=true;
			
			// Starts the receive loop; passing mSocket as the state is what lets ReceiveCallback
			// tell this connection from one that replaced it later. ReceiveCallback re-posts
			// itself, so the returned handle is not kept.
			IAsyncResult AR = mSocket.BeginReceive(_recieveBuffer, 0, _recieveBuffer.Length, 0, new AsyncCallback(ReceiveCallback), mSocket);
		}
		catch(SocketException se)
		{
			// Launch happened when cannot connect to socket
			Debug.Log(se.Message);
			
			mConnected = false;
			
			Debug.Log ("socket disconnected ");
			
			DisconnectSocket();
		}
	}

	/// <summary>
	/// Runs on a thread-pool thread, not the Unity main thread. A zero-byte read means the peer has
	/// closed: the socket is dropped and no further receive is posted.
	/// </summary>
	void ReceiveCallback(IAsyncResult AR)
	{
		// A receive posted on a socket that has since been closed or replaced ends its loop here:
		// it is not to end or read the current connection.
		if (AR.AsyncState != mSocket)
			return;
		try
		{
			// End recieve
			int total = mSocket.EndReceive(AR);
			if(total == 0)
			{
				DisconnectSocket();
				return;
			}
			if(total > 0)
			{
				Debug.Log ("------ Receive data : " + total);
				
				// Process data
				if(mByteLeftPrev == null || mByteLeftPrev.Length == 0)
				{
					// Copies exactly total bytes out, so ProcessReceiveData can treat the array
					// length as the data length and keep slices of it in mByteLeftPrev.
					byte[] buffer = new byte[total];
					Buffer.BlockCopy(_recieveBuffer, 0, buffer, 0, total);
					
					// Parsing finishes before the next BeginReceive is posted, so frames reach
					// mHandler in arrival order.
					ProcessReceiveData(buffer, 0, 0, total);
				}
				else
				{
					/// concat entire array
					/// calculate array length
					int lengthArray = total + mByteLeftPrev.Length;
					/// create entire array
					byte[] buffer = new byte[lengthArray];

					// Example: 7 leftover bytes and 20 new ones give a 27-byte array with the
					// leftover first, parsed from offset 0 as if it had arrived in one read.
					// mByteLeftPrev is cleared before parsing so ProcessReceiveData can store a
					// new tail in it.
					try{
						/// copy previous array left to entire array
						/// start copy from index 0 
						Buffer.BlockCopy(mByteLeftPrev, 0, buffer, 0, mByteLeftPrev.Length);
					
						/// copy _recieveBuffer array to entire array 
						/// start copy from index of mByteLeftPrev's length
						Buffer.BlockCopy(_recieveBuffer, 0, buffer, mByteLeftPrev.Length, total);
					} catch ( Exception e)
					{
						throw e;
					}
					/// reset previous array left to null
					mByteLeftPrev = null;
					
					/// start process from 0 to length of entire array
					ProcessReceiveData(buffer, 0, 0, lengthArray);
				}
			}
			else
			{
				// Zero bytes: the peer has closed the connection.
				mConnected = false;
				DisconnectSocket();
				return;
			}
			
			// Start receive new data
			IAsyncResult mAR = mSocket.BeginReceive(_recieveBuffer, 0, _recieveBuffer.Length, 0, new AsyncCallback(ReceiveCallback), mSocket);
			
			// Blocks this callback thread for up to three seconds, or until the receive just
			// posted completes, whichever comes first, and then signals _clientDone.
			bool success = mAR.AsyncWaitHandle.WaitOne( TimeSpan.FromSeconds( 3 ) );
			_clientDone.Set();
		}
		catch(Exception e)
		{
			// Any failure in ending the read, parsing or posting the next read ends the loop: the
			// error is logged and the socket dropped.
			SuperLog("Log 3", e.Message);
			Debug.Log(e.StackTrace);
			
			mConnected = false;
			DisconnectSocket();
		}
	}
	
	/// <summary>
	/// Posts the bytes with SendAsync and returns at once; no Completed handler is attached, so how
	/// the send ends is not seen here. Only an exception thrown while posting reaches the catch,
	/// which drops the socket.
	/// </summary>
	void SendData(byte[] data)
	{
		try
		{
			SocketAsyncEventArgs e = new SocketAsyncEventArgs();
			
			e.SetBuffer(data, 0, data.Length);
			mSocket.SendAsync( e );
		}
		catch(Exception e)
		{
			Debug.Log("Socket time out receive");
			DisconnectSocket();
		}
	}
	
	/// <summary>
	/// Builds the whole frame in memory, then hands it to SendData in one piece. Example: service
	/// 354 with no body gives the eight tag bytes, then 00 00 01 62, then 00 00 00 00, sixteen
	/// bytes in all; a body of n bytes makes the frame 16 + n bytes.
	/// </summary>
	void SendPacket(K2Packet packet)
	{
		// Checked first, so a request made while disconnected neither throws nor touches the
		// socket.
		if (!IsSocketConnected())
        {
            Debug.Log("Socket not connected");
            return;
        }
		try
		{
			
			var protocol = new List<byte>();
			// Outgoing frame layout: the 8 UTF-8 bytes of this tag, a 4-byte big-endian service
			// id, a 4-byte big-endian body length, then the body.
			protocol.AddRange(Encoding.UTF8.GetBytes("CALRELIO"));
			/// write service ID
			int serviceId = packet.serviceId;

			byte[] arrSizeIdBytes = new byte[4];
			// The shifts split the id into big-endian order, most significant byte first, whatever
			// the machine's own byte order.
			arrSizeIdBytes[0] = (byte)(serviceId >> 24 & 0xFF);
			arrSizeIdBytes[1] = (byte)(serviceId >> 16 & 0xFF);
			arrSizeIdBytes[2] = (byte)(serviceId >> 8 & 0xFF);
			arrSizeIdBytes[3] = (byte)(serviceId & 0xFF);
			
			protocol.AddRange(arrSizeIdBytes);
			
			// A null body is written as a zero length with no bytes after it, so the frame always
			// carries a length field.
			if (packet.body != null)
			{
				/// write body size
				Int32 iSize = packet.body.Length;
				byte[] arrSizeSizeBytes = new byte[4];
				arrSizeSizeBytes[0] = (byte)(iSize >> 24 & 0xFF);
				arrSizeSizeBytes[1] = (byte)(iSize >> 16 & 0xFF);
				arrSizeSizeBytes[2] = (byte)(iSize >> 8 & 0xFF);
				arrSizeSizeBytes[3] = (byte)(iSize & 0xFF);
				
				protocol.AddRange(arrSizeSizeBytes);
				
				/// write body data
				protocol.AddRange(packet.body);
			}
			else
			{
				byte[] arraySizeZero = new byte[4];
				protocol.AddRange(arraySizeZero);
			}
			byte[] arrSend = protocol.ToArray();


			Debug.Log ("================== SENT PACKAGE:" + packet.serviceId + " =================");
			
			string error = "Operation Timeout";
			
			// DisconnectSocket can run on the receive thread between the connection check and
			// here; in that case the flags are cleared instead of sending.
			if (mSocket != null)
			{
				SendData(arrSend);
			}
			else
			{
				error = "Socket is not initialized";

				mConnected = false;
				
				DisconnectSocket();
			}
		}
		catch (Exception ex)
		{
			// Any failure while building or posting the frame drops the socket, so the next
			// IsSocketConnected check returns false.
			Debug.Log("-------- Error when send data: " + ex.Message);
			Debug.Log("-------- " + ex.StackTrace);
			
			DisconnectSocket();
			
			mConnected = false;
		}
	}
	
	public void InitToReConnect()
	{
		// Call before a new round of connection attempts so CheckToSwitchServer counts from zero.
		countConnect = 0;
	}
	
	/// <summary>
	/// Five or more attempts switch to the second default server, three or four to the first, and
	/// fewer leave the server unchanged; for example countConnect = 4 calls
	/// SwitchToDefaultServer_1. The larger threshold is tested first so a count of 5 does not stop
	/// at the smaller one.
	/// </summary>
	public void CheckToSwitchServer()
	{
		if(countConnect >= 5)
		{
			ServerManager.GetInstance().SwitchToDefaultServer_2();
		}
		else if(countConnect >= 3)
		{
			ServerManager.GetInstance().SwitchToDefaultServer_1();
		}
	}
	
	/// <summary>
	/// Frames one error message between banner lines so it stands out in the log.
	/// </summary>
	void SuperLog(string tag, string msg)
	{
		Debug.Log("=============================================================");
		Debug.Log("=============================================================");
		Debug.Log(tag + "-------- ERROR SOCKET: " + msg);
		Debug.Log("=============================================================");
		Debug.Log("=============================================================");
	}
	
	/// <summary>
	/// Parses one frame starting at offset and recurses for the next, so there is one call per
	/// frame. countRead counts bytes already consumed and totalTransfered is the number of valid
	/// bytes in buffer. Every caller here passes offset and countRead as 0, and both grow by header
	/// plus body per frame, so they stay equal. Any exception drops the socket.
	/// </summary>
	void ProcessReceiveData(byte[] buffer, int offset, int countRead, int totalTransfered)
	{
		try
		{
			/// header length = 10 (2 magic + 4 service + 4 size)
			int headerLength = 10;
			/// if remaining received data length is smaller than header length then keep it for the next read
			int remainingLength = totalTransfered - countRead;
			// Fewer than ten bytes cannot hold a header, so they are kept whole for the next read.
			// Example: 25 bytes holding one 18-byte frame leave 7 here, which are stored and later
			// put in front of the next read.
			if (remainingLength < headerLength)
			{
				Debug.Log ("--------- Not enough header byte:" + remainingLength);
				
				mByteLeftPrev = new byte[remainingLength];
				Buffer.BlockCopy(buffer, offset, mByteLeftPrev, 0, remainingLength);
				
				return;
			}
			
			byte[] arrMagic = new byte[2];
			Buffer.BlockCopy(buffer, offset, arrMagic, 0, 2);
			offset += 2;
			
			// The two tag bytes are read as UTF-8 text only to compare them with the expected tag.
			string strMagic = Encoding.UTF8.GetString(arrMagic, 0, 2);
			
			byte[] serviceBytes = new byte[4];
			Buffer.BlockCopy(buffer, offset, serviceBytes, 0, 4);
			offset += 4;
			
			byte[] sizeBytes = new byte[4];
			Buffer.BlockCopy(buffer, offset, sizeBytes, 0, 4);
			offset += 4;
			
			// Example: bytes 00 00 01 62 become 62 01 00 00 on a little-endian machine, which
			// BitConverter reads as 354; on a big-endian machine they are read as they are.
			if (BitConverter.IsLittleEndian)
	        {
	            // Because socket packets are built in big endian with C# so it need to be reversed
	            Array.Reverse(serviceBytes);
	            Array.Reverse(sizeBytes);
	        }
	        
	        int service = BitConverter.ToInt32(serviceBytes, 0);
	        int size	= BitConverter.ToInt32(sizeBytes, 0);
			
				
			Debug.Log ("================== RECEIVED PACKAGE:" + service + " =================");
			Debug.Log ("[magic = " + strMagic + "; service = " + service + "; size = " + size + "]");
			
			
			// Replies carry a 2-byte tag, "CA", the first two bytes of the 8-byte request tag.
			if (!strMagic.Equals("CA"))
			{
				// On a wrong tag the rest of this buffer is discarded and nothing is kept in
				// mByteLeftPrev, so the next read is parsed from its own first byte.
				Debug.Log ("=============================");
				Debug.Log("-------- Magic fail:" + strMagic);
				
				return;
			}
			
			// A declared body over 1,000,000 bytes ends parsing the same way: no packet, and
			// nothing kept from this buffer.
			if(size > 1000000)
				return;
			
			// Tong do dai du lieu - do dai du lieu da doc - do dai header < do dai du lieu can doc
			int leftSize = totalTransfered - (countRead + headerLength);
			
			Debug.Log ("LeftSize = " + leftSize);
			
			// The header is complete but the body is not, so everything from the header's first
			// byte (offset minus ten) is kept and the next pass parses that header again. Example:
			// size 100 with 40 body bytes present keeps 50 bytes.
			if (leftSize < size)
			{
				mByteLeftPrev = new byte[totalTransfered - countRead];
				Buffer.BlockCopy(buffer, offset - headerLength, mByteLeftPrev, 0, totalTransfered - countRead);
				
				return;
			}
			
			
			
			// Nhan du data lay available + unavailable
			byte[] body = new byte[size];
			// Only at this point is the frame whole; the body is copied out so the packet does not
			// share the receive array.
			Buffer.BlockCopy(buffer, offset, body, 0, size);
			offset += size;
			
			// Create packet
			K2Packet packet = new K2Packet(service, body);
			
			// Runs on the receive thread before the next receive is posted, so a slow handler
			// delays reading.
			mHandler.ProcessPacket(packet);
			
			// Luu lai data chua doc
			countRead += headerLength + size;
			
			// Bytes after this frame start the next one, which the recursion either hands on or
			// stores as the new tail. When countRead equals totalTransfered the buffer ends on a
			// frame boundary and mByteLeftPrev stays empty.
			if (countRead < totalTransfered)
			{
				ProcessReceiveData(buffer, offset, countRead, totalTransfered);
			}
		}
		catch (Exception ex)
		{
			DisconnectSocket();
		}
	}
	
	/// <summary>
	/// Returns false without touching the socket when there is none or the flag is clear. Otherwise
	/// it reports Socket.Connected, which reflects the last send or receive rather than a fresh
	/// check of the link, and drops the socket when that is false.
	/// </summary>
	public bool IsSocketConnected()
    {
		if (mSocket == null)
			return false;
		
		if(!mConnected)
			return false;
		
		try
		{
			// The receive loop drops the socket when the peer closes (a zero-byte read). A poll here
			// raced with that loop, which takes the bytes that made the socket readable.
			bool connect = mSocket.Connected;
			
			if(!connect)
			{
				DisconnectSocket();
			}
			
		 	return connect;
		}
		catch (Exception ex)
		{
			// The socket may be closed by another thread while it is polled (a disposed or
			// dropped socket): it is not connected.
			return false;
		}
    }
	
	
	/// <summary>
	/// Can be called any number of times; with no socket it only clears the flag. Setting mSocket
	/// to null makes every receive still pending see a state that no longer matches, so it returns.
	/// </summary>
	public void DisconnectSocket()
	{
		if (mSocket != null)
		{
			mSocket.Close();
		}
		
		mSocket = null;
		
		mConnected = false;
	}

	/// <summary>
	/// Shorthand for a request that carries only its service id.
	/// </summary>
	private void SendProto(int serviceId)
	{
		SendProto(serviceId, null);
	}

	/// <summary>
	/// A non-null proto is serialized with BmLibSerializer into a memory stream whose bytes become
	/// the packet body; the stream is disposed after SendPacket has built the frame.
	/// </summary>
	private void SendProto(int serviceId, object proto)
	{
		if (proto == null)
		{
			SendPacket(new K2Packet(serviceId));
		}
		else
		{
	    	using (var stream = new System.IO.MemoryStream())
	        {
				BmLibSerializer serializer = new BmLibSerializer();
				serializer.Serialize(stream, proto);
				
				SendPacket(new K2Packet(serviceId, stream.ToArray()));
			}
		}
	}
	
	/// <summary>
	/// Reads the username and password that LoginNormal stores in the context, so those must be set
	/// first. The password goes through RallatorUtil.EncryptNew with seedCode rather than being
	/// sent as stored. The ten strings share one list with no keys, so their order is what
	/// separates them.
	/// </summary>
	public void TransmitAuth(int seedCode)
	{
		String hashedPassword = RallatorUtil.EncryptNew (RallatorContext.GetInstance().mInfo.password, seedCode);
		
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue();
		
		/// add user data
		request.lstStringValue.Add (RallatorContext.GetInstance().mInfo.username); /// username
		request.lstStringValue.Add (hashedPassword); /// hash password
		request.lstStringValue.Add ("1.4.3"); /// client version
		request.lstStringValue.Add ("ANDROID"); /// os version
		request.lstStringValue.Add ("android"); /// host
		request.lstStringValue.Add (RallatorConstants.CP_CODE); /// cp_code
		request.lstStringValue.Add (""); /// market
		request.lstStringValue.Add (RallatorContext.GetInstance().mInfo.deviceId); /// device id
		request.lstStringValue.Add (""); /// version md5
		request.lstStringValue.Add (RallatorContext.GetInstance().clientIp);
		
		SendProto(1, request);
	}
	
	
	/// <summary>
	/// Sent as service 100 with twelve unkeyed strings; gender is turned into text by string
	/// concatenation, so 1 goes out as "1".
	/// </summary>
	public void LoginByFaceBook(string fbId, string accessToken, int gender, string md5)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue ();
		
		//"Gia tri tham so
		request.lstStringValue.Add (fbId); //fbId
		request.lstStringValue.Add (accessToken); //accessToken
		request.lstStringValue.Add (gender + ""); // gender/ 0=boy, 1=girl
		
		//"Thong tin config, don vi tich hop, phien ban
		request.lstStringValue.Add ("ANDROID");
		request.lstStringValue.Add ("android");
		request.lstStringValue.Add ("1.4.3"); // app version
		request.lstStringValue.Add (RallatorConstants.CP_CODE); //cp code
		request.lstStringValue.Add (""); //market
		
		//"Thong tin thiet bi
		request.lstStringValue.Add (RallatorContext.GetInstance().mInfo.deviceId);
		request.lstStringValue.Add (""); //sessionId
		request.lstStringValue.Add (md5);
		request.lstStringValue.Add (RallatorContext.GetInstance().clientIp);
		
		SendProto (100, request);
		
		
		
	}
	
	/// <summary>
	/// Sends service 1 with no body and stores the credentials in the shared context, where
	/// TransmitAuth reads them.
	/// </summary>
	public void LoginNormal(string usn, string pwd)
	{
		RallatorContext.GetInstance().mInfo.username = usn;
		RallatorContext.GetInstance().mInfo.password = pwd;
		
		SendProto(1);
	}
	
	/// <summary>
	/// The device id appears twice: first the argument, later the one held in the context.
	/// </summary>
	public void LoginQuick(string deviceId)
	{
		string password = "Zobem";
		
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue ();
		
		request.lstStringValue.Add (deviceId);
		request.lstStringValue.Add (password);
		//"Thong tin config client
		request.lstStringValue.Add ("0");
		request.lstStringValue.Add ("ANDROID");
		request.lstStringValue.Add ("android");
		request.lstStringValue.Add ("1.4.3"); //app version
		
		//cp code
		request.lstStringValue.Add (RallatorConstants.CP_CODE);
		
		//market
		request.lstStringValue.Add ("");
		
		request.lstStringValue.Add (RallatorContext.GetInstance().mInfo.deviceId);
		request.lstStringValue.Add (RallatorContext.GetInstance().clientIp);
		
		SendProto(357, request);
	}
	
	public void SendFeedback(string feedback)
	{
		rallator.proto.CommonString request = new rallator.proto.CommonString ();
		request.value = feedback;
		
		SendProto(151, request);
	}
	
	/// <summary>
	/// Hashes fixed text around the username, device id and cancelId with MD5, formats the result
	/// as lowercase hex, and sends it with the registration fields under service 0. Any exception
	/// ends the call without sending and without a log line.
	/// </summary>
	public void Register(string username, string password, string sessionId, string phone)
	{
		try{
			// cancelId stays empty, so the hashed text is only the prefix, username, device id and
			// suffix.
			string cancelId = string.Empty;
			string md5 = string.Empty;
			
			string deviceId = RallatorUtil.GetDeviceId();
			
			string buyCode = "td13" + username + deviceId + cancelId + "31dt";
			
			byte[] hashBytes = MD5.GetMd5Bytes(buyCode);
			// Convert the hash bytes to a string (base 16)
			var HashString = new System.Text.StringBuilder();
			// x2 gives two lowercase hex digits per byte and keeps a leading zero: byte 0x0A
			// becomes "0a", so the 16 MD5 bytes make 32 characters.
			for (int i = 0; i < hashBytes.Length; i++)
			{
				HashString.Append(hashBytes[i].ToString("x2"));
			}
			md5 = HashString.ToString();
			
			rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue ();
			//"Gia tri tham so
			request.lstStringValue.Add (username);
			request.lstStringValue.Add (password);
			request.lstStringValue.Add (sessionId);
			request.lstStringValue.Add (cancelId); //cancelId
			request.lstStringValue.Add (phone); //phone no
			
			request.lstStringValue.Add ("0");
			
			//"Thong tin client
			request.lstStringValue.Add ("1.4.3");
			request.lstStringValue.Add ("android");
			
			//cp code
			request.lstStringValue.Add (RallatorConstants.CP_CODE);
			
			// device id
			request.lstStringValue.Add (deviceId);
			
			//market code
			request.lstStringValue.Add (string.Empty);
			request.lstStringValue.Add (md5);
			request.lstStringValue.Add (RallatorContext.GetInstance().clientIp);
			SendProto(0, request);
			
		} catch(Exception e){
		}
	}
	
	/// <summary>
	/// Sends the raw image bytes as the body, without going through SendProto's serializer.
	/// </summary>
	public void UploadAvatarImage(byte[] arrByte)
	{
		SendPacket(new K2Packet(3003, arrByte));
	}
	
	public void SetAvatar(String avatarName)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue ();
		request.lstIntValue.Add (0);
		request.lstStringValue.Add (avatarName);
		SendProto(251, request);
	}
	
	public void Logout()
	{
		SendProto(7);
	}
	
	/// <summary>
	/// Three strings under service 150: app version, CP code and platform.
	/// </summary>
	public void RequestInitConfig()
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue();
		
		//"Thong tin config client
		request.lstStringValue.AddRange(new string[] {
			"1.4.3",		//app version
			RallatorConstants.CP_CODE,
			"android"
		});
		
		SendProto(150, request);
	}
	
	/// <summary>
	/// Sends an empty id list, so only the game code goes out, then records gameCode as the
	/// context's current game. JoinRandomTable, GetTop100, GameGetTicket and SlotMachineGetAward
	/// read that value later.
	/// </summary>
	public void RequestTablePartByPart(string gameCode)
	{
		RequestTablePartByPart(gameCode, new List<long>());
		
		RallatorContext.GetInstance().mInfo.currentGameCode = gameCode;
	}
	
	/// <summary>
	/// A null or empty list adds no ints, giving the same request as the one-argument overload but
	/// without updating the current game code.
	/// </summary>
	public void RequestTablePartByPart(string gameCode, List<long> lstInt)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue ();
		
		request.lstStringValue.Add(gameCode);
		
		if(lstInt!=null && lstInt.Count >0)
		{
			request.lstIntValue.AddRange(lstInt);
		}
		
		SendProto(354, request);
	}
	
	/// <summary>
	/// Body-less reply under service 253.
	/// </summary>
	public void SendPong()
	{
		SendProto(253);
	}
	
	public void LeaveRoom()
	{
		SendProto(4);
	}
	
	public void checkServerInfor(string ip, string port)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue ();
		request.lstStringValue.Add(ip);
		request.lstStringValue.Add(port);
		
		SendProto(3502, request);
	}
	
	/// <summary>
	/// An empty string fills the password slot, so the message has the same layout as the overload
	/// that takes a password.
	/// </summary>
	public void JoinTable(int roomId, int tableId)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue ();
		
		request.lstStringValue.Add(string.Empty);
		
		request.lstIntValue.Add (roomId);
		request.lstIntValue.Add (tableId);
		
		SendProto(51, request);
	}
	
	public void JoinTable(int roomId, int tableId, string pwd)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue ();
		
		request.lstStringValue.Add(pwd);
		
		request.lstIntValue.Add (roomId);
		request.lstIntValue.Add (tableId);
		
		SendProto(51, request);
	}
	
	/// <summary>
	/// Resolves to the (int, string) overload below, which sends only the table id and an empty
	/// password, with no room id.
	/// </summary>
	public void JoinTable(int tableId)
	{
		JoinTable(tableId, string.Empty);
	}
	
	/// <summary>
	/// Uses the game code last recorded by RequestTablePartByPart(string).
	/// </summary>
	public void JoinRandomTable()
	{
		rallator.proto.CommonString request = new rallator.proto.CommonString ();
		request.value = RallatorContext.GetInstance().mInfo.currentGameCode;

		SendProto(351, request);
	}
	
	/// <summary>
	/// Same service 351 as the one-field overload, but it sends a vector with game code, min and
	/// max instead of a single string.
	/// </summary>
	public void JoinRandomTable(long min, long max)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue ();
		request.lstStringValue.Add(RallatorContext.GetInstance().mInfo.currentGameCode);
		request.lstIntValue.Add(min);
		request.lstIntValue.Add(max);
		
		SendProto(351, request);
	}
	
	public void JoinRandomTable(string gamecode, long min, long max)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue ();
		request.lstStringValue.Add(gamecode);
		request.lstIntValue.Add(min);
		request.lstIntValue.Add(max);
		
		SendProto(351, request);
	}
	
	/// <summary>
	/// Ints in order: player count, blind, and quick flag as 1 or 0; strings: game code, then table
	/// password.
	/// </summary>
	public void CreateGambTable(int numPlayer, long blind, string gameCode, string tblPwd, bool quick)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue ();
		
		request.lstIntValue.Add (numPlayer);
		request.lstIntValue.Add (blind);
		request.lstIntValue.Add (quick ? 1 : 0);
		
		request.lstStringValue.Add (gameCode);
		request.lstStringValue.Add (tblPwd); // pwd
		
		SendProto(350, request);
	}
	
	public void PokerStandUp()
	{
		SendProto(501);
	}
	
	public void PokerPingToStart()
	{
		SendProto(517);
	}
	
	public void PokerCheck()
	{
		SendProto(506);
	}
	
	public void PokerCall()
	{
		SendProto(507);
	}
	
	public void PokerFold()
	{
		SendProto(510);
	}
	
	public void PokerBet(long bet)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue ();
		
		request.lstIntValue.Add ((int)bet);
		
		SendProto(508, request);
	}
	
	public void PokerRaise(long raise)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue ();
		
		request.lstIntValue.Add ((int)raise);
		
		SendProto(509, request);
	}
	
	/// <summary>
	/// Ints in order: buy-in, seat position, auto flag.
	/// </summary>
	public void PokerBuyIn(long buyin, int pos, int auto)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue ();
		
		request.lstIntValue.Add (buyin);
		request.lstIntValue.Add (pos);
		request.lstIntValue.Add (auto);
		
		SendProto(500, request);
	}
	
	public void JoinTable(int tableId, string password)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue ();
		
		request.lstStringValue.Add (password); // password
		
		request.lstIntValue.Add (tableId);
		
		SendProto(51, request);
	}
	
	public void LeaveTable()
	{
		SendProto(52);
	}
	
	public void ToggleReady()
	{
		SendProto(53);
	}
	
	public void StartGame()
	{
		SendProto(54);
	}
	
	public void SetBlind(long blind)
	{
		rallator.proto.CommonInt request = new rallator.proto.CommonInt ();
		
		request.value = blind;
		
		SendProto(70, request);
	}
	
	public void RequestListInvite()
	{
		rallator.proto.CommonInt request = new rallator.proto.CommonInt ();
		request.value = 0;// my tables
		
		SendProto(87, request);
	}
	
	public void InvitePlayer(string username)
	{
		rallator.proto.CommonString request = new rallator.proto.CommonString ();
		request.value = (username);
		
		SendProto(67, request);
	}
	
	public void SetNumPlayer(int numPlayer)
	{
		rallator.proto.CommonInt request = new rallator.proto.CommonInt ();
		request.value = (numPlayer); // num player
		
		SendProto(74, request);
	}
	
	public void SendChatMessage(string message)
	{
		rallator.proto.CommonString request = new rallator.proto.CommonString ();
		request.value = message;
		
		SendProto(50, request);
	}
	
	public void KickPlayer(string username)
	{
		rallator.proto.CommonString request = new rallator.proto.CommonString ();
		request.value = username;
		
		SendProto(60, request);
	}
	
	public void SetQuickPlayMode(bool quikPlay)
	{
		rallator.proto.CommonInt request = new rallator.proto.CommonInt ();
		request.value = (quikPlay ? 1 : 0);
		
		SendProto(91, request);
	}
	
	public void SetChatVoiceMode(bool voice)
	{
		rallator.proto.CommonInt request = new rallator.proto.CommonInt ();
		request.value = (voice ? 1 : 0);
		
		SendProto(92, request);
	}
	
	public void SetTablePwd(string password)
	{
		rallator.proto.CommonString request = new rallator.proto.CommonString ();
		request.value = (password);
		
		SendProto(73, request);
	}
	
	public void ResumeGame()
	{
		SendProto(222);
	}
	
	public void RequestResumeInfo()
	{
		SendProto(3007);
	}
	
	public void TLSkipTurn()
	{
		SendProto(72);
	}
	
	public void TLDropCard(List<int> arrCardId)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue ();
		
		// chuyen tu kieu int sang long
		request.lstIntValue.AddRange (RallatorUtil.ConvertListIntToLong (arrCardId));
		
		SendProto(57, request);
	}
	
	/// <summary>
	/// Service 85 is shared with SamBoSam; the value 2 here and 1 there is what separates them.
	/// </summary>
	public void SamBaoSam()
	{
		rallator.proto.CommonInt request = new rallator.proto.CommonInt ();
		request.value = 2;
		SendProto(85, request);
	}
	
	public void SamBoSam()
	{
		rallator.proto.CommonInt request = new rallator.proto.CommonInt ();
		request.value = 1;
		
		SendProto(85, request);
	}
	
	public void BacayFlipCard(int cardId)
	{
		BacayFlipCard(new List<int>(new []{cardId}));
	}
	
	public void BacayFlipCard(List<int> lstCardId)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue();
		
		request.lstIntValue.AddRange (RallatorUtil.ConvertListIntToLong (lstCardId));
		
		SendProto(200, request);
	}

	public void ChuongPrivateBet(int pos, long deposit)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue ();
		
		request.lstIntValue.Add (pos);
		request.lstIntValue.Add (deposit);
		
		SendProto(86, request);
	}
	
	public void ChuongConfirmPrivateBet(int pos)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue ();
		
		request.lstIntValue.Add (pos);
		
		SendProto(89, request);
	}

	public void LiengUpBo()
	{
		SendProto(78);
	}
	
	public void LiengTo(long koin)
	{
		rallator.proto.CommonInt request = new rallator.proto.CommonInt ();
		request.value = koin;
		
		SendProto(76, request);
	}
	
	/// <summary>
	/// Service 57 is also used by TLDropCard, but here the card goes as a single CommonInt instead
	/// of a vector.
	/// </summary>
	public void PhomDropCard(int cardId)
	{
		rallator.proto.CommonInt request = new rallator.proto.CommonInt ();
		request.value = cardId;
		
		SendProto(57, request);
	}
	
	public void PhomDrawCard()
	{
		SendProto(55);
	}
	
	/// <summary>
	/// Service 61 with a CommonInt 0; PhomGui uses the same id with a vector of card ids.
	/// </summary>
	public void PhomDenyGui()
	{
		rallator.proto.CommonInt request = new rallator.proto.CommonInt ();
		request.value = 0;
		
		SendProto(61, request);
	}
	
	/// <summary>
	/// One inner vector per group of cards, in the order of arrPhom; an empty arrPhom sends an
	/// empty list.
	/// </summary>
	public void PhomU(List<List<int>> arrPhom)
	{
		rallator.proto.PhomListBo request = new rallator.proto.PhomListBo ();
		
		foreach (List<int> p in arrPhom)
		{
			rallator.proto.CommonVectorValue vProto= new rallator.proto.CommonVectorValue ();
			
			vProto.lstIntValue.AddRange(RallatorUtil.ConvertListIntToLong(p));
			
			request.listPhom.Add(vProto);
		}
		
		SendProto(63, request);
	}
	
	public void PhomGui(List<int> arrCardId)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue ();
		
		List<long> lstCardId = RallatorUtil.ConvertListIntToLong(arrCardId);
		foreach (long item in lstCardId)
			request.lstIntValue.Add(item);
		
		SendProto(61, request);
	}
	
	public void PhomCatchCard(List<int> arrCardId)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue ();
		
		request.lstIntValue.AddRange(RallatorUtil.ConvertListIntToLong (arrCardId));
		
		SendProto(56, request);
	}
	
	/// <summary>
	/// Unlike PhomU, a null arrPhom is allowed here and sends an empty list under service 58.
	/// </summary>
	public void PhomHa(List<List<int>> arrPhom)
	{
		rallator.proto.PhomListBo request = new rallator.proto.PhomListBo ();
		
		if(arrPhom!= null)
		foreach (List<int> p in arrPhom)
		{
			rallator.proto.CommonVectorValue vProto = new rallator.proto.CommonVectorValue ();
			List<long> value = RallatorUtil.ConvertListIntToLong(p);
			vProto.lstIntValue.AddRange(value);
			
			request.listPhom.Add(vProto);
		}
		
		SendProto(58, request);
	}
	
	public void BinhArrangeCardDone(List<int> arrCardId)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue();
		
		request.lstIntValue.AddRange (RallatorUtil.ConvertListIntToLong (arrCardId));
		
		SendProto(98, request);
	}

	/// <summary>
	/// RequestTopRich, RequestTopLevel and RequestTopVip all use service 45 and differ only in the
	/// string sent.
	/// </summary>
	public void RequestTopRich()
	{
		rallator.proto.CommonString request = new rallator.proto.CommonString ();
		request.value = "rich";
		
		SendProto(45, request);
	}
	
	public void RequestTopLevel(string gameCode)
	{
		rallator.proto.CommonString request = new rallator.proto.CommonString ();
		request.value = gameCode;
		
		SendProto(45, request);
	}

	public void RequestTopVip()
	{
		rallator.proto.CommonString request = new rallator.proto.CommonString ();
		request.value = ("vip");
		
		SendProto(45, request);
	}
	
	public void UpdatePhone(long type, string code)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue ();
		request.lstIntValue.Add (type);
		request.lstStringValue.Add (code);
		
		SendProto(30005, request);
	}
	
	/// <summary>
	/// Type goes in the int list; username, then token, in the string list.
	/// </summary>
	public void RecoverPwd(int type, string usenrname, string token)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue ();
		
		request.lstIntValue.Add (type);
		request.lstStringValue.Add (usenrname);
		request.lstStringValue.Add (token);
		
		SendProto(30006, request);
	}

	/// <summary>
	/// The strings go as issuer, serial, code, which is not the parameter order of code before
	/// serial.
	/// </summary>
	public void NapTheCao(string issuer, string cardCode, string cardSerial, int type)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue ();
		
		request.lstStringValue.Add (issuer);
		request.lstStringValue.Add (cardSerial);
		request.lstStringValue.Add (cardCode);
		request.lstIntValue.Add (type);
		
		SendProto(38, request);
	}
	
	public void RequestUserInfo(string username)
	{
		rallator.proto.CommonString request = new rallator.proto.CommonString ();
		request.value = username;
		
		SendProto(10, request);
	}
	
	public void ChangePassword(string newPwd)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue ();
		
		request.lstStringValue.Add (newPwd);
		SendProto(33, request);
	}
	
	public void readMessage(int id)
	{
		rallator.proto.CommonInt request = new rallator.proto.CommonInt ();
		request.value = id;
		SendProto(21, request);
	}
	
	/// <summary>
	/// Always asks for category 0, page 1.
	/// </summary>
	public void RequestListMessage()
	{
		int category = 0; //rolection receiver
		int page = 1;
		
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue();
		request.lstIntValue.Add(category);
		request.lstIntValue.Add (page);
		
		SendProto(12, request);
	}
	
	public void RequestListFriend2(string username)
	{
		rallator.proto.CommonString request = new rallator.proto.CommonString ();
		request.value = username;
		
		SendProto(30, request);
	}
	
	/// <summary>
	/// Records gamecode in the context's lastHelp before the request goes out.
	/// </summary>
	public void RequestHelp(string gamecode)
	{
		RallatorContext.GetInstance().lastHelp = gamecode;
		rallator.proto.CommonString request = new rallator.proto.CommonString ();
		request.value = gamecode;
		
		SendProto(332, request);
	}
	
	public void UpdateGender(int gender)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue();
		
		request.lstIntValue.Add(gender);
		
		SendProto(41, request);
	}
	
	public void RequestMissionStatus()
	{
		SendProto(3500);
	}
	
	public void GetMissonNewStyle()
	{
		SendProto(3505);
	}
	
	/// <summary>
	/// The strings are written as message, recipient, title, not in parameter order.
	/// </summary>
	public void SendMessage(string toUserName, string title, string message)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue();
		
		request.lstStringValue.Add (message);
		request.lstStringValue.Add (toUserName);
		request.lstStringValue.Add (title);
		
		SendProto(11, request);
	}
	
	public void DeleteMessage(int msgId)
	{
		rallator.proto.CommonInt request = new rallator.proto.CommonInt ();
		request.value = msgId;
		
		SendProto(13, request);
	}
	
	public void DeleteFriend(string username)
	{
		rallator.proto.CommonString request = new rallator.proto.CommonString ();
		request.value = username;
		
		SendProto(17, request);
	}
	
	public void MakeFriend(string username)
	{
		rallator.proto.CommonString request = new rallator.proto.CommonString ();
		request.value = username;
		
		SendProto(15, request);
	}
	
	/// <summary>
	/// AcceptFriend and DenyFriend share service 16 and differ only in the int: 1 to accept, 0 to
	/// deny.
	/// </summary>
	public void AcceptFriend(string username)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue ();
		request.lstStringValue.Add (username);
		request.lstIntValue.Add (1);
		
		SendProto(16, request);
	}
	
	public void DenyFriend(string username)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue ();
		request.lstStringValue.Add (username);
		request.lstIntValue.Add (0);
		
		SendProto(16, request);
	}
	
	public void UpdateBalance()
	{
		SendProto(25);
	}

	public void RequestKmMessage()
	{
		SendProto(3006);
	}	
	
	public void CheckTopUpType()
	{
		SendProto(3005);
	}

	public void GetLstBlind()
	{
		SendProto(152);
	}

	public void FreeKoinWithFacebook1(string fbid)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue();
		
		request.lstStringValue.Add(fbid);
		
		SendProto(3605, request);
	} 
	
	public void MissionCompleted(int id, string fbid)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue();
		
		request.lstIntValue.Add(id);
		
		request.lstStringValue.Add(fbid);
		
		SendProto(3504, request);
	}
	
	/// <summary>
	/// One string per id, in list order; an empty list sends an empty vector.
	/// </summary>
	public void MissionFbInviteCompleted(List<string> toIds)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue();
		
		foreach(string id in toIds)
		{
			request.lstStringValue.Add(id);
		} 
		
		SendProto(40000, request);
	}
	//-------------------------------------- xoc dia -----------------------------------
	public void RouletteJacpotRuler()
	{
		SendProto(64002);
	}
	/// <summary>
	/// Ints: side, amount, and ticket flag as 1 or 0.
	/// </summary>
	public void setXocdiaDeposit(int chanle, long deposit, bool isTicket)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue();
		
		request.lstIntValue.Add(chanle);
		request.lstIntValue.Add(deposit);
		request.lstIntValue.Add(isTicket?1:0);
		
		SendProto(202, request);
	}
	
	public void XocdiaMyHistory()
	{
		SendProto(211);
	}
	
	public void XocdiaCancelHost()
	{
		SendProto(210);
	}
	
	public void XocdiaBanCua()
	{
		SendProto(203);
	}
	
	/// <summary>
	/// The long is boxed and handed to SendProto as its proto, so BmLibSerializer receives the bare
	/// number as the payload; setXocdiaDeposit2 also uses service 204.
	/// </summary>
	public void XocdiaMuaCua (long money)
	{
		SendProto(204, money);
	}
	
	public void lamcai()
	{
		SendProto(208);
	}
	
	public void XocdiaGetKetqua()
	{
		SendProto(209);
	}
	
	public void huycuoc()
	{
		SendProto(199);
	}
	public void gapdoi()
	{
		SendProto(197);
	}
	public void datlai()
	{
		SendProto(198);
	}
	public void setXocdiaDeposit2(int chanle, long deposit)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue();
		
		request.lstIntValue.Add(chanle);
		request.lstIntValue.Add(deposit);
		
		SendProto(204, request);
	}
	/// <summary>
	/// Wraps the type in a CommonInt through genIntProto.
	/// </summary>
	public void setCaiHo(int type)
	{
		SendProto(206, genIntProto(type));
	}
	
	/// <summary>
	/// Builds a CommonInt holding value, for requests whose whole body is one number.
	/// </summary>
	protected rallator.proto.CommonInt genIntProto(int value)
	{
		return new rallator.proto.CommonInt() { value = value };
	}
	/// <summary>
	/// Sends the card id wrapped by genIntProto under service 518.
	/// </summary>
	public void xitoChooseCard(int cardId)
	{
		rallator.proto.CommonInt request = new rallator.proto.CommonInt();
		
		request.value = cardId;
		
		SendProto(518, genIntProto(cardId));

	}
	
	#region Quay qua may mắn
	/// <summary>
	/// GetQuay and GetQuayInfo send the same ids, 3512 and 3511, as VQMMSpin and VQMMJoin.
	/// </summary>
	public void GetQuay()
	{
		SendProto(3512);
	}
	
	public void GetQuayInfo()
	{
		SendProto(3511);
	}
	#endregion

	#region Event
	
	public void GetMoreConfig()
	{
		SendProto(20006);
	}
	
	
	public void GetEvent()
	{
		///Nhan su kien
		SendProto(3521);
		
	}
	
	public void GetNotifyContent()
	{
		SendProto(3507);
	}
	
	public void GetTopEvent(int id)
	{
		///Lay top su kien
		rallator.proto.CommonInt request = new rallator.proto.CommonInt();
		request.value = id;
		
		SendProto(3522, request);
	}
	
	public void GetGift(string code)
	{
		rallator.proto.CommonString request = new rallator.proto.CommonString();
		request.value = code;
		
		SendProto(3531, request);
	}
	
	public void GetNapQuayInfo()
	{
		SendProto(3541);
	}
	
	public void GetNapQuayResult()
	{
		SendProto(3542);
	}
	
	public void GetMyEventInfo(int id)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue();
		request.lstIntValue.Add(id);
		
		SendProto(3523, request);
	}
	
	#endregion
	
	public void GetHomeMessage()
	{
		SendProto(3550);
	}
	
	#region chuyen xu
	
	/// <summary>
	/// Ints: amount, then target id; the description is the one string.
	/// </summary>
	public void TranferXu(long xu, long id, string description)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue();
		request.lstIntValue.Add(xu);
		request.lstIntValue.Add(id);
		request.lstStringValue.Add(description);
		
		SendProto(3515, request);
	}
	
	public void ReceiveXu(long id, long xu)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue();
		request.lstIntValue.Add(id);
		request.lstIntValue.Add(xu);
		
		SendProto(3516, request);
	}
	
	public void ListTransferXu(long type)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue();
		request.lstIntValue.Add(type);
		
		SendProto(3517, request);
	}
	
	public void ListUser(string screenname)
	{
		rallator.proto.CommonString request = new rallator.proto.CommonString();
		request.value = screenname;
		
		SendProto(3519, request);
	}
	#endregion

	#region merchant
	public void ListMerchant()
	{
		SendProto(3520);
	}
	#endregion
	
	#region taixiu
	
	/// <summary>
	/// Two-int form of the service 326 request; the one-argument overload below sends only top.
	/// </summary>
	public void TaixiuTopEvent(long top, long time)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue();
		request.lstIntValue.Add(top);
		request.lstIntValue.Add(time);
		Debug.Log("TaixiuTopEvent =" + top + "  " + time);
		SendProto(326, request);
	}
	
	public void TaixiuTopEventRuler()
	{
		SendProto(334);
	}
	
	public void TaixiuTopEvent(long top)
	{
		Debug.Log("TaixiuTopEvent =" + top);
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue();
		request.lstIntValue.Add(top);
		SendProto(326, request);
	}
	
	public void TaixiuState()
	{
		SendProto(248);
	}
	
	public void TaixiuMyHistory()
	{
		SendProto(23802);
	}
	
	public void TaixiuMatchHistory()
	{
		SendProto(323);
	}
	
	public void TaixiuJoin()
	{
		SendProto(322);
	}
	
	public void TaixiuHistory()
	{
		SendProto(319);
	}
	
	public void TaixiuLeave()
	{
		SendProto(321);
	}
	
	/// <summary>
	/// Service 323 again, but with a CommonInt id; the parameterless overload sends no body.
	/// </summary>
	public void TaixiuMatchHistory(long id)
	{
		rallator.proto.CommonInt request = new rallator.proto.CommonInt();
		request.value = id;
		
		SendProto(323, request);
	}
	
	/// <summary>
	/// Ticket ids come first, then type, money and money type, so those three are always the last
	/// three ints; for example two tickets give five ints. A null ticketUsed makes AddRange throw
	/// before anything is sent.
	/// </summary>
	public void TaixiuBet(long type, long money, long moneytype, long[] ticketUsed)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue();
		
		request.lstIntValue.AddRange(ticketUsed);
		
		request.lstIntValue.Add(type);
		request.lstIntValue.Add(money);
		request.lstIntValue.Add(moneytype);
		
		SendProto(246, request);
	}
	
	public void TaixiuTop()
	{
		SendProto(3524);
	}
	
	public void TaixiuThongke()
	{
		SendProto(325);
	}
	
	#endregion
	
	#region Chuyen tien
	public void PutXu(long money, long type)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue();
		
		request.lstIntValue.Add(money);
		request.lstIntValue.Add(type);
		
		SendProto(3551, request);
	}
	
	public void PutXuVip(long money, long type)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue();
		
		request.lstIntValue.Add(money);
		request.lstIntValue.Add(type);
		
		SendProto(3552, request);
	}
	#endregion

	#region Iap
	/// <summary>
	/// Service 3008 serves both stores: one string here, three in IapAndroidVerify.
	/// </summary>
	public void IapIosVerify(string receipt)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue();
		
		request.lstStringValue.Add(receipt);
		
		SendProto(3008, request);
	}
	
	/// <summary>
	/// The strings go as token, sku id, package name, the reverse of the parameter order.
	/// </summary>
	public void IapAndroidVerify(string pkn, string skuid, string token)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue();
		
		request.lstStringValue.Add(token);
		request.lstStringValue.Add(skuid);
		request.lstStringValue.Add(pkn);
		
		SendProto(3008, request);
	}

	/// <summary>
	/// Plain holder of five public string fields with no behaviour of its own.
	/// </summary>
	public class AndroidPayment
	{
		public string clientId;
		public string clientSecret;
		public string packageName;
		public string productId;
		public string purchaseToken;
		public AndroidPayment()
		{
			
		}
	}
	
	#endregion
	
	#region Cashout
	
	/// <summary>
	/// The transaction id goes in the string list and the type in the int list.
	/// </summary>
	public void CashoutCancel(long type, string transactionid)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue();
		request.lstStringValue.Add(transactionid);
		request.lstIntValue.Add(type);
		
		SendProto(3025, request);
	}
	
	public void CashoutHistory()
	{
		SendProto(3022);
	}
	
	public void CardCashout(string issuer, long cardValue, long total)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue();
		request.lstStringValue.Add(issuer);
		request.lstIntValue.Add(cardValue);
		request.lstIntValue.Add(total);
		
		SendProto(3021, request);
	}
	
	public void ItemCashout(long key)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue();
		request.lstIntValue.Add(key);
		
		SendProto(3024, request);
	}
	#endregion
	
	#region Event Name
	public void BoomEvent()
	{
		SendProto(3561);
	}
	
	public void BoomEventBalance(string gamecode)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue();
		request.lstStringValue.Add(gamecode);
		
		SendProto(3562, request);
	}
	#endregion
	
	#region goldSilver
	public void GoldToSilver(long gold)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue();
		
		request.lstIntValue.Add(gold);
		
		SendProto(3553, request);
	}
	#endregion
	
	/// <summary>
	/// Five strings in fixed order: app version, CP code, platform, the imei argument and a
	/// constant.
	/// </summary>
	public void CheckInstall(string imei)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue();
		
		request.lstStringValue.AddRange (new string[] { 
			"1.4.3", 
			RallatorConstants.CP_CODE,
			"android",
			imei,
			"jdoe"
		});
		
		Debug.Log("CheckInstall imei " + imei);
		
		SendProto(3023, request);
	}
	
	public void ChatVoice(String username, String data)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue();
		
		request.lstStringValue.AddRange (new string[]{
			username,
			data
		});
		
		SendProto(23910, request);
	}
	
	/// <summary>
	/// Blind values fill the int list in order; the game code is the one string.
	/// </summary>
	public void GetListTicketOnGame(List<long> blinds,String gamecode)
	{
		rallator.proto.CommonVectorValue request =new rallator.proto.CommonVectorValue();
		request.lstIntValue.AddRange(blinds);
		request.lstStringValue.Add(gamecode);
		SendProto(3611,request);
	}
	
	/// <summary>
	/// tickets and values share one int list, so where one ends and the other begins depends on
	/// tickets.Length; the log line shows the full list before sending.
	/// </summary>
	public void BaucuasvBet(long[] tickets, List<long> values)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue();
		request.lstIntValue.AddRange(tickets);
		request.lstIntValue.AddRange(values);
		Debug.Log("------bet ===="+RallatorUtil.ListLongToString(request.lstIntValue));
		SendProto(23350, request);

	}

	public void BaucuasvJoin()
	{
		SendProto(23355);
	}
	
	public void BaucuasvLeave()
	{
		SendProto(23356);
	}
	
	public void BaucuasvHistory()
	{
		SendProto(23357);
	}
	
	public void BaucuasvTop()
	{
		SendProto(23359);
	}
	
	public void BaucuasvLastBet(int type)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue();
		request.lstIntValue.Add(type);
		SendProto(23358, request);

	}
	
	#region Quay_vqmm
	/// <summary>
	/// Same ids as GetQuayInfo and GetQuay.
	/// </summary>
	public void VQMMJoin()
	{
		SendProto(3511);
	}
	
	public void VQMMSpin()
	{
		SendProto(3512);
	}
	#endregion
	
	#region MiniPoker
	public void MiniPokerTop()
	{
		SendProto (3602);
	}
	
	public void MiniPokerHistory()
	{
		SendProto (4002);
	}
	
	public void MiniPokerJoin()
	{
		Debug.Log("MiniPokerJoin");
		SendProto (4000);
	}
	
	public void MiniPokerSpin(long val)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue();
		request.lstIntValue.Add(val);
		SendProto (4001, request);
	}
	#endregion
	
	#region
	public void SlotMachineMiniPlay(int index)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue();
		request.lstIntValue.Add(index);
		SendProto (10015, request);
	}
	#endregion
	
	#region Blackjack
	public void BlackjackState()
	{
		SendProto(10076);
	}
	
	/// <summary>
	/// Ints: index, type, amount, and ticket flag as 1 or 0.
	/// </summary>
	public void BlackjackBet(long indexBet, long typeBet, long moneyBet, bool isTicket)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue();
		request.lstIntValue.Add(indexBet);
		request.lstIntValue.Add(typeBet);
		request.lstIntValue.Add(moneyBet);
		request.lstIntValue.Add(isTicket ? 1 : 0);
		
		SendProto(10051, request);
	}
	
	public void BlackjackReBet()
	{
		SendProto(10053);
	}
	
	public void BlackjackBetX2()
	{
		SendProto(10049);
	}
	
	public void BlackjackReady()
	{
		SendProto(10052);
	}
	
	public void BlackjackClearBet()
	{
		SendProto(10054);
	}
	
	public void BlackjackInsurance(List<int> lst)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue();
		
		request.lstIntValue.AddRange(RallatorUtil.ConvertListIntToLong (lst));
		SendProto(10057, request);
	}
	
	public void BlackjackHit()
	{
		SendProto(10063);
	}
	
	public void BlackjackStand()
	{
		SendProto(10064);
	}
	
	public void BlackjackSurrender()
	{
		SendProto(10060);
	}
	
	public void BlackjackDouble()
	{
		SendProto(10062);
	}
	
	public void BlackjackSplit()
	{
		SendProto(10061);
	}
	#endregion
	
	#region Slotmachine
	public void SlotMachineGetMainConfig()
	{
		SendProto(20008);
	}
	
	public void SlotMachineGetEvent()
	{
		SendProto(3600);
	}
	
	public void SlotMachineRequestEvent(long eventid)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue();
		request.lstIntValue.Add(eventid);
		SendProto(10017, request);
	}
	
	public void SlotMachineJoinEvent(long id, long ticket)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue();
		request.lstIntValue.Add(id);
		request.lstIntValue.Add(ticket);
		SendProto(10018, request);
	}
	
	public void SlotMachineJoinEvent(long id)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue();
		request.lstIntValue.Add(id);
		SendProto(10018, request);
	}
	
	public void SlotMachineGetEventRanking()
	{
		SendProto(10020);
	}
	
	public void SlotMachineGetEventOnRoom()
	{
		SendProto(10019);
	}
	
	public void SlotMachineGetEventDetail(long id)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue();
		request.lstIntValue.Add(id);
		SendProto(10021, request);
	}
	
	public void SlotMachineCandyGetConfig()
	{
		SendProto(10011);
	}
	
	public void SlotMachineGetConfig()
	{
		SendProto(10010);
	}
	
	public void SlotMachineListAward()
	{
		SendProto(10026);
	}
	
	public void SlotMachineGetAwardOfLeague(long id)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue();
		request.lstIntValue.Add(id);
		SendProto(3525, request);
	}
	
	/// <summary>
	/// Page number plus the context's current game code.
	/// </summary>
	public void GetTop100(long page)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue();
		request.lstIntValue.Add(page);
		request.lstStringValue.Add(RallatorContext.GetInstance().mInfo.currentGameCode);
		SendProto(3601, request);
	}
	
	public void SlotMachineAwardDetail(long id)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue();
		request.lstIntValue.Add(id);
		SendProto(10027, request);
	}
	
	/// <summary>
	/// Blind first, then each payline widened to long; a null payline sends the blind alone.
	/// </summary>
	public void SlotMachinePlay(long blind, List<int> payline)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue();
		
		request.lstIntValue.Add(blind);
		if (payline != null)
		{
			foreach (int line in payline)
			{
				request.lstIntValue.Add((long)line);
			}
		}
		
		SendProto(10014, request);
	}
	
	
	public void SlotMachineCandyPlay(long blind)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue();
		
		request.lstIntValue.Add(blind);
		
		SendProto(10029, request);
	}
	
	public void SlotMachinePersonal(long page)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue();
		
		request.lstIntValue.Add(page);
		
		SendProto(10022, request);
	}
	
	public void SlotMachineBigWin(long page)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue();
		
		request.lstIntValue.Add(page);
		
		SendProto(10023, request);
	}
	
	// server service 3610
	public void GameGetTicket()
	{
		// Sends only the current game code held in the context.
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue();
		request.lstStringValue.Add(RallatorContext.GetInstance().mInfo.currentGameCode);
		SendProto(3610,request);
	}

	/// <summary>
	/// Game code as the string and page as the int.
	/// </summary>
	public void SlotMachineGetAward(long page)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue();
		
		request.lstStringValue.Add(RallatorContext.GetInstance().mInfo.currentGameCode);
		request.lstIntValue.Add(page);
		
		SendProto(3563, request);
	}
	
	public void SlotMachineUseTicket(long id)
	{
		rallator.proto.CommonVectorValue request = new rallator.proto.CommonVectorValue();
		request.lstIntValue.Add(id);
		SendProto(10024, request);
	}
	
	#endregion
	
	#region Spin
	/// <summary>
	/// Body-less request under service 10090.
	/// </summary>
	public void SpinGetPosionAndAward()
	{
		SendProto(10090);
	}
	#endregion
}
