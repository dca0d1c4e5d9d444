/*
 * Keeps a TCP connection to a chat server. It exchanges JSON-serialized ServerMessage objects,
 * each followed by a fixed separator. ConnectToChat starts an asynchronous connect. From then on,
 * socket callbacks and timers run on background threads and add incoming messages and status
 * messages to a list guarded by _locker. RecieveMessages empties that list and raises
 * MessageReceived on the caller's thread. A ping goes out every 30000 ms, and a missing pong, a
 * closed or failing receive, or a failed connect leads to a new connect attempt. This repeats
 * until Disconnect sets _closed.
 */
using System;
using System.Net;
using System.Text;
using System.Threading;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Linq;

using Elravan.Log;

namespace Rambo.Chat
{
	public class ChatConnection
	{
		public const float RECONNECT_TIMEOUT = 10f;
		/// <summary>
		/// Appended after every outgoing JSON text and searched for in incoming text, so each
		/// message ends at its separator; a ping is written as its JSON followed by #"#.
		/// </summary>
		private const string _pckgSeparator = "#\"#";

		public event Action<ServerMessage> MessageReceived;

		/// <summary>
		/// url must be an IP literal, since IPAddress.Parse throws FormatException on a host name.
		/// The StateObject gets the same _messages list, so callbacks add to the list that
		/// RecieveMessages empties.
		/// </summary>
		public void ConnectToChat(string url, int port)
		{
			_ip = System.Net.IPAddress.Parse(url);
			_endPoint = new IPEndPoint(_ip, port);

			_so = new StateObject
			{
				Messages = _messages,
			};

			Connect(_so);
		}

		/// <summary>
		/// The list is copied and cleared under the lock, and the event is raised outside it, so
		/// background callbacks are not held up while handlers run. With no subscriber, the drained
		/// messages are discarded.
		/// </summary>
		public void RecieveMessages()
		{
			List<ServerMessage> messages;
			lock (_locker)
			{
				messages = new List<ServerMessage>(_messages);
				_messages.Clear();
			}

			if (MessageReceived != null)
				foreach (ServerMessage message in messages)
				{
					MessageReceived(message);
				}
		}
		
		public void Disconnect()
		{
			// Set first so that a connect callback, retry timer or receive failure that fires
			// later stops instead of opening a new socket.
			_closed = true;

			if (_so != null && _so.WorkSocket != null)
				_so.WorkSocket.Close();
			_so = null;

			if (_pingTimer != null)
				_pingTimer.Dispose();
			_pingTimer = null;

			if (_pongTimer != null)
				_pongTimer.Dispose();
			_pongTimer = null;

			if (_retryTimer != null)
				_retryTimer.Dispose();
			_retryTimer = null;

			lock (_locker)
			{
				_messages.Add(new ServerMessage(ServerMessageType.disconnected));
			}
		}

		/// <summary>
		/// Only these six client types are accepted; anything else, such as ping, is logged and
		/// rejected. Pings go through SendMessageToServer directly.
		/// </summary>
		public bool Send(ServerMessage message)
		{
			if (message.Type != ServerMessageType.post
				&& message.Type != ServerMessageType.auth
				&& message.Type != ServerMessageType.rename
				&& message.Type != ServerMessageType.complaint
				&& message.Type != ServerMessageType.subscribe
				&& message.Type != ServerMessageType.unsubscribe
				)
			{
				Tracer.LogWarning("Wrong data type to send : " + message.Type, TagType.Chat);
				return false;
			}

			return SendMessageToServer(message);
		}

		/// <summary>
		/// True means only that BeginSend was started. A later send failure shows up through
		/// SendBeginCallback as an error message in the queue.
		/// </summary>
		bool SendMessageToServer(ServerMessage message)
		{
			if (_so == null || _so.WorkSocket == null || !_so.WorkSocket.Connected)
			{
				SendDisconnectedMessage("socket should be connected");
				return false;
			}

			string json = JsonFx.Json.JsonWriter.Serialize(message);
			byte[] sendData = Encoding.UTF8.GetBytes(json + _pckgSeparator);
			Tracer.Log("Send : " + json, TagType.Chat);
			try
			{
				_so.WorkSocket.BeginSend(sendData, 0, sendData.Length, SocketFlags.None, SendBeginCallback, _so);
			}
			catch (Exception e)
			{
				SendDisconnectedMessage(e.Message);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Errors go into the same queue as server messages, with ErrorCode "disconnected", so the
		/// consumer sees them on its next RecieveMessages call.
		/// </summary>
		void SendDisconnectedMessage(string msg)
		{
			var error = new ServerMessage(ServerMessageType.error);
			error.ErrorCode = "disconnected";
			error.ErrorMessage = msg;
			Tracer.Log(msg, TagType.Chat);
			lock (_locker)
			{
				_messages.Add(error);
			}
		}

		/// <summary>
		/// A new socket is made for each attempt, while the same StateObject, with its buffers and
		/// message list, is reused across reconnects.
		/// </summary>
		void Connect(StateObject so)
		{
			Tracer.Log("connect chat chanel to " + _endPoint, TagType.Chat);
			so.WorkSocket = new Socket(_ip.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
			so.WorkSocket.SendTimeout = 23300;
			so.WorkSocket.ReceiveTimeout = 23300;
			so.WorkSocket.BeginConnect(_endPoint, ConnectCallback, so);
		}

		void ConnectCallback(IAsyncResult ar)
		{
			StateObject so = ar.AsyncState as StateObject;
			bool bNewTimer = false;
			try
			{
				so.WorkSocket.EndConnect(ar);
				if (!so.WorkSocket.Connected)
				{
					bNewTimer = true; ;
				}
			}
			catch (Exception e)
			{
				bNewTimer = true;
				Tracer.Log("Connection failed : " + e.Message, TagType.Chat);
			}
            finally
            {
				// One retry is scheduled after 10000 ms, unless Disconnect has run.
				if (bNewTimer && !_closed)
				{
					Tracer.Log("not Connected... retry after 10 seconds", TagType.Chat);
					_retryTimer = new System.Threading.Timer(RetryTimerCallback, so, 10000, Timeout.Infinite);
				}
            }

			if (!bNewTimer) {
				Tracer.Log("Connected", TagType.Chat);
				_pingTimer = new Timer(PingTimerCallback, so, _pingTime, _pingTime);

				// The socket is passed along with the state, so BeginRecieveCallback can tell
				// whether this socket has since been replaced.
				so.WorkSocket.BeginReceive(so.Buffer, 0, StateObject.BUFFER_SIZE, SocketFlags.None, BeginRecieveCallback, new KeyValuePair<StateObject, Socket>(so, so.WorkSocket));

				lock (_locker)
				{
					so.Messages.Add(new ServerMessage(ServerMessageType.connected));
				}
			}
		}

		void RetryTimerCallback(object state)
		{
			// The field is cleared before Connect, because Connect only starts an async connect
			// and its callback can set a new _retryTimer.
			Timer timer = _retryTimer;
			_retryTimer = null;
			if (timer != null)
				timer.Dispose();
			// A Disconnect during the wait ends the retry chain here.
			if (_closed)
				return;
			Connect(state as StateObject);
		}
		
		void BeginRecieveCallback(IAsyncResult ar)
		{
			var receiveState = (KeyValuePair<StateObject, Socket>)ar.AsyncState;
			StateObject so = receiveState.Key;
			// A completion from a socket that Reconnect has already replaced is ignored, so it
			// cannot start a second reconnect.
			if (so.WorkSocket != receiveState.Value)
				return;
			if (!so.WorkSocket.Connected) {
				Reconnect(so);
				return;
			}
			int packageSpearatorLenght = Encoding.UTF8.GetBytes(_pckgSeparator).Length;
			try
			{
				int bytesRead = so.WorkSocket.EndReceive(ar);
				
				// Zero bytes means the peer closed the connection.
				if (bytesRead > 0)
				{
					// Bytes build up across reads until a separator appears. For example, if the
					// buffer holds {"type":"post"}#"#{"ty, one 15-character message is taken, 18
					// bytes are removed, and {"ty waits for the next read.
					so.AddToLongtermBuffer(so.Buffer.Take(bytesRead));
					int separatorIndex = so.BufferedString.IndexOf(_pckgSeparator);
					while (separatorIndex >= 0)
					{
						string message = so.BufferedString.Substring(0, separatorIndex);
						Tracer.Log("Message: " + message, TagType.Chat);
						var msgObj = JsonFx.Json.JsonReader.Deserialize<ServerMessage>(message);

						// A pong only cancels the pending pong timeout and is not queued.
						if (msgObj.Type == ServerMessageType.pong) {
							Tracer.Log("pong message", TagType.Chat);
							if (_pongTimer != null)
							{
								_pongTimer.Dispose();
								_pongTimer = null;
							}
						} else {
							lock (_locker)
							{
								so.Messages.Add(msgObj);
							}
						}

						// The removal is counted in UTF-8 bytes of the message, because
						// separatorIndex is a char index and differs from the byte offset once the
						// text has non-ASCII characters.
						so.RemoveFromLongtermBuffer(Encoding.UTF8.GetBytes(message).Length + packageSpearatorLenght);
						
						separatorIndex = so.BufferedString.IndexOf(_pckgSeparator);
					}
					
					// The next receive starts only after all complete messages are taken, so only
					// one receive is outstanding at a time.
					so.WorkSocket.BeginReceive(so.Buffer, 0, StateObject.BUFFER_SIZE, SocketFlags.None, BeginRecieveCallback, new KeyValuePair<StateObject, Socket>(so, so.WorkSocket));
				}
				else
				{
					Reconnect(so);
				}
			}
			catch (Exception ex)
			{
				// Any failure, including JSON that cannot be parsed, leads to a reconnect.
				Tracer.LogError(ex.GetType() + " " + ex.Message, TagType.Chat);
				Reconnect(so);
			}
		}

		void PingTimerCallback(object state)
		{
			// While a ping still waits for its pong, later ticks send nothing. A lost pong
			// therefore causes a reconnect 60000 ms after the ping that got no answer.
			if (_pongTimer != null)
				return;

			SendMessageToServer(new ServerMessage(ServerMessageType.ping));
			_pongTimer = new Timer(PongTimerCallback, state, _pingPongTimeout, Timeout.Infinite);
		}
		
		void PongTimerCallback(object state)
		{
			_pongTimer.Dispose();
			_pongTimer = null;
			Reconnect(state as StateObject);
		}
		
		/// <summary>
		/// The disconnected message is queued before reconnecting, so the consumer sees
		/// disconnected, then connected, or further retries. The old socket is closed and replaced,
		/// so its pending receive fails the identity check in BeginRecieveCallback.
		/// </summary>
		void Reconnect(StateObject so)
		{
			Tracer.Log("try to reconnect", TagType.Chat);
			if (_closed)
			{
				Tracer.Log("socket was closed by user.", TagType.Chat);
				return;
			}

			lock (_locker)
			{
				_messages.Add(new ServerMessage(ServerMessageType.disconnected));
			}

			lock (so.WorkSocket)
			{
				if (so.WorkSocket==null)
				{
					Tracer.Log("no socket to reconnect", TagType.Chat);
					return;
				}
				so.WorkSocket.Close();
				so.WorkSocket = null;
			}
			
			if (_pingTimer != null)
				_pingTimer.Dispose();
			_pingTimer = null;
			
			if (_pongTimer != null)
				_pongTimer.Dispose();
			_pongTimer = null;
			
			Connect(so);
		}
		
		/// <summary>
		/// A send failure only queues an error message; reconnecting is left to the receive path
		/// and the ping timeout.
		/// </summary>
		void SendBeginCallback(IAsyncResult ar)
		{
			StateObject so = ar.AsyncState as StateObject;
			try
			{
				so.WorkSocket.EndSend(ar);
				Tracer.Log("Send done", TagType.Chat);
			}
			catch (Exception e)
			{
				SendDisconnectedMessage(e.Message);
			}
		}

		private bool _closed;
		private IPEndPoint _endPoint;
		private IPAddress _ip;
		private StateObject _so;
		private List<ServerMessage> _messages = new List<ServerMessage>();

		private Timer _pingTimer;
		private Timer _pongTimer;
		private Timer _retryTimer;
		/// <summary>
		/// Both values are milliseconds.
		/// </summary>
		private int _pingPongTimeout = 60000;
		private int _pingTime = 30000;


		/// <summary>
		/// Being static, this lock is shared by every ChatConnection instance.
		/// </summary>
		static object _locker = new object();
		
		/// <summary>
		/// Receive state for one connection. Buffer takes a single read of up to 1024 bytes, and
		/// the long-term buffer keeps bytes across reads until whole messages can be cut off.
		/// </summary>
		class StateObject {
			public const int BUFFER_SIZE = 1024;
			public byte[] Buffer = new byte[BUFFER_SIZE];
			
			public Socket WorkSocket;
			public List<ServerMessage> Messages;

			private List<byte> _longtermBuffer = new List<byte>();
			private string _bufferedString;
			
			public void AddToLongtermBuffer(IEnumerable<byte> bytes)
			{
				_longtermBuffer.AddRange(bytes);
				// The whole buffer is decoded again after each change. An incomplete multi-byte
				// character at the end lies after any separator found, so the messages cut off
				// before it are unaffected.
				_bufferedString = Encoding.UTF8.GetString(_longtermBuffer.ToArray());
			}
			
			public void RemoveFromLongtermBuffer(int lenght)
			{
				_longtermBuffer.RemoveRange(0, lenght);
				_bufferedString = Encoding.UTF8.GetString(_longtermBuffer.ToArray());
			}
			
			public string BufferedString
			{
				get
				{
					return _bufferedString;
				}
			}
		}
	}
}
