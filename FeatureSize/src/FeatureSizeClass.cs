/*
 * Totals a size for every feature in an MSI database and stores each total as a property in that
 * database. For each Feature row, it finds the feature's components through FeatureComponents,
 * then sums the File rows of each component. Each level uses its own view with a "?" parameter,
 * and each view is closed after its rows are read. Each total is inserted into Property as
 * "FeatureSize_" plus the feature name and committed before the next feature. An
 * InstallerException prints and returns false, but totals committed for earlier features stay in
 * the file.
 */
using System;
using System.IO;
using System.Text;
using Microsoft.Deployment.WindowsInstaller;

namespace FeatureSize
{
    public class FeatureSizeClass
    {
        public bool SizeMerge(String msiPath)
        {
            if (msiPath == null) 
                return false;

            // Direct mode lets each Commit write the inserted properties straight into the file at
            // msiPath.
            Database database = new Database(msiPath, DatabaseOpenMode.Direct);

            View featureView = database.OpenView(database.Tables["Feature"].SqlSelectString, new object[]{ });

            try
            {
                featureView.Execute();
            }
            catch (InstallerException e)
            {
                Console.WriteLine("Exception! : " + e.ToString());
                return false;
            }

            foreach( Record featureRecord in featureView)
            {
                double featureSize = 0;

                String featureName = featureRecord.GetString("Feature");

                string featureSql = "SELECT `Component_` FROM `FeatureComponents` WHERE `Feature_` = ";

                featureSql += "?";

                View featureComponentView = database.OpenView(featureSql, new object[]{ });

                try
                {
                    // The Record supplies the feature name bound to the "?" placeholder, so the
                    // name is never spliced into the SQL text.
                    featureComponentView.Execute(new Record(featureName));
                }
                catch(InstallerException e)
                {
                    Console.WriteLine("Exception! : " + e.ToString());
                    return false;
                }

                
                foreach( Record featureComponentRecord in featureComponentView)
                {
                    string fileSql = "SELECT `FileSize` FROM `File` WHERE `Component_` = ";

                    fileSql += "?";

                    View fileView = database.OpenView(fileSql, new object[]{ });
                    try
                    {
                        fileView.Execute(new Record(featureComponentRecord.GetString("Component_")));
                    }
                    catch (InstallerException e)
                    {
                        Console.WriteLine("Exception! : " + e.ToString());
                        return false;
                    }

                    foreach ( Record fileRecord in fileView)
                    {
                        // Integer division gives whole kilobytes, rounded down. A 3000-byte file
                        // counts as 2. A 500-byte file gives 0 and is raised to 1, so every file
                        // adds at least 1.
                        int size = fileRecord.GetInteger("FileSize") / 1024;
                        if (size == 0)
                            size = 1;
                        featureSize += size;
                    }

                    fileView.Close();
                }

                featureComponentView.Close(); 

                string insertSql = "INSERT INTO `Property` (`Property`,`Value`) VALUES(?, ?)";

                Console.WriteLine(featureName + " Size is " + featureSize.ToString());
                try
                {
                    // The total is stored as text, and the property name is built from the feature
                    // name. If the insert fails, the whole run stops with false.
                    database.Execute(insertSql, new Record("FeatureSize_" + featureName, featureSize.ToString()));
                }
                catch(InstallerException e)
                {
                    Console.WriteLine("Exception! : " + e.ToString());
                    return false;
                }
                
                // Committing inside the loop saves each feature's property before the next feature
                // is measured.
                database.Commit();

            }
            featureView.Close();

            return true;
        }
    }
}
