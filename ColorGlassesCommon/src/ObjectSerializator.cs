using System;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;

namespace ColorGlassesCommon
{
    /// <summary>
    /// Turns a value into Base64 text and back, for the device's saves and the server's messages.
    /// The text is the DataContractSerializer's binary XML: [Serializable] types are written field
    /// by field ([NonSerialized] fields left out) and read back without running constructors. The
    /// same value always gives the same text, which is why it can serve as a save key or a level
    /// name, and text written for one type does not read as another.
    /// </summary>
    public static class ObjectSerializator
    {
        public static string SaveToBase64String<T>(T in_Object)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (XmlDictionaryWriter writer = XmlDictionaryWriter.CreateBinaryWriter(stream))
                {
                    CreateSerializer(typeof(T)).WriteObject(writer, in_Object);
                }
                return Convert.ToBase64String(stream.ToArray());
            }
        }

        /// <summary>
        /// Null or empty text gives default(T). Text that is not Base64, or holds another type,
        /// throws.
        /// </summary>
        public static T LoadFromBase64String<T>(string in_Text)
        {
            if (string.IsNullOrEmpty(in_Text))
                return default(T);

            byte[] data = Convert.FromBase64String(in_Text);
            using (XmlDictionaryReader reader = XmlDictionaryReader.CreateBinaryReader(data, XmlDictionaryReaderQuotas.Max))
            {
                return (T)CreateSerializer(typeof(T)).ReadObject(reader);
            }
        }

        private static DataContractSerializer CreateSerializer(Type in_Type)
        {
            DataContractSerializerSettings settings = new DataContractSerializerSettings();
            settings.DataContractResolver = new CDerivedTypeResolver();
            DataContractSerializer serializer = new DataContractSerializer(in_Type, settings);
            serializer.SetSerializationSurrogateProvider(new CDelegateSkipper());
            return serializer;
        }

        /// <summary>
        /// This .NET cannot serialize delegates, so an event or delegate field is written as an
        /// empty marker and read back as null (no subscribers), as if it were [NonSerialized].
        /// </summary>
        private sealed class CDelegateSkipper : ISerializationSurrogateProvider
        {
            public Type GetSurrogateType(Type type)
            {
                return typeof(Delegate).IsAssignableFrom(type) ? typeof(CSkippedDelegate) : type;
            }

            public object GetObjectToSerialize(object obj, Type targetType)
            {
                return obj is Delegate ? new CSkippedDelegate() : obj;
            }

            public object GetDeserializedObject(object obj, Type targetType)
            {
                return obj is CSkippedDelegate ? null : obj;
            }
        }

        [DataContract]
        private sealed class CSkippedDelegate
        {
        }

        /// <summary>
        /// Lets a field hold a derived type that the field's type doesn't list, such as the game's
        /// ThingSynchronized in CFullPlayerSave.m_Things: it is written under its full name and
        /// assembly, and read back only when it derives from the type expected there.
        /// </summary>
        private sealed class CDerivedTypeResolver : DataContractResolver
        {
            public override bool TryResolveType(Type type, Type declaredType, DataContractResolver knownTypeResolver, out XmlDictionaryString typeName, out XmlDictionaryString typeNamespace)
            {
                if (knownTypeResolver.TryResolveType(type, declaredType, null, out typeName, out typeNamespace))
                    return true;

                XmlDictionary dictionary = new XmlDictionary();
                typeName = dictionary.Add(type.FullName);
                typeNamespace = dictionary.Add(type.Assembly.GetName().Name);
                return true;
            }

            public override Type ResolveName(string typeName, string typeNamespace, Type declaredType, DataContractResolver knownTypeResolver)
            {
                Type type = knownTypeResolver.ResolveName(typeName, typeNamespace, declaredType, null);
                if (type != null)
                    return type;

                type = Type.GetType(typeName + ", " + typeNamespace, false);
                if (type == null || !declaredType.IsAssignableFrom(type) || !type.IsDefined(typeof(SerializableAttribute), false))
                    return null;
                return type;
            }
        }
    }
}
