/*
 * Exports the position streams of a data set as KML: a Document named after the data set, holding
 * one Placemark per stream. Each Placemark is named by the stream's source id and holds a
 * LineString of its positions, thinned by the drop span, with an optional altitude offset.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using TorteDex.Maths.Navigation;
using TorteDex.SensorExplorer.Model.Data;

namespace TorteDex.SensorExplorer.Model.IO
{
    /// <summary>
    /// The Google Earth export: a KML file with the path of each sensor's positions.
    /// </summary>
    public static class KmlFile
    {
        private const string Kml = "http://www.opengis.net/kml/2.2";

        public static IEnumerable<DataStream> PositionStreams(IDataSet dataSet)
        {
            // Position streams are those whose value type is Location.
            return dataSet.DataStreams.Where(ds => ds.Type == typeof(Location));
        }

        /// <summary>
        /// Writes a line of every (drop packet span + 1)th position of each sensor; in the
        /// absolute altitude mode the altitudes get the offset. Returns the file written.
        /// </summary>
        public static string[] Write(IDataSet dataSet, IDictionary<string, object> options)
        {
            var path = (string)options["SaveLocation"];
            var altitudeMode = (string)options["AltitudeMode"];
            // The offset applies only in absolute mode; in any other altitude mode altitudes are
            // written as stored.
            var offset = altitudeMode == "absolute" ? (double)options["GoogleEarthAltitudeOffset"] : 0;
            // A span of 0 keeps every position; a span of 2 keeps indexes 0, 3, 6 and so on.
            var step = (int)options["DropPacketSpan"] + 1;
            using (var writer = XmlWriter.Create(path, new XmlWriterSettings { Indent = true }))
            {
                writer.WriteStartElement("kml", Kml);
                writer.WriteStartElement("Document", Kml);
                writer.WriteElementString("name", Kml, dataSet.Name);
                foreach (var dataStream in PositionStreams(dataSet))
                {
                    // Lla holds latitude, longitude and altitude in that order, as DataLogFile
                    // names them, and KML coordinates put longitude first, so Y is written before
                    // X; tuples are separated by spaces.
                    var coordinates = dataStream.Values.Where((v, i) => i % step == 0).Cast<Location>()
                                                .Select(l => string.Format(CultureInfo.InvariantCulture, "{0:R},{1:R},{2:R}", l.Lla.Y, l.Lla.X, l.Lla.Z + offset));
                    writer.WriteStartElement("Placemark", Kml);
                    writer.WriteElementString("name", Kml, dataStream.SourceId);
                    writer.WriteStartElement("LineString", Kml);
                    writer.WriteElementString("altitudeMode", Kml, altitudeMode);
                    writer.WriteElementString("coordinates", Kml, string.Join(" ", coordinates));
                    // Closes LineString, then Placemark.
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                }
                // Closes Document, then kml, reversing the order they were opened.
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            return new[] { path };
        }
    }
}
