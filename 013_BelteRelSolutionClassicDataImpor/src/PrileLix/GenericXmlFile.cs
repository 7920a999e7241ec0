using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace BelteRel.Solution.Classic.DataImport.PrileLix
{
    /// <summary>
    /// Reads and writes T with XmlSerializer. T needs a public parameterless constructor for the
    /// empty fallbacks.
    /// </summary>
    public class GenericXmlFile<T> where T : class, new()
    {
        /// <summary>
        /// Load XML Data from the given Stream
        /// </summary>
        /// <param name="stream">Stream</param>
        public static T LoadXml(Stream stream)
        {
            // A null stream gives a new default T rather than an exception.
            if (stream == null)
                return new T();

            XmlReaderSettings settings = new XmlReaderSettings();
            // CloseInput closes the caller's stream once reading ends.
            settings.CloseInput = true;
            settings.ConformanceLevel = ConformanceLevel.Document;
            settings.IgnoreComments = true;
            settings.IgnoreProcessingInstructions = true;
            settings.IgnoreWhitespace = true;
            XmlReader reader = XmlReader.Create(stream, settings);

            // create the object to read the XML into
            XmlSerializer deserializer = new XmlSerializer(typeof(T));

            // actually read the object
            T item = (T)deserializer.Deserialize(reader);

            // return the constructed object
            return item;
        }

        /// <summary>
        /// Load XML Data from file
        /// </summary>
        public static T LoadXml(string xmlFileName)
        {
            // A missing name or file gives a default T, which callers cannot tell apart from an
            // empty document.
            if (String.IsNullOrEmpty(xmlFileName))
                return new T();

            if (!File.Exists(xmlFileName))
                return new T();

            T item = null;

            FileStream stream = new FileStream(xmlFileName, FileMode.Open, FileAccess.Read, FileShare.Read);
            try
            {
                item = GenericXmlFile<T>.LoadXml(stream);
                return item;
            }
            finally
            {
                stream.Close();
            }
        }

        /// <summary>
        /// Save XML Data from the given Item to the Stream
        /// </summary>
        /// <param name="item">Item</param>
        /// <param name="stream">Stream</param>
        public static void SaveXml(T item, Stream stream)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Encoding = GenericXmlFile<T>.EncodingDefault;
            // CloseOutput closes the given stream once writing ends.
            settings.CloseOutput = true;
            settings.CheckCharacters = true;
            settings.ConformanceLevel = ConformanceLevel.Document;
            settings.Indent = true;
            settings.NewLineHandling = NewLineHandling.Replace;
            settings.NewLineOnAttributes = false;
            settings.OmitXmlDeclaration = false;

            XmlWriter writer = XmlWriter.Create(stream, settings);
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(T));
                serializer.Serialize(writer, item);
            }
            catch (Exception ex)
            {
                // The message is wrapped, and the original is kept as InnerException.
                throw new Exception("Fehler in SaveXml '" + ex.Message + "'", ex);
            }
            finally
            {
                writer.Close();
            }
        }

        /// <summary>
        /// Save XML Data from the given Item to the file
        /// </summary>
        /// <param name="item">Item</param>
        /// <param name="xmlFileName">File</param>
        public static void SaveXml(T item, string xmlFileName)
        {
            if (String.IsNullOrEmpty(xmlFileName))
                return;

            // FileMode.Create overwrites an existing file.
            FileStream stream = new FileStream(xmlFileName, FileMode.Create);
            try
            {
                GenericXmlFile<T>.SaveXml(item, stream);
            }
            finally
            {
                stream.Close();
            }
        }

        /// <summary>
        /// Defined Encoding for Generics
        /// </summary>
        public static Encoding EncodingDefault = Encoding.GetEncoding("iso-8859-1");

    }
}
