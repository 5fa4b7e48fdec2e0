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
        [MessageBodyMember] public Stream stream;
    }

    public class Backup
    {
        public static BasicHttpBinding NewBinding(bool server)
        {
            throw new NotImplementedException();
        }
    }
}
