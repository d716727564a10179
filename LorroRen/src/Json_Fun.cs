/*
 * Converts objects to and from JSON text with DataContractJsonSerializer for a given Type, so the
 * Newtonsoft attributes used elsewhere do not affect it. Any exception is swallowed, and failure
 * shows only as an empty string or null.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;

namespace LorroRen
{
    //Common function library
    public static class Json_Fun
    {
        /// <summary>
        /// Can serialization complex C# data structure to json string.
        /// </summary>
        /// <returns></returns>
        public static string Get_Json_String(object Tar_Obj, Type Class_Type)
        {
            string result = "";
            try
            {
                MemoryStream mStream = new MemoryStream();
                DataContractJsonSerializer StrConvert = new DataContractJsonSerializer(Class_Type);
                StrConvert.WriteObject(mStream, Tar_Obj);
                // Rewind after writing, otherwise ReadToEnd starts at the end of the stream and
                // returns an empty string.
                mStream.Position = 0;
                StreamReader sr = new StreamReader(mStream);
                result = sr.ReadToEnd();
                mStream.Close();
            }
            catch (Exception)
            {
                // An empty result therefore also means the serializer threw, for example on a type
                // it cannot handle.
                result = "";
            }
            return result;
        }

        /// <summary>
        /// Can derialization complex C# data structure from traditinoal json format.
        /// </summary>
        /// <param name="Json_String"></param>
        /// <param name="Class_Type"></param>
        /// <returns></returns>
        public static object From_Json_String(string Json_String, Type Class_Type)
        {
            object mObject = null;
            try
            {
                // A null Json_String makes GetBytes throw, which the catch turns into a null
                // result.
                MemoryStream mStream = new MemoryStream(Encoding.UTF8.GetBytes(Json_String));
                DataContractJsonSerializer StrConvert = new DataContractJsonSerializer(Class_Type);
                // Returns object; the caller must cast it to Class_Type.
                mObject = StrConvert.ReadObject(mStream);
            }
            catch (Exception)
            {
                mObject = null;
            }
            return mObject;
        }
    }
}
