/*
 * Runs a background worker that sends queued packets to a TCP server one at a time and hands each
 * reply to an overridable handler. Callers set the server with SettingServerInfo, call Begin,
 * enqueue with SendPacket, then poll GetNetworkState and GetReciviePacket; Release stops the
 * worker. Each attempt opens a new connection, writes one frame (4-byte size, 4-byte type,
 * payload), reads one reply into the shared read buffer and closes. A packet stays pending until a
 * reply is accepted and is dropped after five retries. Both queues are shared with the worker
 * under locks on the queue objects.
 */
using System;
using System.Text;
using System.Net.Sockets;
using System.IO;
using System.Threading;
using System.Collections.Generic;
using Packet;

/// <summary>
/// Subclasses supply a keep-alive packet through GetAlivePacket and decode replies into _recvQueue
/// through PassingRecivePacket; the base versions return null and do nothing.
/// </summary>
public class NetworkClient
{
    public string _serverIP;
    public int _serverPort;
    /// <summary>
    /// Stop request: set by Release, checked by the worker loop, _GetSendPacket and _RecivePacket,
    /// and reset to false by the worker as it exits.
    /// </summary>
    public bool _endThread;
    public System.Threading.Thread _thread = null;
    /// <summary>
    /// SendPacket adds, the worker takes one at a time; every access locks this object.
    /// </summary>
    public Queue<PacketBase> _sendQueue = new Queue<PacketBase>();
    /// <summary>
    /// Filled by PacketSource.PassingRecivePacket on the worker thread and drained by
    /// GetReciviePacket.
    /// </summary>
    public Queue<PacketDefault> _recvQueue = new Queue<PacketDefault>();
    /// <summary>
    /// Type of the last packet given up after its retries ran out.
    /// </summary>
    public Packet.ePacket _failedSendPacket = new Packet.ePacket();

    public enum eNetworkState
    {
        none,
        stable,
        connectfailed,
        unstable
    }
    public eNetworkState _networkState = eNetworkState.none;
    /// <summary>
    /// True while no worker runs; Begin refuses to start while it is false, and Release waits on
    /// it.
    /// </summary>
    public bool _endedThread = true;

    /// <summary>
    /// SendPacket refuses new packets once the queue holds this many, so with 1 only one packet can
    /// wait at a time.
    /// </summary>
    public int _maxSendQueueSize = 1;

    /// <summary>
    /// Reused for every reply, always filled from offset 0, so its contents hold only until the
    /// next reply.
    /// </summary>
    public byte[] _readBuffer = new byte[Size.MAX_PACKET_SIZE];
    /// <summary>
    /// Milliseconds allowed for each single Read call, not for the whole reply.
    /// </summary>
    public int _readTimeOut = 1000;

    public string DebugMessage = string.Empty;

    /// <summary>
    /// Returns at once if Begin never ran. The stop flag is set before the wait so the worker
    /// leaves its loop; the wait polls once a second, so Release blocks at least until the current
    /// attempt ends.
    /// </summary>
    public void Release()
    {
        if (null == _thread)
            return;
        _endThread = true;
        lock (_sendQueue)
        {
            _sendQueue.Clear();
        }
        lock (_recvQueue)
        {
            _recvQueue.Clear();
        }
        while (false == _endedThread)
        {
            Thread.Sleep(1000);
        }
        _thread.Interrupt();
        _thread.Join();
        _thread.Abort();
        // Clearing the field makes a second Release return immediately.
        _thread = null;
    }

    public void SettingServerInfo(string serverIP, int serverPort)
    {
        _serverIP = serverIP;
        _serverPort = serverPort;
    }

    public void SetNetworkReciveTimeOut(int timeMilliSec)
    {
        // Takes effect on the next read, since _RecivePacket copies it into ReadTimeout before
        // each Read.
        _readTimeOut = timeMilliSec;
    }

    /// <summary>
    /// Returns false while a worker is still running. Queues are cleared so packets from an earlier
    /// run are not sent.
    /// </summary>
    public virtual bool Begin()
    {
        if (false == _endedThread)
        {
            return false;
        }

        lock (_sendQueue)
        {
            _sendQueue.Clear();
        }

        lock (_recvQueue)
        {
            _recvQueue.Clear();
        }

        _endedThread = false;
        _thread = new Thread(new ParameterizedThreadStart(NetworkClientThread));
        // A background thread does not keep the process alive on exit.
        _thread.IsBackground = true;
        _thread.Start(this);

        return true;
    }

    public void NetworkClientThread(object state)
    {
        // state is the instance Begin passed, so threadCommunicationData and this are the same
        // object.
        NetworkClient threadCommunicationData = (NetworkClient)state;

        // Retries of the current sendPacket: it is fetched with 0 and each failed attempt adds
        // one; the attempt made at 5 is the last, so a packet gets six tries in all.
        int curReConnectCount = 0;
        PacketBase sendPacket = null;

        while (false == threadCommunicationData._endThread)
        {
            //아직 전송하지 못한 패킷이 존재하지 않고.또한 더이상 전송을 시도하지 않아도된다면.
            if (null == sendPacket || curReConnectCount >= 5)
            {
                //최대 재접속 횟수를 초과했을경우
                if (curReConnectCount >= 5)
                {
                    if (null != sendPacket)
                    {
                        threadCommunicationData._failedSendPacket = (Packet.ePacket)sendPacket.packetType;
                    }

                    // A refused connection keeps the more specific connectfailed state instead of
                    // unstable.
                    if (threadCommunicationData._networkState != eNetworkState.connectfailed)
                        threadCommunicationData._networkState = eNetworkState.unstable;
                }
                // Waits about one second for a packet; null means only the keep-alive can be sent
                // this pass.
                threadCommunicationData._GetSendPacket(out sendPacket); //다음 전송할 패킷을 찾는다.
                curReConnectCount = 0;
            }
            else
            {
                curReConnectCount += 1;
            }

            if (threadCommunicationData._endThread)
            {
                break;
            }

            TcpClient client = null;
            // If both this and sendPacket are null there is nothing to send and the loop goes
            // round, pausing only inside _GetSendPacket.
            PacketBase alivePacket = GetAlivePacket();

            //전송할 패킷과 살아있다는 신호가 존재하지않는다면 예외처리.
            if (null == alivePacket && null == sendPacket)
            {
                continue;
            }
            try //접속 및 송수신시 발생하는 에러는 예외처리로 넘긴다.
            {

                // The constructor connects immediately and throws SocketException if it cannot.
                client = new TcpClient(threadCommunicationData._serverIP, threadCommunicationData._serverPort);

                if (false == IsConnect(client))
                {
                    threadCommunicationData._networkState = eNetworkState.connectfailed;
                    // continue still runs finally, so the client is closed.
                    continue;
                }

                NetworkStream ns = client.GetStream();

                //전송할 패킷이 우선순위에서 밀렸다면 살아있다는 패킷을 보냄.
                if (null == sendPacket)
                    threadCommunicationData._SendPacket(ns, alivePacket);
                else
                    threadCommunicationData._SendPacket(ns, sendPacket);

                //서버로부터 패킷을 받는다.
                if (_RecivePacket(client, ns, threadCommunicationData))
                {
                    // Only an accepted reply clears the packet; any other outcome retries it next
                    // pass.
                    sendPacket = null;
                }
                client.Close();
            }
            catch (ThreadInterruptedException)
            {
                // Release interrupts the thread, which ends the loop here.
                break;
            }
            catch (SocketException ex)
            {
                if (ex.ErrorCode == 10061) //ERR_CAN_NOT_CONNECT
                {
                    threadCommunicationData._networkState = eNetworkState.connectfailed;
                }
                else
                {
                    // Other socket errors record the message but leave the state unchanged.
                    threadCommunicationData.DebugMessage = ex.ToString();
                }
            }
            catch (Exception ex)
            {
                threadCommunicationData.DebugMessage = ex.ToString();
                threadCommunicationData._networkState = eNetworkState.unstable;
            }
            finally
            {
                if (null != client)
                    client.Close();
            }
        }
        threadCommunicationData._networkState = eNetworkState.none;

        // _endedThread is set last so Begin and Release see the end only after the flag and state
        // are reset.
        threadCommunicationData._endThread = false;
        threadCommunicationData._endedThread = true;
    }

    //서버측으로 살아 있다는 신호를 보냄.(통신이 이루어진다면 서버측에서 클라이언트의 유통기간을 갱신시키기때문?)
    protected virtual PacketBase GetAlivePacket()
    {
        // No keep-alive in the base client; overrides return a packet to send when the queue is
        // empty.
        return null;
    }

    /// <summary>
    /// Reads one reply framed as size (header included), type, payload. Returns true only when a
    /// whole reply arrived and its type is None or it was passed to PassingRecivePacket; false
    /// leaves the packet for retry.
    /// </summary>
    static bool _RecivePacket(TcpClient workSocket, NetworkStream ns, NetworkClient threadCommunicationData)
    {
        uint size = 0;
        int recvTotal = 0;
        // Each pass uses one try, and a read that returned bytes gives it back, so only empty
        // reads, timeouts and retryable errors use up the five.
        int triesLeft = 5;
        int nBytes = 0;
        
        while (triesLeft > 0)
        {
            triesLeft--;
            nBytes = 0;

            try
            {
                if (true == threadCommunicationData._endThread)
                {
                    break;
                }
                ns.ReadTimeout = threadCommunicationData._readTimeOut;
                // Appends after the bytes already received and never past the buffer end.
                nBytes = ns.Read(threadCommunicationData._readBuffer, recvTotal, Size.MAX_PACKET_SIZE - recvTotal);
                recvTotal += nBytes;
                if (nBytes > 0)
                    triesLeft++;
            }
            catch (SocketException e)
            {
                //TIMED OUT에 해당하는 에러라면 다시 진행
                if (e.SocketErrorCode == SocketError.TimedOut)
                {
                    // Skips the size check below; recvTotal is unchanged, so nothing received is
                    // lost.
                    continue;
                }
                else
                {
                    threadCommunicationData.DebugMessage = e.InnerException.ToString();
                    threadCommunicationData._networkState = eNetworkState.unstable;
                    //에러 메시지 표시.

                }
                break;
            }
            catch (IOException ioe)
            {
                if (null != ioe.InnerException && ioe.InnerException.GetType() == typeof(SocketException))
                {
                    var se = (SocketException)ioe.InnerException;
                    if (se.ErrorCode == 10060 || se.ErrorCode == 10035) //TIMED OUT 이거나 BLOCKABLE 상황이면.?
                        continue;
                }

                threadCommunicationData.DebugMessage = ioe.InnerException.ToString();
                threadCommunicationData._networkState = eNetworkState.unstable;

                break;
            }

            //패킷의 크기만큼 받지 않았는지 검사..
            if (recvTotal >= 4)
            {
                // Full frame length from the first four bytes, in machine byte order like the
                // sender's BitConverter.
                size = BitConverter.ToUInt32(threadCommunicationData._readBuffer, 0);
                // Example: a header of 13 stops the loop once 13 bytes, 8 header and 5 payload,
                // are in.
                if (recvTotal >= size)
                {
                    break;
                }
            }
        }

        //헤더에 적힌 패킷 크기가 헤더 크기보다 작거나 버퍼 크기를 넘는다면 잘못된 패킷.
        if (recvTotal >= 4 && (size < Size.PACKET_HEADER_SIZE || size > Size.MAX_PACKET_SIZE))
        {
            // A size outside 8 to 18432 rejects the reply.
            threadCommunicationData._networkState = eNetworkState.unstable;
            return false;
        }

        if (recvTotal > 0 && recvTotal >= size) //데이터를 받았다면..
        {
            //여기까지 실행됐다면 끊어지지 않았다고 간주.
            threadCommunicationData._networkState = eNetworkState.stable;

            //패킷기본사이즈(PacketDefault)만큼 패킷을 구조체로 만들어 팩킹.
            PacketBase packet = new PacketBase();
            packet.packetSize = size;
            // Type is the second 4-byte field.
            packet.packetType = BitConverter.ToUInt32(threadCommunicationData._readBuffer, 4);

            // A None reply counts as success but has nothing to pass on.
            if (packet.packetType == (uint)ePacket.None)
                return true;

            // Example: size 13 copies 5 payload bytes from offset 8; size 8 leaves data null.
            int dataSize = (int)size - Size.PACKET_HEADER_SIZE;

            if (dataSize > 0)
            {
                packet.data = new byte[dataSize];
                Buffer.BlockCopy(threadCommunicationData._readBuffer, Size.PACKET_HEADER_SIZE, packet.data, 0, dataSize);
            }
            else
                packet.data = null;

            // The handler's return value is ignored; an exception from it reaches the worker's
            // catch.
            threadCommunicationData.PassingRecivePacket(packet);

            return true;
        }

        //아무데이터도 받지 못했다면.
        if (recvTotal == 0)
        {
            // Server reached but silent: stable, yet false keeps the packet for retry.
            threadCommunicationData._networkState = eNetworkState.stable;
        }
        else if (recvTotal > 0) //받은 데이터의 크기가 패킷의 크기보다 작을 경우
        {
            threadCommunicationData._networkState = eNetworkState.unstable;
        }

        return false;
    }

    /// <summary>
    /// Polls up to 50 times with 20 ms sleeps, about one second, leaving sendData null if nothing
    /// came or a stop was requested.
    /// </summary>
    void _GetSendPacket(out Packet.PacketBase sendData)
    {
        sendData = null;

        for (int i = 0; i < 50; ++i)
        {
            if (_endThread)
            {
                break;
            }

            lock (_sendQueue)
            {
                if (_sendQueue.Count > 0)
                {
                    sendData = _sendQueue.Dequeue();
                    break;
                }
            }

            Thread.Sleep(20);
        }
    }

    protected virtual bool PassingRecivePacket(PacketBase recvPacket)
    {
        return true;
    }

    /// <summary>
    /// Returns false only when the socket reports not connected; the poll and peek step does not
    /// change the result.
    /// </summary>
    static bool IsConnect(TcpClient workSocket)
    {

        if (false == workSocket.Connected) {
            return false;
        }
        if (workSocket.Client.Poll(0, SelectMode.SelectRead))
        {
            byte[] buff = new byte[1];
            if (workSocket.Client.Receive(buff, SocketFlags.Peek) == 0)
            {
                // Client disconnected
            }
        }
        
        return true;
    }

    /// <summary>
    /// Returns false without queuing when data exceeds MAX_PACKET_DATA_SIZE or the queue is full;
    /// the caller must try again later.
    /// </summary>
    public bool SendPacket(PacketBase packet)
    {
        if (null != packet.data && packet.data.Length > Size.MAX_PACKET_DATA_SIZE)
        {
            return false;
        }

        lock (_sendQueue)
        {
            if (_sendQueue.Count >= _maxSendQueueSize)
            {
                return false;
            }

            _sendQueue.Enqueue(packet);
        }

        return true;
    }

    /// <summary>
    /// Builds the frame in a fresh buffer: size 8 plus data length, then type, then data. Example:
    /// 5 data bytes give size 13 and 13 bytes written.
    /// </summary>
    protected void _SendPacket(NetworkStream ns, PacketBase sendPacket)
    {
        byte[] buff = new byte[Size.MAX_PACKET_SIZE];

        byte[] packetType = BitConverter.GetBytes(sendPacket.packetType);

        uint packetSize = Size.PACKET_HEADER_SIZE;

        if (null != sendPacket.data && sendPacket.data.Length > 0)
        {
            packetSize += (uint)sendPacket.data.Length;
        }

        byte[] packetSizeBytes = BitConverter.GetBytes(packetSize);

        int packetCopySize = 0;

        Buffer.BlockCopy(packetSizeBytes, 0, buff, packetCopySize, 4);
        packetCopySize += 4;
        Buffer.BlockCopy(packetType, 0, buff, packetCopySize, 4);
        packetCopySize += 4;

        if (null != sendPacket.data && sendPacket.data.Length > 0)
        {
            Buffer.BlockCopy(sendPacket.data, 0, buff, packetCopySize, sendPacket.data.Length);
            packetCopySize += sendPacket.data.Length;
        }

        // A write stuck over one second throws, which the worker counts as a failed attempt.
        ns.WriteTimeout = 1000;

        ns.Write(buff, 0, packetCopySize);
    }

    /// <summary>
    /// Non-blocking: returns false with data null when no reply is waiting.
    /// </summary>
    public bool GetReciviePacket(out PacketDefault data)
    {
        data = null;
        lock (_recvQueue)
        {
            if (_recvQueue.Count <= 0)
            {
                return false;
            }
            data = _recvQueue.Dequeue();
        }

        return true;
    }


    /// <summary>
    /// Gives a decoded reply the raw packet's size and type.
    /// </summary>
    public static void CopyDefaultPacketHeader(PacketDefault dest, PacketDefault src)
    {
        dest.packetType = src.packetType;
        dest.packetSize = src.packetSize;
    }

    public eNetworkState GetNetworkState()
    {
        return _networkState;
    }

    public string GetDebugMessage()
    {
        return DebugMessage;
    }

    public void ClearDebugMessage()
    {
        DebugMessage = string.Empty;
    }
}
