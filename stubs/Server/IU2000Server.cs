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
        /// The binding of both ends: files stream through, so messages may be large and slow.
        /// </summary>
        public static BasicHttpBinding NewBinding(bool server)
        {
            BasicHttpBinding binding = new BasicHttpBinding();
            binding.TransferMode = TransferMode.Streamed;
            binding.MaxReceivedMessageSize = int.MaxValue;
            binding.MaxBufferSize = 65536;
            binding.SendTimeout = binding.ReceiveTimeout = TimeSpan.FromMinutes(server ? 10 : 2);
            return binding;
        }
    }
}
