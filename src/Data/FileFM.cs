/*
 * Holds one marked file's record (viewed flag, name, notes, rating, full name and an A6Brush
 * string), each property mapped by XmlElement to an element of the same name for XmlSerializer.
 */
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using System.IO.Compression;

namespace File_Marker.Data
{
    public class FileFM
    {
        [XmlElement("A1FILEviewed")]
        public bool A1FILEviewed { get; set; }
        [XmlElement("A2FILEname")]
        public string A2FILEname { get; set; }
        [XmlElement("A3FILEnotes")]
        public string A3FILEnotes { get; set; }
        [XmlElement("A4FILErating")]
        public int A4FILErating { get; set; }
        [XmlElement("A5FILEfullName")]
        public string A5FILEfullName { get; set; }
        [XmlElement("A6Brush")]
        public string A6Brush { get; set; }
    }
}
