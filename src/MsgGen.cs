/*
 * Builds the text of outgoing mails from template files named by FileName, replacing bracketed
 * placeholders in them. TrialGreetingMessage fills in a first name with a capital first letter.
 * TrialKeyMessage sets up a KeyGen for a 31-day trial with a fixed plugin list and passes it to
 * FormatMessage. FormatMessage picks a template by SelectedLicenseType and Lite, then fills in the
 * install deadline, the LicenseInfo description and the generated key. The template names are
 * relative paths, so they resolve against the process's current directory, and a missing file
 * makes File.ReadAllText throw to the caller.
 */
using System;
using System.IO;
using System.Data;
using System.Text;

namespace BelsaVel.KeyCodes
{

    /// <summary>
    /// Each value other than None maps to a template file in FileName. None maps to an empty name.
    /// </summary>
    public enum MessageType 
    {
        None,
        TrialGreetingLite,
        TrialGreetingFull,
        KeyNewFull,
        KeyNewLite,
        KeyAddOnFull,
        KeyAddOnLite,
        KeyTrialFull,
        KeyTrialLite
       
    }

    class MsgGen
    {



        /// <summary>
        /// Only the first character is upper-cased, so "anna" becomes "Anna" and "mcDonald" becomes
        /// "McDonald". A null or empty name is passed to Replace unchanged, and a null value there
        /// removes the placeholder.
        /// </summary>
        public static string TrialGreetingMessage(bool bLite, string sName)
        {

            if (!string.IsNullOrEmpty(sName))
            {
                char[] sLetter = sName.ToCharArray();
                //make first letter upper case
                sLetter[0] = char.ToUpper(sLetter[0]);
                sName = new String(sLetter);
            }

            if (!bLite)
                return System.IO.File.ReadAllText(FileName(MessageType.TrialGreetingFull)).Replace("[FirstName]", sName);
            else
                return System.IO.File.ReadAllText(FileName(MessageType.TrialGreetingLite)).Replace("[FirstName]", sName);


        }


        /// <summary>
        /// The SelectedLicenseType set below matches neither "New" nor "Add on", so FormatMessage
        /// uses a trial template and LicenseInfo uses its evaluation wording.
        /// </summary>
        public static string TrialKeyMessage(bool bLite, string sRegTo)
        {

            KeyGen kg = new KeyGen();
            kg.Lite = bLite;
            kg.FeatureMBIInterface = !bLite;
            kg.FeatureWebInterface = !bLite;
            // The expiry is 31 days from now, so it never falls on today and LicenseInfo always
            // prints the expiry block for these keys.
            kg.Expires = DateTime.Now.AddDays(31);

            // LicenseInfo reads these two columns by name, so they must keep the names Plugin and
            // Version.
            kg.Plugins = new System.Data.DataTable();
            kg.Plugins.Columns.Add("Plugin");
            kg.Plugins.Columns.Add("Version");

            //ours
            DataRow dr = kg.Plugins.NewRow();
            dr["Plugin"] = "QBI - QuickBooks interface";
            dr["Version"] = "7";
            kg.Plugins.Rows.Add(dr);

            dr = kg.Plugins.NewRow();
            dr["Plugin"] = "PTI - Peachtree interface";
            dr["Version"] = "7";
            kg.Plugins.Rows.Add(dr);


            // Only the full edition gets this extra plugin row.
            if (!kg.Lite)
            {
                dr = kg.Plugins.NewRow();
                dr["Plugin"] = "QuickNotification";
                dr["Version"] = "Licensed";
                kg.Plugins.Rows.Add(dr);

            }

            //third party plugins

            dr = kg.Plugins.NewRow();
            dr["Plugin"] = "ExportToXls";
            dr["Version"] = "Licensed";
            kg.Plugins.Rows.Add(dr);

            dr = kg.Plugins.NewRow();
            dr["Plugin"] = "OutlookSchedule";
            dr["Version"] = "Licensed";
            kg.Plugins.Rows.Add(dr);

            dr = kg.Plugins.NewRow();
            dr["Plugin"] = "GarroNexOLI";
            dr["Version"] = "Licensed";
            kg.Plugins.Rows.Add(dr);

            dr = kg.Plugins.NewRow();
            dr["Plugin"] = "ImportExportCSV";
            dr["Version"] = "Licensed";
            kg.Plugins.Rows.Add(dr);

            //RI
            dr = kg.Plugins.NewRow();
            dr["Plugin"] = "RI - Responsive Interface";
            dr["Version"] = "7";
            kg.Plugins.Rows.Add(dr);


            kg.RegisteredTo = sRegTo;
            kg.RequestedTrial = true;
            // The Lite edition gets 1 scheduleable user and the full edition gets 5.
            if (kg.Lite)
                kg.ScheduleableUsers = 1;
            else
                kg.ScheduleableUsers = 5;
            kg.SelectedLicenseType = "Web requested trial";
            kg.WillExpire = true;

            return FormatMessage(kg);

        }


        public static string FormatMessage(KeyGen kg)
        {
            string fileText = "";

            // The comparisons are exact and case-sensitive. Any other value, including "Web
            // requested trial", falls through to the trial templates.
            if (kg.SelectedLicenseType == "New")
            {
                if (kg.Lite)
                    fileText = System.IO.File.ReadAllText(FileName(MessageType.KeyNewLite));
                else
                    fileText = System.IO.File.ReadAllText(FileName(MessageType.KeyNewFull));

            }
            else if (kg.SelectedLicenseType == "Add on")
            {
                if(kg.Lite)
                    fileText = System.IO.File.ReadAllText(FileName(MessageType.KeyAddOnLite));
                else
                    fileText = System.IO.File.ReadAllText(FileName(MessageType.KeyAddOnFull));

            }
            else //Trial
            {
                if (kg.Lite)
                    fileText = System.IO.File.ReadAllText(FileName(MessageType.KeyTrialLite));
                else
                    fileText = System.IO.File.ReadAllText(FileName(MessageType.KeyTrialFull));



            }
            // The "f" format gives a full date with short time in the current culture. Replace
            // changes every copy of each placeholder.
            fileText = fileText.Replace("[LicenseExpiryDate]", kg.InstallableUntil.ToString("f"));
            fileText = fileText.Replace("[LicenseDescription]", LicenseInfo(kg));
            // Generate runs only after a template has been read, so a missing template file throws
            // before any key is made.
            fileText = fileText.Replace("[LicenseKey]", kg.Generate());

            return fileText;
        }


        /// <summary>
        /// Builds a CRLF-separated plain-text summary of the key for the [LicenseDescription]
        /// placeholder.
        /// </summary>
        public static string LicenseInfo(KeyGen kg)
        {
            System.Text.StringBuilder outText = new System.Text.StringBuilder();

            outText.Append("LICENSE DETAILS\r\n");

            outText.Append("This key must be installed before: ");
            outText.Append(kg.InstallableUntil.ToString("f"));
            outText.Append("\r\n");

            // The expiry wording is left out only when Expires falls on today's date. A 31-day
            // trial always includes it.
            if (DateTime.Today.Date != kg.Expires.Date)
            {
                // Keys from web trial requests get the evaluation wording. Every other type gets
                // the pending-payment wording.
                if (kg.SelectedLicenseType == "Web requested trial")
                {
                    outText.Append("*** This license key has been provided for temporary evaluation purposes only *** \r\n");
                    outText.Append("This key will stop working after: " + kg.Expires.ToString("f") + "\r\n");
                }
                else
                {
                    outText.Append("This license key is provided for temporary use pending payment.\r\n");
                    outText.Append("The key will stop working after: " + kg.Expires.ToString("f") + "\r\n");
                    outText.Append("\r\n");
                    // The product name gets a " Lite" suffix for Lite keys.
                    outText.Append("A permanent license key will be sent to you when payment \r\nhas been received and processed.  There will be no extensions or \r\nexceptions.  Please send in payment early enough to allow for \r\nmail and processing time to ensure uninterrupted use of GarroNex" + (kg.Lite ? " Lite" : "") + ". \r\n" );
                }
                outText.Append("\r\n");

            }
            

            outText.Append("Registered to: ");
            outText.Append(kg.RegisteredTo);
            outText.Append("\r\n");
            outText.Append("Schedulable users: ");
            outText.Append(kg.ScheduleableUsers);
            outText.Append("\r\n");
            // The Options heading is written only when at least one of the two flags is set, and
            // each flag then adds its own line.
            if (kg.FeatureMBIInterface || kg.FeatureWebInterface)
            {
                outText.Append("Options:\r\n");

                if (kg.FeatureWebInterface)
                    outText.Append("\tWBI - Web interface optional add on: YES \r\n");

                if (kg.FeatureMBIInterface)
                    outText.Append("\tMBI - Mobile interface optional add on: YES\r\n ");

            }
            

            if (kg.Plugins.Rows.Count > 0)
            {
                outText.Append("\r\n");
                outText.Append("Plugins:\r\n");

                // Each row prints as a tab, the plugin name, a space and its version. For example:
                // "\tExportToXls Licensed".
                foreach (DataRow dr in kg.Plugins.Rows)
                {
                    outText.Append("\t");
                    outText.Append(dr["Plugin"].ToString());
                    outText.Append(" ");
                    outText.Append(dr["Version"].ToString());
                    outText.Append("\r\n");
                }
            }

            return outText.ToString();
        }


        /// <summary>
        /// Maps a MessageType to a bare file name, so the file is read from the current directory.
        /// Unknown values, including None, return an empty string.
        /// </summary>
        private static string FileName(MessageType mtype)
        {
            switch (mtype)
            {
                case MessageType.TrialGreetingFull:
                    return "TrialGreetingFull.txt";
                   
                case MessageType.TrialGreetingLite:
                    return "TrialGreetingLite.txt";

                case MessageType.KeyNewFull:
                    return "KeyNewFull.txt";

                case MessageType.KeyNewLite:
                    return "KeyNewLite.txt";

                case MessageType.KeyAddOnFull:
                    return "KeyAddOnFull.txt";

                case MessageType.KeyAddOnLite:
                    return "KeyAddOnLite.txt";

                case MessageType.KeyTrialFull:
                    return "KeyTrialFull.txt";

                case MessageType.KeyTrialLite:
                    return "KeyTrialLite.txt";

                default:
                    return "";
            }
        }
    }
}
