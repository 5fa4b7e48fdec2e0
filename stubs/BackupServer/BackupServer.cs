/*
 * Stand-in for the backup server, another program that keeps backup copies of records. It hosts
 * the contract Server.IU2000Server with WCF and answers from the files under a folder given on its
 * command line: a record is the file folder\name below it.
 *     BackupServer.exe FOLDER [ADDRESS]      (ADDRESS defaults to http://127.0.0.1:8000/U2000)
 * Verify compares the hash recorded in the stored .U20 record with the one sent, DownLoad streams
 * a stored file, DeleteFile deletes one. It runs until Enter is pressed or its input ends.
 */
using System;
using System.IO;
using System.ServiceModel;

namespace Server
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class BackupServer : IU2000Server
    {
        private string root;

        public BackupServer(string root)
        {
            this.root = root;
        }

        private string FileOf(string folder, string name)
        {
            string path = root;
            foreach (string part in (folder + "\\" + name).Split('\\', '/'))
                if (part != "" && part != "*" && part != "." && part != "..") path = Path.Combine(path, part);
            return path;
        }

        /// <summary>1: no such file, 2: it can't be read, 3: the hashes match, 4: they differ.</summary>
        public CmdRlt Verify(string folder, string name, string make)
        {
            CmdRlt rlt = new CmdRlt();
            string file = FileOf(folder, name);
            if (!File.Exists(file)) { rlt.Result = 1; return rlt; }
            try
            {
                using (BinaryReader br = new BinaryReader(File.OpenRead(file)))
                {
                    if (br.ReadInt32() != 0) throw new InvalidDataException(name);
                    rlt.Result = br.ReadString() == make ? 3 : 4;
                }
            }
            catch (Exception ex)
            {
                rlt.Result = 2;
                rlt.Message = ex.Message;
            }
            return rlt;
        }

        /// <summary>RetResult "0": no such file, "1": the file follows, "ERROR": RetMessage says why.</summary>
        public TransFileMessage DownLoad(TransFileMessage msg)
        {
            TransFileMessage reply = new TransFileMessage();
            reply.Folder = msg.Folder;
            reply.Name = msg.Name;
            try
            {
                string file = FileOf(msg.Folder, msg.Name);
                reply.RetResult = File.Exists(file) ? "1" : "0";
                reply.stream = File.Exists(file) ? (Stream)File.OpenRead(file) : new MemoryStream();
            }
            catch (Exception ex)
            {
                reply.RetResult = "ERROR";
                reply.RetMessage = ex.Message;
                reply.stream = new MemoryStream();
            }
            return reply;
        }

        /// <summary>1: no such file, 2: deleted, 0: Message says why it failed.</summary>
        public CmdRlt DeleteFile(string folder, string name)
        {
            CmdRlt rlt = new CmdRlt();
            try
            {
                string file = FileOf(folder, name);
                if (!File.Exists(file)) rlt.Result = 1;
                else { File.Delete(file); rlt.Result = 2; }
            }
            catch (Exception ex)
            {
                rlt.Message = ex.Message;
            }
            return rlt;
        }

        static void Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("BackupServer FOLDER [ADDRESS]");
                return;
            }
            string address = args.Length > 1 ? args[1] : "http://127.0.0.1:8000/U2000";
            using (ServiceHost host = new ServiceHost(new BackupServer(args[0])))
            {
                host.AddServiceEndpoint(typeof(IU2000Server), Backup.NewBinding(true), address);
                host.Open();
                Console.WriteLine("listening " + address);
                Console.ReadLine();
            }
        }
    }
}
