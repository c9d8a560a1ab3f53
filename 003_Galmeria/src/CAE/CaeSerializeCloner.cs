/*
 * Writes objects to a file and reads one back with BinaryFormatter. The two save overloads create
 * or overwrite the file and serialize either one object or an array as a single graph. In both, a
 * SerializationException is rewrapped as a plain Exception carrying the file name. The load method
 * returns null through its out parameter when the file does not exist, and otherwise returns
 * whatever graph the file holds. The caller casts the result, for example to object[] after saving
 * an array.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Galmeria.CAE
{
	public class CaeSerializeCloner
	{
        public static void SaveToFile(string fileName, object obj)
        {
            // FileMode.Create truncates an existing file before anything is written to it.
            FileStream fs = new FileStream(fileName, FileMode.Create);
            BinaryFormatter b = new BinaryFormatter();
            try
            {
                b.Serialize(fs, obj);
            }
            catch (System.Runtime.Serialization.SerializationException exp)
            {
                // The finally block closes the stream again, and a second Close on a FileStream
                // has no effect.
                fs.Close();
                throw new Exception("Не удалось записать файл \n" + fileName + "\n exception\n" + exp.ToString());
            }
            finally
            {
                fs.Close();
            }
        }

        public static void SaveToFile(string fileName, object[] objArr)
        {
            FileStream fs = new FileStream(fileName, FileMode.Create);
            BinaryFormatter b = new BinaryFormatter();
            try
            {
                // The array is serialized as one object, so it must be loaded as a single object
                // and then cast.
                b.Serialize(fs, objArr);
            }
            catch (System.Runtime.Serialization.SerializationException exp)
            {
                fs.Close();
                throw new Exception("Не удалось записать файл \n" + fileName + "\n exception\n" + exp.ToString());
            }
            finally
            {
                fs.Close();
            }
        }

        public static void LoadFromFile(string fileName, out object obj)
        {
            // A missing file is not an error: obj stays null and the caller must check for that.
            obj = null;
            if (!File.Exists(fileName))
                return;
            FileStream fs = null;
            try
            {
                fs = new FileStream(fileName, FileMode.Open);
            }
            catch(Exception e)
            {
                // Open failures, such as a locked file, are rethrown with the file name.
                throw new Exception("Файл не может быть открыт\n" + fileName + "\n" + e.ToString());
            }
            if (fs == null)
                return;

            BinaryFormatter b = new BinaryFormatter();
            try
            {
                // Only SerializationException is rewrapped; other exceptions pass through
                // unchanged after finally closes the stream.
                obj = b.Deserialize(fs);
            }
            catch (System.Runtime.Serialization.SerializationException exp)
            {
                fs.Close();
                throw new Exception("Не удалось загрузить \n" + fileName + "\n" + exp.ToString());
            }
            finally
            {
                fs.Close();
            }
        }
	}
}
