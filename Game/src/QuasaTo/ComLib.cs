/*
 * Client for a small UDP ranking protocol. Each request method builds a byte packet: a command
 * byte, two reserved bytes for the request ID, then little-endian fields. It passes the packet to
 * send and, except for StopServer, parses the reply into an Answer class only if the reply is long
 * enough. send fills in the request ID, appends 8 bytes of an MD5 digest over the packet plus the
 * auth key, transmits it and waits for a datagram whose first two bytes echo that ID, trying once
 * more after a receive failure. Parsed replies begin with the two-byte request ID and a status
 * byte, and one instance holds one socket until Close.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;

namespace QuasaTo
{
    public class ComLib
    {
        /// <summary>
        /// This is the number of send attempts in send, not extra retries: 2 means the request goes
        /// out at most twice.
        /// </summary>
        private const int MAX_RETRY = 2;

        // コマンドタイプ
        public static readonly byte CommandGetVersion = 0x01;
        public static readonly byte CommandSetScore   = 0x02;
        public static readonly byte CommandGetRanking = 0x03;
        public static readonly byte CommandDelUser    = 0x04;
        public static readonly byte CommandStatus     = 0xf1;
        public static readonly byte CommandStopServer = 0xff;

        // 名前の長さ(30バイト)
        private const int NAME_LEN = 30;

        /// <summary>
        /// One socket per instance, created for the address family of the server's first DNS
        /// address.
        /// </summary>
        private UdpClient socket;
        private MD5CryptoServiceProvider md5;
        private IPEndPoint server;
        /// <summary>
        /// UTF-8 bytes of the auth key. They are appended after the packet only for the digest and
        /// are never sent themselves.
        /// </summary>
        private byte[] md5key;

        // デバッグ用カウンタ
        public int RequestId = 0;
        /// <summary>
        /// Counts every datagram received, including ones skipped for a wrong request ID.
        /// </summary>
        public int RecvCount = 0;
        public int MaxResponse = 0;
        /// <summary>
        /// Sum in milliseconds of the round trips of matched replies only; MaxResponse holds the
        /// largest single one.
        /// </summary>
        public long TotalResponse = 0;
        /// <summary>
        /// Counts SocketExceptions raised while receiving in send, for example after the 5000 ms
        /// receive timeout.
        /// </summary>
        public int TimeoutCount = 0;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="serverName"> サーバー名またはIP</param>
        /// <param name="ServerPort"> ポート番号</param>
        /// <param name="authKey"> 認証キー</param>
        public ComLib(string serverName, int ServerPort, string authKey)
        {
            // Only the first resolved address is used, both for the socket's address family and
            // for the endpoint.
            IPAddress[] ips = Dns.GetHostAddresses(serverName);
            socket = new UdpClient(ips[0].AddressFamily);
            // Receive waits up to 5000 ms before throwing a SocketException, which send counts as
            // a timeout and follows with another attempt. Send may wait up to 3000 ms.
            socket.Client.SetSocketOption(
                SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, 5000);
            socket.Client.SetSocketOption(
                SocketOptionLevel.Socket, SocketOptionName.SendTimeout, 3000);
            server = new IPEndPoint(ips[0], ServerPort);
            md5 = new MD5CryptoServiceProvider();
            md5key = Encoding.UTF8.GetBytes(authKey);
        }

        /// <summary>
        /// サーバーに流すためのイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void ComEventHandler(object sender, ComEventArgs e);
        /// <summary>
        /// Raised by send with Recv false and the signed outgoing bytes before each receive wait,
        /// and with Recv true for every datagram received, whether or not it matches.
        /// </summary>
        public event ComEventHandler Com;

        /// <summary>
        /// Recv tells received data from sent data. Data is either the packet as sent, digest
        /// included, or the raw reply.
        /// </summary>
        public class ComEventArgs : EventArgs
        {
            public bool Recv;
            public byte[] Data;
            public ComEventArgs(bool recv, byte[] data)
            {
                Recv = recv;
                Data = data;
            }
        }

        /// <summary>
        /// Releases the socket; AndroidRanking calls this after each single request.
        /// </summary>
        public void Close()
        {
            socket.Close();
        }

        /// <summary>
        /// サーバーを止めるための メソッド
        /// </summary>
        public void StopServer()
        {
            // Holds the command, two request-ID bytes and a random int, so repeated stop packets
            // and their digests differ. Any reply is discarded.
            byte[] p = new byte[7];  // COMMAND + REQID + RAND
            int offset = 0;

            // command set
            p[offset++] = CommandStopServer;
            offset += 2; // byte for reqid will be set in send() method.

            setInt(p, offset, new Random().Next());
            send(p);
        }

        #region 1.バージョン問い合わせ 0x01

        /// <summary>
        /// バージョン取得　のためのメソッド
        /// </summary>
        /// <param name="stageid"> ステージの連番 0-14 </param>
        public AnswerVersion GetVersion(int stageid)
        {
            // Only bytes 0 to 4 are written: the command, the request ID and the 2-byte stage ID.
            // The last two bytes stay zero.
            byte[] p = new byte[7];  // COMMAND + REQID + STAGEID
            int offset = 0;

            // command set
            p[offset++] = CommandGetVersion;
            offset += 2; // byte for reqid will be set in send() method.

            // stageid
            setShort(p, offset, stageid);
            offset += 2;

            byte[] ret = send(p);
            // Needs 9 bytes: request ID, status, stage ID and a 4-byte version. A shorter or
            // missing reply gives null.
            if (ret != null && ret.Length >= 2 + 1 + 2 + 4) {
                return new AnswerVersion(ret);
            }
            return null;
        }

        public class AnswerVersion
        {
            public int ReqId;
            public int Status;
            public int StageId;
            public int Version;

            public AnswerVersion(byte[] b)
            {
                int offset = 0;

                this.ReqId = getShort(b, offset);
                offset +=2;
                this.Status = (int)b[offset];
                offset++;
                this.StageId = getShort(b, offset);
                offset +=2;
                this.Version = getInt(b, offset);
                offset +=4;
            }

        }

        #endregion

        #region 2.スコア登録 0x02
        public AnswerScore SendScore(int stageid, int userid, string name, int score)
        {
            // 45 bytes: command, request ID, 2-byte stage, 4-byte user, a 30-byte zero-padded
            // UTF-8 name and a 4-byte score.
            byte[] p = new byte[1 + 2 + 2 + 4 + NAME_LEN + 4];  // command + reqid + stageid + userid + name + score
            int offset = 0;

            // command set
            p[offset++] = CommandSetScore;
            offset += 2; // reqid

            // stageid
            setShort(p, offset, stageid);
            offset += 2;

            // userid
            setInt(p, offset, userid);
            offset += 4;

            // name
            setString(p, offset, name, NAME_LEN);
            // setString always fills exactly NAME_LEN bytes, so the score always starts at byte
            // 39.
            offset += NAME_LEN;

            // score
            setInt(p, offset, score);
            offset += 4;

            byte[] ret = send(p);
            // Needs 17 bytes: request ID, status, stage ID, user ID, rank and number of users. The
            // returned UserId is what AndroidRanking saves for later requests.
            if (ret != null && ret.Length >= 2 + 1 + 2 + 4 + 4 + 4) {
                return new AnswerScore(ret);
            }
            return null;
        }

        public class AnswerScore
        {
            public int ReqId;
            public int Status;
            public int StageId;
            public int UserId;
            public int Rank;
            public int AllUsers;

            public AnswerScore(byte[] b)
            {
                int offset = 0;
                this.ReqId = getShort(b, offset);
                offset +=2;
                this.Status = (int)b[offset];
                offset++;
                this.StageId = getShort(b, offset);
                offset +=2;
                this.UserId = getInt(b, offset);
                offset +=4;
                this.Rank = getInt(b, offset);
                offset +=4;
                this.AllUsers = getInt(b, offset);
                offset +=4;
            }

            public override string ToString()
            {
                return String.Format("req={0}, stat={1}, stage={2}, user={3}, rank={4}, all={5}",
                                          this.ReqId, this.Status, this.StageId, this.UserId, this.Rank, this.AllUsers);
            }

        }
        #endregion

        #region 3.指定ステージ、順位からスコア取得 0x03

        /// <summary>
        /// GetRanking
        /// </summary>
        /// <param name="stageid"></param>
        /// <param name="userid"></param>
        /// <param name="start"></param>
        /// <param name="count"></param>
        public AnswerRanking GetRanking(int stageid, int userid, int start, int count)
        {
            // 15 bytes: command, request ID, 2-byte stage, 4-byte user, 4-byte start rank and
            // 2-byte count.
            byte[] p = new byte[15];  // コマンド + reqid + ステージID + ユーザーID + 開始順位 + カウント
            int offset = 0;

            // command set
            p[offset++] = CommandGetRanking;
            offset += 2; // reqid

            // stageid
            setShort(p, offset, stageid);
            offset += 2;

            // userid
            setInt(p, offset, userid);
            offset += 4;

            // start
            setInt(p, offset, start);
            offset += 4;

            // count
            setShort(p, offset, count);
            offset += 4;

            byte[] ret = send(p);
            // reqid + status + stageid + userid + rank + allusers + baserank + 件数
            const int header = 2 + 1 + 2 + 4 + 4 + 4 + 4 + 1;
            // The header's last byte, at index 21, is the entry count, and each entry takes 34
            // bytes (a 30-byte name plus a 4-byte score). For example, a count of 3 needs at least
            // 22 + 102 = 124 bytes, so a truncated list gives null instead of being parsed.
            if (ret != null && ret.Length >= header
                && ret.Length >= header + ret[header - 1] * (NAME_LEN + 4)) {
                return new AnswerRanking(ret);
            }
            return null;
        }

        public class AnswerRanking
        {
            public int ReqId;
            public int Status;
            public int StageId;
            public int UserId;
            public int Rank;
            public int AllUsers;
            /// <summary>
            /// Rank of the first returned entry; ToString numbers the entries BaseRank, BaseRank+1
            /// and so on.
            /// </summary>
            public int BaseRank;
            public int[] Scores;
            public string[] Names;

            public AnswerRanking(byte[] b)
            {
                int offset = 0;
                this.ReqId = getShort(b, offset);
                offset += 2;
                this.Status = (int)b[offset];
                offset ++;
                this.StageId = getShort(b, offset);
                offset +=2;
                this.UserId = getInt(b, offset);
                offset +=4;
                this.Rank = getInt(b, offset);
                offset +=4;
                this.AllUsers = getInt(b, offset);
                offset +=4;
                this.BaseRank = getInt(b, offset);
                offset +=4;
                // The entry count is a single byte, so one reply holds at most 255 entries.
                int c = (int)b[offset];
                offset++;

                this.Scores = new int[c];
                this.Names = new string[c];
                // Each entry is the name first and then the score, matching the 34-byte stride
                // checked in GetRanking.
                for (int i = 0; i < c; i++) {
                    this.Names[i] = getString(b, offset, NAME_LEN);
                    offset +=NAME_LEN;
                    this.Scores[i] = getInt(b, offset);
                    offset +=4;
                }
            }

            public override string ToString()
            {
                System.Text.StringBuilder s = new System.Text.StringBuilder(
                    String.Format("req={0}, stat={1}, stage={2}, user={3}, rank={4}, all={5}, base={6}",
                                         this.ReqId, this.Status, this.StageId, this.UserId, this.Rank, this.AllUsers, this.BaseRank));
                if (this.Scores != null) {
                    for (int i = 0; i < this.Scores.Length; i++) {
                        s.AppendLine().Append(this.BaseRank+i).Append(":")
                            .Append(this.Scores[i]).Append(" ").Append(this.Names[i]);
                    }
                }
                return s.ToString();
            }
        }
        #endregion

        #region 4.ユーザーID削除  0x04
        public AnswerDeleteUser DeleteUser(int userid)
        {
            // 7 bytes: command, request ID and 4-byte user ID.
            byte[] p = new byte[4 + 2 + 1];  // userid + reqid + コマンド
            int offset = 0;

            // command set
            p[offset++] = CommandDelUser;
            offset += 2; // reqid

            // userid
            setInt(p, offset, userid);
            offset += 4;

            byte[] ret = send(p);
            // Only the request ID and status are read, so 3 bytes suffice.
            if (ret != null && ret.Length >= 2 + 1) {
                return new AnswerDeleteUser(ret);
            }
            return null;
        }

        public class AnswerDeleteUser
        {
            public int ReqId;
            public int Status;

            public AnswerDeleteUser(byte[] b)
            {
                int offset = 0;
                this.ReqId = getShort(b, offset);
                offset +=2;
                this.Status = (int)b[offset++];
            }
        }
        #endregion

        #region 5.状態取得(0xf1)
        public AnswerStatus GetStatus()
        {
            byte[] p = new byte[7];  // COMMAND + REQID +RAND
            int offset = 0;

            // command set
            p[offset++] = CommandStatus;
            offset += 2; // reqid

            // random
            setInt(p, offset, new Random().Next());
            offset += 4;

            byte[] ret = send(p);
            // Needs 11 bytes: request ID, status and two 4-byte cache counts.
            if (ret != null && ret.Length >= 2 + 1 + 4 + 4) {
                return new AnswerStatus(ret);
            }
            return null;
        }

        public class AnswerStatus
        {
            public int ReqId;
            public int Status;
            public int UserCacheCount;
            public int ScoreCacheCount;

            public AnswerStatus(byte[] b)
            {
                int offset = 0;

                this.ReqId = getShort(b, offset);
                offset +=2;
                this.Status = (int)b[offset++];
                this.UserCacheCount = getInt(b, offset);
                offset +=4;
                this.ScoreCacheCount = getInt(b, offset);
                offset +=4;
            }
        }
        #endregion

        #region リクエスト送信処理
        /// <summary>
        /// リクエスト送受信処理
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private byte[] send(byte[] data)
        {
            // reqid
            RequestId++;
            // The ID is written into the caller's array at bytes 1 and 2, which is why every
            // builder skips those bytes. Only the low 16 bits are kept, so a RequestId of 65536
            // goes out as 0x00 0x00.
            setShort(data, 1, RequestId);

            // コマンド + RequestId + データ + 認証キー を md5 計算
            byte[] md5a = new byte[data.Length + md5key.Length];
            // The digest covers the packet including its request ID, so the ID must be set first;
            // the key bytes follow the packet.
            Array.Copy(data, md5a, data.Length);
            Array.Copy(md5key, 0, md5a, data.Length, md5key.Length);
            byte[] md5b = md5.ComputeHash(md5a);

            // reqidを付加したdataに md5の偶数番目 8byte を付加する。
            byte[] md5c = new byte[data.Length + 8];
            Array.Copy(data, md5c, data.Length);
            int offset = data.Length;
            // Only the bytes at the even indexes 0 to 14 of the 16-byte digest are sent. For
            // example, a 45-byte score packet goes out as 53 bytes.
            md5c[offset++] = md5b[0];
            md5c[offset++] = md5b[2];
            md5c[offset++] = md5b[4];
            md5c[offset++] = md5b[6];
            md5c[offset++] = md5b[8];
            md5c[offset++] = md5b[10];
            md5c[offset++] = md5b[12];
            md5c[offset++] = md5b[14];

            // 指定回数リクエスト送信処理をする。
            int retry;
            DateTime start;
            byte[] answer = null;
            // Each pass sends the same signed packet. retry is set to 0 on a match, so the loop
            // ends after that pass.
            for (retry = MAX_RETRY; retry > 0 ; retry--) {
                // リクエスト送信
                socket.Send(md5c, md5c.Length, server);
                start = DateTime.Now;
                ComEventArgs ca = new ComEventArgs(false, md5c);
                if (Com != null) {
                    Com(this, ca);
                }

                // 返答受信
                try {
                    // Reads until a datagram echoes the request ID; any other datagram is passed
                    // to Com and skipped. Only a socket exception ends the wait without a match.
                    while (true) {
                        IPEndPoint ep = new IPEndPoint(IPAddress.Any, 0);
                        answer = socket.Receive(ref ep);
                        RecvCount++;

                        if (answer != null) {
                            ComEventArgs cb = new ComEventArgs(true, answer);
                            if (Com != null) {
                                Com(this, cb);
                            }
                            // answer[0] and answer[1] are compared with data[1] and data[2], the
                            // request ID that send wrote. 3 bytes is the shortest accepted reply:
                            // the ID plus a status byte.
                            if (answer.Length >= 3
                                 && answer[0] == data[1]
                                 && answer[1] == data[2]) {
                                // The round-trip time runs from this attempt's send, not from the
                                // first attempt.
                                int ms = (int)(DateTime.Now - start).TotalMilliseconds;
                                TotalResponse += ms;
                                if (this.MaxResponse < ms) {
                                    MaxResponse = ms;
                                }
                                retry = 0;
                                break;
                            }
                        }
                    }
                }
                catch (SocketException) {
                    TimeoutCount++;
                    // Clears any unmatched datagram, so a failure on the last attempt returns
                    // null.
                    answer = null;
                }
            }
            return answer;
        }
        #endregion

        #region 変換メソッド

        /// <summary>
        /// short を バイト配列へバイナリ値変換
        /// </summary>
        /// <param name="p"></param>
        /// <param name="offset"></param>
        /// <param name="value"></param>
        private static void setShort(byte[] p, int offset, int value)
        {
            // Little-endian, low byte first: for example, 300 (0x012C) is written as 0x2C, 0x01.
            // Bits above 16 are dropped.
            p[offset++] = (byte)(value & 0xff);
            p[offset++] = (byte)(value >> 8 & 0xff);
        }

        /// <summary>
        /// int　を バイト配列へバイナリ値変換
        /// </summary>
        /// <param name="p"></param>
        /// <param name="offset"></param>
        /// <param name="value"></param>
        private static void setInt(byte[] p, int offset, int value)
        {
            // Little-endian over 4 bytes. A negative value keeps its two's-complement bits, so -1
            // becomes four 0xFF bytes.
            p[offset++] = (byte)(value & 0xff);
            p[offset++] = (byte)(value >> 8 & 0xff);
            p[offset++] = (byte)(value >> 16 & 0xff);
            p[offset++] = (byte)(value >> 24 & 0xff);
        }

        /// <summary>
        /// バイト配列へ 文字列から変換
        /// </summary>
        /// <param name="p"></param>
        /// <param name="offset"></param>
        /// <param name="str"></param>
        /// <param name="len"></param>
        private static void setString(byte[] p, int offset, string str, int len)
        {
            byte[] b = Encoding.UTF8.GetBytes(str);
            // 長い場合は、はみ出す文字の手前で切る
            int n = b.Length;
            // When the text is too long, n starts at len and steps back while b[n] is a UTF-8
            // continuation byte (10xxxxxx), so no character is cut in half. For example, one ASCII
            // letter plus ten 3-byte characters is 31 bytes. b[30] and b[29] are continuation
            // bytes and b[28] starts the tenth character, so 28 bytes are kept and 2 zero bytes
            // pad the field to 30.
            if (n > len) {
                n = len;
                while (n > 0 && (b[n] & 0xc0) == 0x80) n--;
            }
            // Always writes exactly len bytes, zero-filling after the copied text, so the offset
            // of the next field stays fixed.
            for (int i = 0; i < len; i++) {
                if (n > i) {
                    p[offset++] = b[i];
                }
                else {
                    p[offset++] = 0;
                }
            }
        }

        /// <summary>
        /// バイト配列を short 変換
        /// </summary>
        /// <param name="p"></param>
        /// <param name="offset"></param>
        /// <returns></returns>
        private static int getShort(byte[] p, int offset)
        {
            // The result is unsigned, from 0 to 65535, so a 16-bit ID or stage read back is never
            // negative.
            return (int)p[offset] | ((int)p[offset + 1] << 8);
        }

        /// <summary>
        /// バイト配列を int 変換
        /// </summary>
        /// <param name="p"></param>
        /// <param name="offset"></param>
        /// <returns></returns>
        private static int getInt(byte[] p, int offset)
        {
            // Shifting the fourth byte into bit 24 reaches the sign bit, so 0xFF in every byte
            // reads back as -1, mirroring setInt.
            return (int)p[offset] | ((int)p[offset + 1] << 8)
                | ((int)p[offset + 2] << 16) | ((int)p[offset + 3] << 24);
        }

        /// <summary>
        /// バイト配列を 文字列 変換
        /// </summary>
        /// <param name="p"></param>
        /// <param name="offset"></param>
        /// <param name="len"></param>
        /// <returns></returns>
        private static string getString(byte[] p, int offset, int len)
        {
            // Decodes all len bytes and trims the trailing zero bytes that setString pads with.
            return Encoding.UTF8.GetString(p, offset, len).TrimEnd('\0');
        }
        #endregion
    }
}
