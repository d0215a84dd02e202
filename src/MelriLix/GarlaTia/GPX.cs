using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Globalization;
using System.Collections.Generic;

namespace MelriLix.GarlaTia
{
    /// <summary>
    /// Represents a GPX trace consisting of waypoints, routes and tracks.
    /// </summary>
    [XmlRoot("gpx", Namespace = "http://www.topografix.com/GPX/1/1")]
    public class GPX
    {
        // Additional serialized member properties not needed by the class users
        [XmlAttribute("xmlns", Namespace = "http://www.melrilix.com/")]
        public string xmlnsMivivo = "mivivo";
        /// <summary>
        /// Puts the schema location in the xsi namespace, so validators can find the GPX 1.1
        /// schema.
        /// </summary>
        [XmlAttribute("schemaLocation", Namespace = "http://www.w3.org/2001/XMLSchema-instance")]
        public string xsiSchemaLocation = "http://www.topografix.com/GPX/1/1 http://www.topografix.com/GPX/1/1/gpx.xsd";

        // Main serialized member properties
        [XmlAttribute("version")]
        public string version = "1.1";
        [XmlAttribute("creator")]
        public string creator = "GarlaTia by ZENVEZO http://www.zenvezo.de/";
        /// <summary>
        /// XmlElement on a list writes each item as a repeated wpt element directly under gpx, with
        /// no wrapping element.
        /// </summary>
        [XmlElement("wpt")]
        public List<WayPoint> waypoints = new List<WayPoint>();
        [XmlElement("rte")]
        public List<Route> routes = new List<Route>();
        [XmlElement("trk")]
        public List<Track> tracks = new List<Track>();

        /// <summary>
        /// Saves all GPS data as a GPX file.
        /// </summary>
        public void Serialize(string fileName)
        {
            // These prefix mappings fix the prefixes used in the output. Extension elements in the
            // melrilix gpx namespace appear as mivivo:speed and mivivo:course, and
            // schemaLocation appears as xsi:schemaLocation.
            XmlSerializerNamespaces xsn = new XmlSerializerNamespaces();
            xsn.Add("mivivo", "http://www.melrilix.com/gpx");
            xsn.Add("xsi", "http://www.w3.org/2001/XMLSchema-instance");
            XmlSerializer serializer = new XmlSerializer(typeof(GPX));
            // StreamWriter writes UTF-8 and overwrites any existing file of that name.
            TextWriter writer = new StreamWriter(fileName);
            serializer.Serialize(writer, this, xsn);
            writer.Close();
        }
    }

    /// <summary>
    /// Represents a waypoint as defined in the GPX specification.
    /// </summary>
    public class WayPoint : Serializable
    {
        // Serialized member properties
        [XmlAttribute("lat")]
        public float fLat;
        [XmlAttribute("lon")]
        public float fLon;

        /// <summary>
        /// The Order values follow the element sequence of the GPX 1.1 wptType. XmlSerializer needs
        /// an Order on every element of the class once any one of them has it, so a new element
        /// also needs an Order in the right slot.
        /// </summary>
        [XmlElement("magvar", Order = 3)]
        public string sMagvar   // Magnetic variation in degrees
        {
            // The float lives in fMagvar. This string wrapper lets an unset (zero) value be left
            // out of the file.
            get { return GetAsString(fMagvar); }
            set { fMagvar = float.Parse(value, new CultureInfo("en-US").NumberFormat); }
        }
        [XmlElement("geoidheight", Order = 4)]
        public string sSeparation   // Geoid separation
        {
            get { return GetAsString(fSeparation); }
            set { fSeparation = float.Parse(value, new CultureInfo("en-US").NumberFormat); }
        }
        /// <summary>
        /// This is a plain float, so ele is always written, even at 0.
        /// </summary>
        [XmlElement("ele", Order = 1)]
        public float fAltitude;
        /// <summary>
        /// This is a plain DateTime, so time is always written, even when unset as
        /// DateTime.MinValue.
        /// </summary>
        [XmlElement("time", Order = 2)]
        public DateTime dtTimestamp;
        [XmlElement("name", Order = 5)]
        public string sName;
        [XmlElement("cmt", Order = 6)]
        public string sComment;
        [XmlElement("desc", Order = 7)]
        public string sDescription;
        [XmlElement("src", Order = 8)]
        public string sSource;
        [XmlElement("sym", Order = 10)]
        public string sSymbol;
        [XmlElement("type", Order = 11)]
        public string sType;
        [XmlElement("fix", Order = 12)]
        public string sFixType;

        /// <summary>
        /// The satellite count is stored in nSat. A count of 0 gives null, so no sat element is
        /// written.
        /// </summary>
        [XmlElement("sat", Order = 13)]
        public string sSat
        {
            get { return GetAsString(nSat); }
            set { nSat = uint.Parse(value); }
        }
        [XmlElement("hdop", Order = 14)]
        public string sEHPE
        {
            get { return GetAsString(fEHPE); }
            set { fEHPE = float.Parse(value, new CultureInfo("en-US").NumberFormat); }
        }
        [XmlElement("vdop", Order = 15)]
        public string sEVPE
        {
            get { return GetAsString(fEVPE); }
            set { fEVPE = float.Parse(value, new CultureInfo("en-US").NumberFormat); }
        }
        [XmlElement("pdop", Order = 16)]
        public string sESPE
        {
            get { return GetAsString(fESPE); }
            set { fESPE = float.Parse(value, new CultureInfo("en-US").NumberFormat); }
        }
        [XmlElement("ageofdgpsdata", Order = 17)]
        public string sAgeOfDgpsData
        {
            get { return GetAsString(dAgeOfDgpsData); }
            set { dAgeOfDgpsData = decimal.Parse(value, new CultureInfo("en-US").NumberFormat); }
        }
        [XmlElement("dgpsid", Order = 18)]
        public string sDgpsStationType
        {
            get { return GetAsString(nDgpsStationType); }
            set { nDgpsStationType = ushort.Parse(value); }
        }
        /// <summary>
        /// Order 9 puts links after src and before sym, as the schema requires, even though the
        /// field is declared later in the class.
        /// </summary>
        [XmlElement("link", Order = 9)]
        public List<Link> links = new List<Link>();
        /// <summary>
        /// Extensions come last, at Order 19. Because the field is initialised, an extensions
        /// element is written even when speed and course are both unset.
        /// </summary>
        [XmlElement("extensions", Order = 19)]
        public WayPointExtensions extensions = new WayPointExtensions();

        // Additional internal (not serialized because of XmlIgnore) member properties
        [XmlIgnore]
        public float fMagvar;
        [XmlIgnore]
        public float fSeparation;
        [XmlIgnore]
        public float fEHPE;
        [XmlIgnore]
        public float fEVPE;
        [XmlIgnore]
        public float fESPE;
        [XmlIgnore]
        public decimal dAgeOfDgpsData;
        [XmlIgnore]
        public ushort nDgpsStationType;
        [XmlIgnore]
        public uint nSat;
    }

    /// <summary>
    /// Speed and course are written in the melrilix gpx namespace, so they do not clash with
    /// standard GPX elements. Both are left out when zero.
    /// </summary>
    public class WayPointExtensions : Serializable
    {
        // Serialized member properties
        [XmlElement("speed", Namespace = "http://www.melrilix.com/gpx")]
        public string sSpeed
        {
            get { return GetAsString(fSpeed); }
            set { fSpeed = float.Parse(value, new CultureInfo("en-US").NumberFormat); }
        }
        [XmlElement("course", Namespace = "http://www.melrilix.com/gpx")]
        public string sCourse
        {
            get { return GetAsString(fCourse); }
            set { fCourse = float.Parse(value, new CultureInfo("en-US").NumberFormat); }
        }

        // Additional internal (not serialized because of XmlIgnore) member properties
        [XmlIgnore]
        public float fSpeed;
        [XmlIgnore]
        public float fCourse;
    }

    /// <summary>
    /// Represents a route as defined in the GPX specification.
    /// </summary>
    public class Route : Serializable
    {
        // Serialized member properties
        [XmlElement("name", Order = 1)]
        public string sName;
        [XmlElement("cmt", Order = 2)]
        public string sComment;
        [XmlElement("desc", Order = 3)]
        public string sDescription;
        [XmlElement("src", Order = 4)]
        public string sSource;
        [XmlElement("link", Order = 5)]
        public List<Link> links = new List<Link>();
        [XmlElement("type", Order = 7)]
        public string sType;

        /// <summary>
        /// Number is stored in nNumber. Route number 0 is treated as unset and is not written.
        /// </summary>
        [XmlElement("number", Order = 6)]
        public string sNumber
        {
            get { return GetAsString(nNumber); }
            set { nNumber = uint.Parse(value); }
        }
        /// <summary>
        /// Route points reuse WayPoint and are written as rtept after the route's descriptive
        /// elements.
        /// </summary>
        [XmlElement("rtept", Order = 8)]
        public List<WayPoint> routePoints = new List<WayPoint>();

        // Additional internal (not serialized because of XmlIgnore) member properties
        [XmlIgnore]
        public uint nNumber;
    }

    /// <summary>
    /// Represents a track as defined in the GPX specification.
    /// </summary>
    public class Track : Serializable
    {
        // Serialized member properties
        [XmlElement("name", Order = 1)]
        public string sName;
        [XmlElement("cmt", Order = 2)]
        public string sComment;
        [XmlElement("desc", Order = 3)]
        public string sDescription;
        [XmlElement("src", Order = 4)]
        public string sSource;
        [XmlElement("link", Order = 5)]
        public List<Link> links = new List<Link>();
        [XmlElement("type", Order = 7)]
        public string sType;

        /// <summary>
        /// Number is stored in nNumber. Track number 0 is treated as unset and is not written.
        /// </summary>
        [XmlElement("number", Order = 6)]
        public string sNumber
        {
            get { return GetAsString(nNumber); }
            set { nNumber = uint.Parse(value); }
        }
        /// <summary>
        /// Each TrackSegment is written as a trkseg holding its trkpt elements in list order.
        /// </summary>
        [XmlElement("trkseg", Order = 8)]
        public List<TrackSegment> trackSegments = new List<TrackSegment>();

        // Additional internal (not serialized because of XmlIgnore) member properties
        [XmlIgnore]
        public uint nNumber;
    }

    /// <summary>
    /// Represents a track segment as defined in the GPX specification.
    /// </summary>
    public class TrackSegment : Serializable
    {
        // Serialized member properties
        [XmlElement("trkpt")]
        public List<WayPoint> trackPoints = new List<WayPoint>();
    }

    /// <summary>
    /// Represents a link as defined in the GPX specification.
    /// </summary>
    public class Link : Serializable
    {
        // Serialized member properties
        [XmlAttribute("href")]
        public string sURI;
        /// <summary>
        /// href is an attribute. text and type are child elements of link.
        /// </summary>
        [XmlElement("text")]
        public string sText;
        [XmlElement("type")]
        public string sType;
    }
}
