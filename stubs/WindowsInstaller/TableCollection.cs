// Stand-in for Windows Installer (msi.dll) behind Microsoft.Deployment.WindowsInstaller.TableCollection:
// the tables of a Database, looked up by name.
namespace Microsoft.Deployment.WindowsInstaller
{
    public class TableCollection
    {
        private readonly Database database;

        internal TableCollection(Database database)
        {
            this.database = database;
        }

        public TableInfo this[string table]
        {
            get { return database.FindTable(table); }
        }
    }
}
