/*
 * Holds four double values and one bool that XmlSerializer saves to and restores from app.xml.
 * Each property is written as an element named exactly like the property, spelling included, so
 * changing an element name stops older files from filling that property.
 */
using System.Xml.Serialization;

namespace File_Marker.Data
{
    public class AppData
    {
        [XmlElement("mTop")]
        public double mTop
        {
            get;
            set;
        }

        [XmlElement("mLeft")]
        public double mLeft
        {
            get;
            set;
        }

        [XmlElement("mWidth")]
        public double mWidth
        {
            get;
            set;
        }
        [XmlElement("mHeigth")]
        public double mHeigth
        {
            get;
            set;
        }
        [XmlElement("mStartUp")]
        public bool mStartUp
        {
            get;
            set;
        }
        
    }

    
}
