using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Globalization;
using BraneRix.ComponentModel;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Simple class to hold data readers locations
    /// </summary>
    public class DataLocation
    {
    private string _name;
    private string _location;
    private bool _isTemporary;
    private bool _isArchive;



        /// <summary>
        /// Instantiates a default DataLocation object
        /// </summary>
        public DataLocation()
        {
        }
        
        /// <summary>
        /// Instantiates a DataLocation object
        /// </summary>
        /// <param name="location">storage location for this DataLocation object</param>
        public DataLocation(string location)
        {
            Location = location;
        }



        /// <summary>
        /// Gets or sets the location name
        /// </summary>
        public string Name
        {
            get { return _name; } 
            set { _name = value; }
        }
        
        
        /// <summary>
        /// Gets or sets the location string
        /// </summary>
        public string Location
        {
            get { return _location; }
            set { _location = value; }
        }        
        
        
        /// <summary>
        /// Gets or sets a value indicating whether this is a temporary 
        /// DataLocation object used for added data sources
        /// </summary>
        public bool IsTemporary
        {
            get { return _isTemporary; }
            set { _isTemporary = value; }
        }
        
        
        /// <summary>
        /// Gets or sets a value indicating whether this is an archive
        /// DataLocation object
        /// </summary>
        public bool IsArchive
        {
            get { return _isArchive; }
            set { _isArchive = value; }
        }
        
        
        /// <summary>
        /// Returns a string representation of the location
        /// </summary>
        public override string ToString()
        {
            return Name + ": " + Location;
        }
        
        
        /// <summary>
        /// Parses input locations into DataLocation objects
        /// </summary>
        /// <param name="locations">string, XML or CSV styles, containing the locations to parse</param>
        public static DataLocation[] Parse(string locations)
        {
            List<DataLocation> dataLocations = new List<DataLocation>();
            
            try
            {
                // Just to find out if the data looks like XML
                XmlDocument data = new XmlDocument();
                data.XmlResolver = null;
                // XmlResolver is null so that loading does not resolve external entities. Input
                // that is not XML throws, and the catch below then treats it as
                // semicolon-separated text.
                data.LoadXml(locations);
                
                foreach (XmlNode node in data.DocumentElement)
                {
                    try
                    {
                        // Only child nodes of the root are read. A node that fails or has no name
                        // or path is skipped quietly.
                        DataLocation dataLocation = LocationFromNode(node);
                        
                        if (dataLocation != null)
                            dataLocations.Add(dataLocation);
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
                // Text form is name;path;name;path. Empty entries are dropped, and an odd trailing
                // name with no path is ignored, so "a;p;b" gives one location.
                string[] data = locations.Split(new char[] {';'}, StringSplitOptions.RemoveEmptyEntries);
                
                for (int i = 0; i < data.Length / 2; i++)
                {
                    DataLocation dataLocation = new DataLocation();
                    dataLocation.Name = data[2 * i];
                    dataLocation.Location = data[2 * i + 1];
                    dataLocations.Add(dataLocation);
                }
            }
            
            return dataLocations.ToArray();
        }
        
        
        private static DataLocation LocationFromNode(XmlNode locationNode)
        {
            string name = string.Empty;
            string location = string.Empty;
            bool isArchive = false;

            // A missing element keeps the empty default, and that rejects the node below.
            if (locationNode["Name"] != null)
                name = locationNode["Name"].InnerText;

            if (locationNode["Path"] != null)
                location = locationNode["Path"].InnerText;
                
            // Unparsable text sets isArchive to false, because TryParse writes false on failure.
            if (locationNode["IsArchive"] != null)
                bool.TryParse(locationNode["IsArchive"].InnerText, out isArchive);
                
            if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(location))
            {
                DataLocation dataLocation = new DataLocation();
                dataLocation.Name = name;
                dataLocation.Location = location;
                dataLocation.IsArchive = isArchive;
                return dataLocation;
            }

            return null;
        }


        /// <summary>
        /// Formats an array of DataLocation objects to a string
        /// </summary>
        /// <param name="locations">locations to format</param>
        public static string ToString(DataLocation[] locations)
        {
            StringWriter sw = new StringWriter();
            XmlTextWriter writer = new XmlTextWriter(sw);
            writer.WriteStartElement("DataItems");
            
            foreach (DataLocation location in locations)
            {
                // Temporary locations and incomplete ones are never saved, so they do not survive
                // a round trip through Parse.
                if (location.IsTemporary || string.IsNullOrEmpty(location.Name) || string.IsNullOrEmpty(location.Location))
                    continue;
                    
                writer.WriteStartElement("DataItem");
                writer.WriteElementString("Name", location.Name);
                writer.WriteElementString("Path", location.Location);
                // Invariant culture keeps the text as "True" or "False", which bool.TryParse reads
                // back in Parse.
                writer.WriteElementString("IsArchive", location.IsArchive.ToString(CultureInfo.InvariantCulture));
                writer.WriteEndElement();
            }            
            
            writer.WriteEndElement();
            
            // The writer is never flushed or closed, so the result depends on the text writer
            // having already pushed its output into sw.
            return sw.GetStringBuilder().ToString();
        }
    }
}
