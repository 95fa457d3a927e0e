// The record of the access tokens that stubs/OAuthProviders issued, which the storage stand-ins
// (stubs/YandexDiskServer, stubs/Dropbox.Api) read so that, as a service does, they accept only a
// token its sign-in issued. It is the file OAuthProviders.issued in the user's temp folder, one
// token a line, shared by the stand-ins whether they run in one process or several.
using System.IO;

namespace LocalHttpStub
{
    public static class IssuedTokens
    {
        private static readonly string RecordPath = Path.Combine(Path.GetTempPath(), "OAuthProviders.issued");

        public static void Record(string token)
        {
            lock (RecordPath)
                using (StreamWriter writer = new StreamWriter(new FileStream(RecordPath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite)))
                    writer.WriteLine(token);
        }

        public static bool IsIssued(string token)
        {
            if (string.IsNullOrEmpty(token) || !File.Exists(RecordPath))
                return false;
            using (StreamReader reader = new StreamReader(new FileStream(RecordPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                for (string line = reader.ReadLine(); line != null; line = reader.ReadLine())
                    if (line == token)
                        return true;
            return false;
        }
    }
}
