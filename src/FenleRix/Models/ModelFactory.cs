/*
 * Loads and saves models of any XML-serializable type as name.xml files. The path-based
 * CreateModel tries each base directory in order and returns the first file that exists and
 * deserializes to a non-null model. Read and parse errors are swallowed, so the caller sees only
 * default(MODEL). SerializeModel writes to one directory, creating it first, and reports failure
 * as false.
 */
using System.IO;
using System.Windows;
using System.Xml.Serialization;

using Calbelia;

namespace FenleRix.Models
{
    public class ModelFactory<MODEL>
    {
        public static MODEL CreateModel(string name, params string[] basePaths)
        {
            for (short i = 0; i < basePaths.Length; ++i)
            {
                // A null entry ends the search, so with paths a, null, b only a is tried.
                if (basePaths[i] == null)
                {
                    break;
                }

                MODEL model = default(MODEL);
                var serializer = new XmlSerializer(typeof(MODEL));

                FileStream stream = null;
                var xmlFile = string.Format(@"{0}\{1}.xml", basePaths[i], name);

                if (File.Exists(xmlFile))
                {
                    try
                    {
                        stream = new FileStream(xmlFile, FileMode.Open, FileAccess.Read, FileShare.Read);

                        // An unreadable or malformed file leaves model at its default, and the
                        // loop moves on to the next base path.
                        model = (MODEL)serializer.Deserialize(stream);
                    }
                    catch
                    {
                        // Ignore exceptions
                    }
                    finally
                    {
                        if (stream != null)
                        {
                            stream.Close();
                            stream.Dispose();
                        }
                    }

                    if (model != null)
                    {
                        return model;
                    }
                }
            }
            return default(MODEL);
        }
		
		/// <summary>
		/// The caller keeps ownership of stream and it is not closed here; parse errors give
		/// default(MODEL).
		/// </summary>
		public static MODEL CreateModel(Stream stream)
		{
			MODEL model = default(MODEL);

			var serializer = new XmlSerializer(typeof(MODEL));
			try
			{
				model = (MODEL)serializer.Deserialize(stream);
			}
			catch
			{
				// Ignore exceptions
            }

			if (model == null)
			{
				return default(MODEL);
			}
			
            return model;
		}

        public static bool SerializeModel(MODEL model, string name, string basePath)
        {
            var serializer = new XmlSerializer(typeof(MODEL));
            var xmlFile = string.Format(@"{0}\{1}.xml", basePath, name);

            FileStream stream = null;
            var success = true;
            try
            {
                System.IO.Directory.CreateDirectory(basePath);
                // Create truncates an existing file, and ReadWrite sharing lets other readers and
                // writers open it meanwhile.
                stream = new FileStream(xmlFile, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);

                serializer.Serialize(stream, model);
            }
            catch
            {
                // Any exception, from creating the directory to serializing, becomes false without
                // details.
                success = false;
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                    stream.Dispose();
                }
            }
            return success;
        }
    }
}
