/*
 * Tests for the U2000 core. gbl.Save and gbl.Load wrap a writer or reader callback around a file
 * and report success as a bool. txtU2000 text groups are saved to and loaded from a text file
 * under txts.dir, and md5.Encrypt turns bytes or a file into hex text. The gbl checks are called
 * with no HasDog present. Temp gives each temporary file a fresh GUID, so tests do not collide.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using U2000;
using Xunit;

namespace Tests
{
    public class CoreTests
    {
        static string Temp(string name)
        {
            // The N format writes the GUID as 32 hex digits with no hyphens.
            return Path.Combine(Path.GetTempPath(), "u2000-" + Guid.NewGuid().ToString("N") + name);
        }

        [Fact]
        public void SaveThenLoadHandsTheSameBytesBack()
        {
            string file = Temp(".bin");
            byte[] bytes = { 1, 2, 3, 250 };
            Assert.True(gbl.Save(bw => bw.Write(bytes), file));
            byte[] back = null;
            // ReadBytes(10) asks for more than the four bytes written and simply returns those
            // four.
            Assert.True(gbl.Load(br => back = br.ReadBytes(10), file));
            Assert.Equal(bytes, back);
            Assert.False(gbl.Load(br => br.ReadInt32(), file + ".missing"));
            // An Int64 needs eight bytes but the file holds four, so the read runs out and Load
            // returns false.
            Assert.False(gbl.Load(br => br.ReadInt64(), file), "reading past the end fails");
        }

        [Fact]
        public void TextsComeBackFromTheirFileAndMissingEntriesKeepTheirDefault()
        {
            // txts.dir is static and is restored in finally, so later tests see the old folder
            // even if an assertion fails.
            string dir = txts.dir;
            txts.dir = Path.DirectorySeparatorChar + "txt" + Guid.NewGuid().ToString("N") + Path.DirectorySeparatorChar;
            try
            {
                txtU2000 group = new txtU2000("grp");
                group.Noise = "changed\nover two lines";
                group.SaveFile();
                string file = Application.StartupPath + txts.dir + "grp.txt";
                // Removes the Drift line, so the file has no entry for Drift.
                File.WriteAllLines(file, Array.FindAll(File.ReadAllLines(file), l => !l.StartsWith("Drift=")));

                txtU2000 loaded = new txtU2000("grp");
                // Set before LoadFile, so the assertion below shows that a missing entry leaves
                // the current value alone.
                loaded.Drift = "kept";
                loaded.LoadFile();
                Assert.Equal("changed\nover two lines", loaded.Noise);
                Assert.Equal("kept", loaded.Drift);
                Directory.Delete(Application.StartupPath + txts.dir, true);
            }
            finally { txts.dir = dir; }
        }

        [Fact]
        public void Md5OfBytesAndOfAFile()
        {
            byte[] abc = Encoding.ASCII.GetBytes("abc");
            Assert.Equal("900150983CD24FB0D6963F7D28E17F72", U2000.en_try.md5.Encrypt(abc, true));
            // The flag picks upper- or lowercase hex for the same digest; the file overload gives
            // the same digest as the bytes it holds.
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", U2000.en_try.md5.Encrypt(abc, false));
            string file = Temp(".txt");
            File.WriteAllBytes(file, abc);
            Assert.Equal("900150983CD24FB0D6963F7D28E17F72", U2000.en_try.md5.Encrypt(file, true));
        }

        [Fact]
        public void WithoutTheKeyEveryCheckRefuses()
        {
            // With HasDog false, each check called here refuses, and the title stays TitleOff.
            Assert.False(gbl.HasDog);
            Assert.False(gbl.CHECK("U2000"));
            Assert.False(gbl.chk);
            Assert.False(gbl.ETWriteFreq60(600));
            Assert.Null(gbl.ETRetMake("00"));
            Assert.Equal(gbl.TitleOff, gbl.CurTitle);
        }
    }
}
