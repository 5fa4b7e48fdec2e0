/*
 * Contract of the backup server, another program that keeps backup copies of records. Common
 * talks to it through this contract; the stand-in server in stubs/ hosts it.
 */
using System;
using System.IO;
using System.ServiceModel;

namespace Server
{
    [ServiceContract]
    public interface IU2000Server
    {
        [OperationContract]
        CmdRlt Verify(string folder, string name, string make);

        [OperationContract]
        TransFileMessage DownLoad(TransFileMessage msg);

        [OperationContract]
        CmdRlt DeleteFile(string folder, string name);
    }

    public class CmdRlt
    {
        public int Result;
        public string Message;
    }

    [MessageContract]
    public class TransFileMessage
    {
        [MessageHeader] public string Folder;
        [MessageHeader] public string Name;
        [MessageHeader] public string RetResult;
        [MessageHeader] public string RetMessage;
        /// <summary>
        /// The file's bytes; empty (not null) in a request, because a streamed body cannot be
        /// null.
        /// </summary>
        [MessageBodyMember] public Stream stream = Stream.Null;
    }

    public class Backup
    {
        /// <summary>
        /// The binding both ends use (server true on the hosting side): streamed transfer, so a
        /// record of any size passes without being buffered whole, messages up to the largest
        /// size, and long send/receive timeouts for slow links. The hosting side also waits long
        /// for a client's next request.
        /// </summary>
        public static BasicHttpBinding NewBinding(bool server)
        {
            BasicHttpBinding binding = new BasicHttpBinding();
            binding.TransferMode = TransferMode.Streamed;
            binding.MaxReceivedMessageSize = long.MaxValue;
            binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            binding.OpenTimeout = binding.CloseTimeout = TimeSpan.FromMinutes(1);
            binding.SendTimeout = TimeSpan.FromMinutes(10);
            binding.ReceiveTimeout = server ? TimeSpan.FromMinutes(30) : TimeSpan.FromMinutes(10);
            return binding;
        }
    }
}
