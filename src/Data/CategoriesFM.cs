/*
 * Describes one category as XmlSerializer stores it: a name, an image file path and two untyped
 * lists that the windows fill with strings. Because the lists carry XmlElement, each item is
 * written as its own element with no wrapper element.
 */
using System.Collections;
using System.Xml.Serialization;

namespace File_Marker.Data
{
    public class CategoriesFM
    {
        [XmlElement("A1DCname")]
        public string A1DCname
        {
            get;
            set;
        }
        [XmlElement("A2DCimg")]
        public string A2DCimg
        {
            get;
            set;
        }

        [XmlElement("A3DCFolders")]
        public ArrayList A3DCFolders
        {
            get;
            set;
        }

        [XmlElement("A4DCFilters")]
        public ArrayList A4DCFilters
        {
            get;
            set;
        }

    }


}
