/*
 * Saves an ObjectToSerialize to a file with BinaryFormatter and reads it back. Loading returns
 * null instead of an object when the file is missing or empty, so callers must handle null.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace RobowiiL
{
    public class Serializer
    {
        public Serializer()
        {
        }

        public void SerializeObject(string filename, ObjectToSerialize objectToSerialize)
        {
            // FileMode.Create overwrites any existing file, so a save replaces the previous
            // contents.
            Stream stream = File.Open(filename, FileMode.Create);
            BinaryFormatter bFormatter = new BinaryFormatter();

            bFormatter.Serialize(stream, objectToSerialize);
            stream.Close();
        }

        public ObjectToSerialize DeSerializeObject(string filename)
        {
            ObjectToSerialize objectToSerialize;
            Stream stream = null;
            try
            {
                stream = File.Open(filename, FileMode.Open);
            }
            catch (System.IO.FileNotFoundException fileNF)
            {
                System.Windows.Forms.MessageBox.Show(fileNF.Message + "\n ATTENZIONE:\n IL PROGRAMMA SI AVVIERA' IN MODALITA' \"TRAINING\"", "File not found error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return null;

            }
            
            // An empty file yields null before deserialization is tried; the finally below closes
            // the stream even when Deserialize throws.
            if (stream.Length == 0)
            {
                stream.Close();
                return null;
            }
            else
            {
                BinaryFormatter bFormatter = new BinaryFormatter();
                try
                {
                    objectToSerialize = (ObjectToSerialize)bFormatter.Deserialize(stream);
                }
                finally
                {
                    stream.Close();
                }
                return objectToSerialize;
            }
           

        }
    }
}
