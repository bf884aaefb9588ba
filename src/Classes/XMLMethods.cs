/*
 * Reads and writes the program's XML data with XmlSerializer: a list of CategoriesFM in
 * Data\categories.xml under the startup folder, one AppData in Data\app.xml, and lists of FileFM
 * at any path the caller gives. Each Serialize method has a Deserialize partner that reads the
 * same type back. The methods keep no state between calls, and each opens, uses and closes its own
 * stream.
 */
using System.Collections.Generic;
using File_Marker.Data;
using File_Marker.Classes;
using System.Xml.Serialization;
using System.IO;
using System.Windows.Forms;

namespace File_Marker.Classes
{
    internal class XMLMethods
    {

        public void SerializeToXMLCategories(List<CategoriesFM> cats)
        {

            var outFile = Application.StartupPath + "\\Data\\categories.xml";

            var mySerializer = new XmlSerializer(typeof(List<CategoriesFM>));
            // A StreamWriter built from a path alone creates the file or overwrites it, so the
            // whole list replaces the earlier contents. The Data folder must already exist.
            TextWriter writer = new StreamWriter(outFile);
            mySerializer.Serialize(writer, cats);
            writer.Close();

        }

        
        public List<CategoriesFM> DeserializeFromXMLCategories()
        {
            var outFile = Application.StartupPath + "\\Data\\categories.xml";

            var mySerializer = new XmlSerializer(typeof(List<CategoriesFM>));
            // StreamReader throws FileNotFoundException when categories.xml does not exist yet,
            // and nothing here catches it.
            TextReader reader = new StreamReader(outFile);
            var cats = (List<CategoriesFM>)mySerializer.Deserialize(reader);
            reader.Close();
            return cats;
        }
            

        public void SerializeToXMLSingle(AppData dta)
        {
           
            var outFile = Application.StartupPath + "\\Data\\app.xml";

            var mySerializer = new XmlSerializer(typeof(AppData));
            TextWriter writer = new StreamWriter(outFile);
            mySerializer.Serialize(writer, dta);
            writer.Close();
                      
        }

        public AppData DeserializeFromXMLSingle()
        {
            var outFile = Application.StartupPath + "\\Data\\app.xml";

            var mySerializer = new XmlSerializer(typeof(AppData));
            TextReader reader = new StreamReader(outFile);
            var c = (AppData)mySerializer.Deserialize(reader);
            reader.Close();
            return c;
        } 


        /// <summary>
        /// The target path comes from the caller, unlike the two fixed-file pairs above, so this
        /// one method can serve any number of file lists.
        /// </summary>
        public void SerializeToXMLFILE(List<FileFM> cats, string outfile)
        {
            var mySerializer = new XmlSerializer(typeof(List<FileFM>));
            TextWriter writer = new StreamWriter(outfile);
            mySerializer.Serialize(writer, cats);
            writer.Close();

        }


        public List<FileFM> DeserializeFromXMLFILE(string infile)
        {
            var mySerializer = new XmlSerializer(typeof(List<FileFM>));
            TextReader reader = new StreamReader(infile);
            // Closed in finally, so a file that does not deserialize is not left locked.
            try
            {
                var cats = (List<FileFM>)mySerializer.Deserialize(reader);
                return cats;
            }
            finally
            {
                reader.Close();
            }
        }

    }
}
