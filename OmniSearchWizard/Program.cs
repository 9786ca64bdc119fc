using System;
using System.Collections.Specialized;
using System.Runtime.InteropServices;
using Welnetix.OmniAccess.OA;
using Welnetix.Web.UI;


namespace OmniSearchWizard
{
   class Program
   {

      /*
       * Prompts the user for input, returning the result in pOutput.
       *
       * If user chooses to exit, returns true
       */
      private static bool getInput(string pDisplay, string pEmpty, ref string pOutput)
      {
         bool exitWizard = false;


         bool inputBad = true;
         while(inputBad)
         {
            Console.Write(pDisplay);
            pOutput = Console.ReadLine();
            // An empty line re-prompts; whitespace alone counts as input and is returned as is.
            if (pOutput == string.Empty)
            {
               Console.WriteLine("  Please enter a valid " + pEmpty + " or type exit");
            }
            else
            {
               // "exit" in any case ends the wizard; it still leaves the typed text in pOutput.
               if(pOutput.Equals("exit", StringComparison.InvariantCultureIgnoreCase))
               {
                  exitWizard = true;
               }
               inputBad = false;
            }
         }

         return exitWizard;
      }

      static void Main(string[] args)
      {
         string errorMsg = null;

         string l_Datasource = null;
         string l_TableName = null;

         string l_Output = null;
         string l_OutputCleaned = null;
         string l_RealOutput = null;

         char[] l_StripSpaces = { ' ' };


         bool inputBad = true;

         // Set up the default.  QuickSearch
         OmniSearchTemplates.templateChoicesEnum l_TemplateChoice = OmniSearchTemplates.templateChoicesEnum.QUICKSEARCH;

         // Print the banner
         Call_oalbanner("OmniSearchWizard");
         Console.WriteLine("  The OmniSearch Wizard will create a default OmniSearch configuration");
         Console.WriteLine("  file based on an Welnetix environment.  After entering the name of the");
         Console.WriteLine("  datasource file and the name of the table, you may choose from the        ");
         Console.WriteLine("  following design templates: ");
         Console.WriteLine("   QuickSearch: A simple form consisting of textboxes for entering criteria.");
         Console.WriteLine("    TreeSearch: A list of available columns, with textboxes appearing as    ");
         Console.WriteLine("                each column is chosen.");
         Console.WriteLine("  ActiveCounts: A list of available columns, with textboxes or checkboxes   ");
         Console.WriteLine("                appearing as each column is chosen, displaying counts       ");
         Console.WriteLine("                whenever possible.\n");

         while(inputBad)
         {
            if(getInput("  Datasource: ","Datasource",ref l_Datasource))
            {
               // User typed exit.
               return;
            }

            // Check for proper file existance
            if(!System.IO.File.Exists(l_Datasource))
            {
               Console.WriteLine("  Datasource file does not exist.  Please try again");
            }
            else
            {
               inputBad = false;
            }
         }

         // The table name is not validated; an unknown table only shows up as an error from
         // DefaultOutputTemplate.
         if (getInput("  Table Name: ", "Table Name", ref l_TableName))
         {
            // User typed exit.
            return;
         }

         inputBad = true;
         while (inputBad)
         {
            if (getInput("    Template: Q)uickSearch T)reeSearch A)ctiveCounts: ", "Template", ref l_Output))
            {
               // User typed exit.
               return;
            }

            if (l_Output.Equals("Q", StringComparison.InvariantCultureIgnoreCase))
            {
               l_TemplateChoice = OmniSearchTemplates.templateChoicesEnum.QUICKSEARCH;
            }
            else if(l_Output.Equals("A", StringComparison.InvariantCultureIgnoreCase))
            {
               l_TemplateChoice = OmniSearchTemplates.templateChoicesEnum.ACTIVECOUNTS;
            }
            else if(l_Output.Equals("T", StringComparison.InvariantCultureIgnoreCase))
            {
               l_TemplateChoice = OmniSearchTemplates.templateChoicesEnum.TREESEARCH;
            }
            else
            {
               Console.WriteLine("  Please enter a valid template choice");
               // Skips clearing inputBad so an unrecognised letter asks again.
               continue;
            }
            inputBad = false;
         }


         inputBad = true;
         while (inputBad)
         {
            if (getInput(" Output File: ", "Output File", ref l_Output))
            {
               // User typed exit.
               return;
            }

            // Strip trailing spaces and check for ".xml"
            l_OutputCleaned = l_Output.TrimEnd(l_StripSpaces);

            // The extension check ignores case, so "Form.XML" is used unchanged while "Form"
            // becomes "Form.xml".
            if (l_OutputCleaned.EndsWith(".xml",StringComparison.InvariantCultureIgnoreCase))
            {
               l_RealOutput = l_OutputCleaned;
            }
            else
            {
               l_RealOutput = l_OutputCleaned + ".xml";
            }


            // Check for proper file existance
            if (System.IO.File.Exists(l_RealOutput))
            {
               Console.WriteLine(" Output File already exists.  Please try again");
            }
            else
            {
               inputBad = false;
            }
         }

         OmniSearchTemplates OSWizard = new OmniSearchTemplates();

         // Returns false and fills errorMsg on failure; the tool reports it and exits either way.
         if (OSWizard.DefaultOutputTemplate(l_Datasource, l_TableName, l_TemplateChoice, l_RealOutput, ref errorMsg))
         {
            Console.WriteLine("\n Successful write of new Default Template: " + l_RealOutput);
         }
         else
         {
            Console.WriteLine("\n Error: " + errorMsg);
         }

      }

      // Call oalbanner with formatted data (local and remote connection both)
      public static void Call_oalbanner(string title) 
      {
         int errCode;
         oastatusStruct statusClass;
         statusClass = new oastatusStruct();
         int pNameStyle = 0;
         int pNodesArraySize = 5;
         string osVersion =null;
         string version = null;
         IntPtr pNodesArray = IntPtr.Zero;


         // Allocates room for pNodesArraySize entries, which CLoaversion fills and the loop below
         // reads back.
         pNodesArray = OACommandClass.new_oaVersion(pNodesArray, pNodesArraySize);

         DateTime datenow = DateTime.Now;
         int useryear = datenow.Year;


         StringCollection bannerFields = new StringCollection();

         errCode = OACommandClass.CLoaversion(
             pNameStyle,
             "WELNETIX OS NODENAME LOGIN LICENSEE",
             ref statusClass,
             ref version,
             pNodesArraySize,
             pNodesArray
             );

         // Iterate through the returned entries and collect the version, platform,
         // os and licensee fields to display at the top of the print out
         if (errCode == 0) //success
         {
             OACommandClass.oaversion_classStruct versionRecord; //structure to hold the returning array for this call.

             IntPtr tempIntPtr = IntPtr.Zero; // temporary pointer for use in the for loop.

             int nodeStructSize = OACommandClass.oaVersion_SizeOf(); // get the size of the array of structure to locate the next array position.

             int offset = 0;
             // Reads exactly pNodesArraySize entries, matching the five fields requested from
             // CLoaversion, so bannerFields indexes 0 to 4 line up with those fields in order.
             for (int i = 0; i < pNodesArraySize; i++)
             {
                 // Each entry is found by stepping nodeStructSize bytes from the array start, so
                 // entry n begins at n * oaVersion_SizeOf().
                 tempIntPtr = new IntPtr(pNodesArray.ToInt64() + offset); // create new pointer for the start for next sized array position.
                 versionRecord = (OACommandClass.oaversion_classStruct)Marshal.PtrToStructure(tempIntPtr, typeof(OACommandClass.oaversion_classStruct)); // marshall in to the structure from raw data .

                 offset = offset + nodeStructSize; // move to next struct position in array.
                 bannerFields.Add(versionRecord.version); // add each entry to the stringcollection for the banner.

             }
         }
         else
         {
             bannerFields.Add("Unknown version");
             bannerFields.Add("Unknown platform");
             bannerFields.Add("Unknown");
             bannerFields.Add("Unknown");
             bannerFields.Add("Unregistered");
         }

         Console.Write(title);
         // Assumes title is at most 50 characters: the pad is 80 - (title.Length + 30) taken from
         // a 45-space string, so a 16-character title such as "OmniSearchWizard" gives 34 spaces,
         // and anything outside 0..45 throws.
         Console.Write("                                             ".Substring(0, 80 - (title.Length + 30))); // pad spaces as needed.
         Console.Write("{0:R}\n", datenow);

         Console.Write("(c) Example Systems Corp.  1981-" + useryear);
         // The 5 reserves room for the four-digit year plus one space; a long version string makes
         // the length negative or larger than the 45-space source and Substring throws.
         Console.Write("                                             ".Substring(0, 80 - ("(c) Example Systems Corp.  1981-").Length - (5) - bannerFields[0].Length)); // pad spaces as needed.
         Console.Write(bannerFields[0]);
         Console.Write("\n");

         Console.Write(bannerFields[1]);

         // Only the part before the first dot is kept, so "6.1.7601" shows as "6".
         if (bannerFields[2].Contains("."))
         {
             int pos = bannerFields[2].IndexOf(".", 0, bannerFields[2].Length, StringComparison.InvariantCultureIgnoreCase);
             osVersion = bannerFields[2].Substring(0, pos); // remove decimal portion
         }
         else
         {
             osVersion = bannerFields[2];
         }
         
         // Math.Max stops a negative count from reaching the string constructor when the three
         // fields plus the slash and spacing exceed 80 columns.
         Console.Write(new string(' ', Math.Max(0, 80 - (bannerFields[1].Length + osVersion.Length + bannerFields[3].Length + 2)))); // pad spaces as needed

         Console.Write(osVersion); // show os version number

         if (bannerFields[3].Length != 0) // show platform if there is one
         {
             Console.Write("/");
             Console.Write(bannerFields[3]);
             // The newline is written only when a value is present, so with an empty field the
             // next banner line continues on the same line.
             Console.Write("\n");

         }
         if (bannerFields[4].Equals("Unavailable"))
         {
             Console.WriteLine("License information unavailable");
         }
         else
         {
             Console.WriteLine(bannerFields[4]);
         }

         Console.WriteLine();
         // Releases the array created by new_oaVersion; it runs only when every write above
         // completes, since nothing guards the earlier steps.
         OACommandClass.destroy_oaVersion(pNodesArray);
      }

   }
}
