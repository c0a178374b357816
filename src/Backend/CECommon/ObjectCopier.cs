using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace CECommon
{
    /// <summary>
    /// Deep copies of serializable objects
    /// </summary>
    public static class ObjectCopier
    {
        /// <summary>
        /// Clone
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static T Clone<T>(T source)
        {
            var formatter = new BinaryFormatter();
            using (var stream = new MemoryStream())
            {
                formatter.Serialize(stream, source);
                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }
    }
}
