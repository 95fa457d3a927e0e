using System;
using System.IO;
using EvriLor.Update.UpdateControl.Core;
using Path = EvriLor.Update.UpdateControl.Util.Path;

namespace EvriLor.Update.UpdateControl.Patch
{
    /// <summary>
    /// Applies delta files to an installed folder. Each line of the list file names a file
    /// relative to the install folder; its delta, under the delta folder by the same name, is a
    /// run of instructions that build the new file: 'C' offset length (Int32, little-endian) copies
    /// bytes of the installed file, 'I' length and the bytes inserts new ones. A file whose delta
    /// cannot be applied is left unchanged and put on DeltaPhase.m_DeltaErrorList
    /// ("\relative\path"), so the caller can fetch it whole.
    /// </summary>
    internal class Delta
    {
        public delegate bool Event_BeginPatchFile(object sender, string file, string filePath, ref bool abort);
        public delegate void Event_AfterPatchFile(object sender, string file, string fullpath);

        public event Event_BeginPatchFile BeginPatchFile;
        public event Event_AfterPatchFile AfterPatchFile;

        /// <summary>
        /// TRUE when every listed file was patched, FALSE when one failed, Error_UserAbort when
        /// BeginPatchFile asked to stop.
        /// </summary>
        public UpdateServerResult Patch(string installedDirectory, string deltaPath, string deltaListFilename)
        {
            UpdateServerResult result = UpdateServerResult.TRUE;
            foreach (string line in File.ReadAllLines(deltaListFilename))
            {
                string relPath = line.Trim().TrimStart('\\');
                if (relPath.Length == 0)
                    continue;
                string target = Path.AddBackslash(installedDirectory) + relPath;
                int split = target.LastIndexOf('\\');
                string folder = target.Substring(0, split);
                string file = target.Substring(split + 1);

                bool abort = false;
                if (BeginPatchFile != null && !BeginPatchFile(this, file, folder, ref abort))
                {
                    if (abort)
                        return UpdateServerResult.Error_UserAbort;
                    continue;
                }

                if (!PatchFile(target, Path.AddBackslash(deltaPath) + relPath))
                {
                    DeltaPhase.m_isDeltaError = true;
                    DeltaPhase.m_DeltaErrorList.Add("\\" + relPath);
                    result = UpdateServerResult.FALSE;
                    continue;
                }

                if (AfterPatchFile != null)
                    AfterPatchFile(this, file, folder);
            }
            return result;
        }

        private static bool PatchFile(string target, string deltaFile)
        {
            string newFile = target + ".new";
            try
            {
                byte[] old = File.ReadAllBytes(target);
                using (BinaryReader delta = new BinaryReader(File.OpenRead(deltaFile)))
                using (BinaryWriter output = new BinaryWriter(File.Create(newFile)))
                {
                    while (delta.BaseStream.Position < delta.BaseStream.Length)
                    {
                        char op = (char)delta.ReadByte();
                        if (op == 'C')
                        {
                            int offset = delta.ReadInt32();
                            int length = delta.ReadInt32();
                            output.Write(old, offset, length);
                        }
                        else if (op == 'I')
                        {
                            int length = delta.ReadInt32();
                            byte[] bytes = delta.ReadBytes(length);
                            if (bytes.Length != length)
                                throw new InvalidDataException("truncated delta " + deltaFile);
                            output.Write(bytes);
                        }
                        else
                        {
                            throw new InvalidDataException("bad delta " + deltaFile);
                        }
                    }
                }
                Path.UncheckReadonly(target);
                File.Copy(newFile, target, true);
                File.Delete(newFile);
                return true;
            }
            catch (Exception ex)
            {
                UpdateLog.WriteLog(false, "Delta patch failed : " + target + " : " + ex.Message, UpdateServerResult.Error_Cannot_Apply_Delta);
                if (File.Exists(newFile))
                    File.Delete(newFile);
                return false;
            }
        }
    }
}
