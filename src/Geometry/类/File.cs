/*
 * Loads and saves a value of type T as a BinaryFormatter stream. ReadFile catches every exception,
 * including a failed cast when the file holds another type, returns false and leaves value as it
 * was. SaveFile creates or overwrites the file and lets exceptions reach the caller.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Geometry.类
{
    /// <summary>
    /// 参数文件读写（二进制序列化）
    /// </summary>
    public static class File<T>
    {
        /// <summary>
        /// 读取，失败返回 false
        /// </summary>
        public static bool ReadFile(string path, ref T value)
        {
            try
            {
                using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    value = (T)new BinaryFormatter().Deserialize(stream);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 保存，失败抛出异常
        /// </summary>
        public static void SaveFile(string path, T value)
        {
            using (FileStream stream = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                new BinaryFormatter().Serialize(stream, value);
            }
        }
    }
}
