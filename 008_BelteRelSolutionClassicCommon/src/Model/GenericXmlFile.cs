using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Text;
using BelteRel.Classic;

namespace BelteRel.Solution.Classic.Common.Model
{
    /// <summary>
    /// This class provides static methods for XML serialization of data objects.
    /// </summary>
    public class GenericXmlFile<T> where T : class, new()
    {
        /// <summary>
        /// Output is written as ISO-8859-1, so characters outside Latin-1 cannot be stored as plain
        /// text.
        /// </summary>
        public static Encoding EncodingDefault = Encoding.GetEncoding("iso-8859-1");

        /// <summary>
        /// Deserializes the XML file into an object of type T.
        /// If the given source file name is empty or the file does not exist,
        /// the returned value will simply be a new empty object.
        /// If the source file cannot be deserialized, an exception is thrown.
        /// </summary>
        /// <param name="xmlFileName">Full path to the serialized XML file.</param>
        /// <returns>The deserialized object.</returns>
        public static T LoadXml(string xmlFileName)
        {
            if (string.IsNullOrEmpty(xmlFileName))
            {
                return new T();
            }

            if (!File.Exists(xmlFileName))
            {
                return new T();
            }

            XmlReaderSettings settings = new XmlReaderSettings();
            settings.CloseInput = true;
            settings.ConformanceLevel = ConformanceLevel.Document;
            settings.IgnoreComments = true;
            settings.IgnoreProcessingInstructions = true;
            settings.IgnoreWhitespace = true;

            XmlReader xmlReader = XmlReader.Create(xmlFileName, settings);

            var serializer = new XmlSerializer(typeof(T));
            try
            {
                // Any deserialization error is rethrown with the file name. The reader is closed
                // in every case.
                var temp = (T)serializer.Deserialize(xmlReader);
                return temp;
            }
            catch (Exception ex)
            {
                throw new Exception(LanguagePack.TranslateStringUnicode("Fehler in Datei") + " '" + xmlFileName + "'", ex);
            }
            finally
            {
                xmlReader.Close();
            }
        }

        /// <summary>
        /// Serialize arbitrary, Typed Object to XML format.
        /// </summary>
        /// <param name="item">Object from any valid class for serialization.</param>
        /// <param name="fileName">Full path to the XML file for serializing to.</param>
        public static void SaveXml(T item, string fileName)
        {
            SaveXml(item, fileName, null);
        }

        /// <summary>
        /// Serialize arbitrary, Typed Object to XML format, with a separate set of namespaces.
        /// </summary>
        /// <param name="item">Object from any valid class for serialization.</param>
        /// <param name="fileName">Full path to the XML file for serializing to.</param>
        /// <param name="ns">Provide a specific set of namespaces.</param>
        public static void SaveXml(T item, string fileName, XmlSerializerNamespaces ns)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Encoding = EncodingDefault;
            settings.CloseOutput = true;
            settings.CheckCharacters = true;
            settings.ConformanceLevel = ConformanceLevel.Document;
            settings.Indent = true;
            settings.NewLineHandling = NewLineHandling.Replace;
            settings.NewLineOnAttributes = false;
            settings.OmitXmlDeclaration = false;

            // Creating the writer already creates or truncates the file. A failing serialization
            // then leaves a partial file.
            XmlWriter xmlWriter = XmlWriter.Create(fileName, settings);

            try
            {
                var serializer = new XmlSerializer(typeof(T));
                if (ns != null)
                {
                    serializer.Serialize(xmlWriter, item, ns);
                }
                else
                {
                    serializer.Serialize(xmlWriter, item);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(LanguagePack.TranslateStringUnicode("Fehler in") + " SaveXml '" + ex.Message + "'", ex);
            }
            finally
            {
                xmlWriter.Close();
            }

        }
    }
}
