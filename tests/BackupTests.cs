/*
 * Runs the BackupServer program as a child process under mono and drives a record's backup
 * commands against it. The server listens on a loopback address picked so that it does not clash
 * with another listener. A record is made from the run ExampleTests.MakeRun writes, saved as r.U20
 * and copied into the server's store under the folder lab. The test then fetches it twice, deletes
 * it twice, fetches again and verifies, checking the text each step leaves on the record. A
 * finally block stops the server by sending it the line it waits for.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Common;
using Common.Data;
using Xunit;

namespace Tests
{
    public class BackupTests
    {
        /// <summary>A loopback address whose port 8000 (the one the records call) is free.</summary>
        static string FreeLoopback()
        {
            // Port 8000 is fixed by the records, so the address varies instead: every 127.x.y.z is
            // loopback, and up to 50 random ones are tried.
            Random random = new Random();
            for (int i = 0; i < 50; i++)
            {
                string ip = "127.0." + random.Next(1, 250) + "." + random.Next(2, 250);
                try
                {
                    // Starting and stopping a listener shows the address and port can be bound; a
                    // SocketException means they are taken, and another address is tried.
                    TcpListener l = new TcpListener(IPAddress.Parse(ip), 8000);
                    l.Start();
                    l.Stop();
                    return ip;
                }
                catch (SocketException) { }
            }
            throw new Exception("no free loopback address");
        }

        [Fact]
        public void FetchAndDeleteABackupCopyThroughTheStandIn()
        {
            // The users must be loaded before Gbl.users[0] is read.
            Gbl.LoadUsers();
            string dir = Path.Combine(Path.GetTempPath(), "bk" + Guid.NewGuid().ToString("N"));
            string store = Path.Combine(dir, "store"), local = Path.Combine(dir, "local");
            Directory.CreateDirectory(Path.Combine(store, "lab"));
            Directory.CreateDirectory(local);
            string txt = Path.Combine(local, "r.TXT");
            // The run MakeRun writes becomes a text import named r.TXT in the local folder.
            File.Move(ExampleTests.MakeRun(), txt);
            U20 run = new U20();
            Assert.True(run.Load(Gbl.users[0], txt));
            run.U2000_expinfo = "acquired here|&+";   // what an acquisition records; imports have none
            // Saving writes r.U20 next to the text file; the copy of it in store/lab is what the
            // server serves.
            Assert.True(run.Save());
            string record = Path.Combine(local, "r.U20");
            File.Copy(record, Path.Combine(store, "lab", "r.U20"));
            Assert.True(run.Load(Gbl.users[0], record));

            string ip = FreeLoopback();
            // Four levels up from the test assembly's folder is the folder that holds stubs, where
            // the server's net48 Debug build lies.
            string exe = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(BackupTests).Assembly.Location),
                "..", "..", "..", "..", "stubs", "BackupServer", "bin", "Debug", "net48", "BackupServer.exe"));
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + exe + "\" \"" + store + "\" http://" + ip + ":8000/U2000");
            psi.UseShellExecute = false;
            psi.RedirectStandardInput = psi.RedirectStandardOutput = true;
            using (Process server = Process.Start(psi))
            {
                try
                {
                    // The server prints listening only after host.Open, so reading this line waits
                    // until it can answer.
                    Assert.StartsWith("listening", server.StandardOutput.ReadLine());
                    string target = "http://" + ip;

                    // Action 3 fetches. r.U20 already exists locally, so the copy lands as
                    // r(2).U20 and the next one as r(3).U20; backslashes become '/' before the
                    // compare.
                    run.CmdBackup(target, "lab", "r.U20", 3);
                    Assert.Equal(Path.Combine(local, "r(2).U20"), run.BackupGetFile.Replace('\\', '/'));
                    U20 copy = new U20();
                    Assert.True(copy.Load(Gbl.users[0], Path.Combine(local, "r(2).U20")));
                    Assert.Equal(run.ordinate_values, copy.ordinate_values);
                    Assert.Equal(target, copy.BackupTarget);
                    run.CmdBackup(target, "lab", "r.U20", 3);
                    Assert.Equal(Path.Combine(local, "r(3).U20"), run.BackupGetFile.Replace('\\', '/'));

                    // Action 4 deletes: first FileDeleted, then FileNoExists, and a fetch after
                    // that puts FileNoExists into BackupGetFile.
                    run.CmdBackup(target, "lab", "r.U20", 4);
                    Assert.Equal(Txts.Backup.FileDeleted, run.BackupDelete);
                    run.CmdBackup(target, "lab", "r.U20", 4);
                    Assert.Equal(Txts.Backup.FileNoExists, run.BackupDelete);
                    run.CmdBackup(target, "lab", "r.U20", 3);
                    Assert.Equal(Txts.Backup.FileNoExists, run.BackupGetFile);

                    // KeyDevice answers that no key is plugged in, and the verify ends with
                    // Txts.Backup.NoKey.
                    run.CmdBackupVerify(target, "lab", "r.U20");
                    Assert.Equal(Txts.Backup.NoKey, run.BackupInfo);
                }
                finally
                {
                    // The empty line ends the server's Console.ReadLine, so it closes its host; if
                    // it has not exited after 10 seconds it is killed.
                    server.StandardInput.WriteLine();
                    if (!server.WaitForExit(10000)) server.Kill();
                }
            }
            Directory.Delete(dir, true);
        }
    }
}
