// Stand-in for Unity's assets and data: Resources from files beside the program, JsonUtility over System.Text.Json, PlayerPrefs in a file.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        /// <summary>
        /// path.png gives a Sprite; path.json a ScriptableObject; path.txt, .json or .bytes a TextAsset;
        /// null when there is no such file.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (systemTypeInstance == typeof(Sprite))
                return File.Exists(file + ".png") ? new Sprite(File.ReadAllBytes(file + ".png")) { name = Path.GetFileName(path) } : null;
            if (typeof(ScriptableObject).IsAssignableFrom(systemTypeInstance))
            {
                if (!File.Exists(file + ".json"))
                    return null;
                var asset = (Object)Activator.CreateInstance(systemTypeInstance);
                JsonUtility.FromJsonOverwrite(File.ReadAllText(file + ".json"), asset);
                asset.name = Path.GetFileName(path);
                return asset;
            }
            if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
                foreach (var ext in new[] { ".txt", ".json", ".bytes" })
                    if (File.Exists(file + ext))
                        return new TextAsset(File.ReadAllText(file + ext)) { name = Path.GetFileName(path) };
            return null;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) => this.text = text;
        public string text { get; }
        /// <summary>
        /// Encodes the text as UTF-8, so for a .bytes file, which Load reads as text, the result
        /// can differ from the file's raw bytes, which Unity's TextAsset.bytes returns.
        /// </summary>
        public byte[] bytes => Encoding.UTF8.GetBytes(text);
    }

    public class Sprite : Object
    {
        /// <summary> The PNG's width and height, read from its header. </summary>
        internal Sprite(byte[] png) => rect = new Rect(0, 0, BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20)));
        public Rect rect { get; }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { UseSerializedFields } },
            Converters = { new AssetPathConverter() },
        };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);

        /// <summary> Sets the fields that the JSON names and keeps the others. </summary>
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            using (var doc = JsonDocument.Parse(json))
                foreach (var f in SerializedFields(objectToOverwrite.GetType()))
                    if (doc.RootElement.TryGetProperty(f.Name, out var value))
                        f.SetValue(objectToOverwrite, value.Deserialize(f.FieldType, options));
        }

        /// <summary> Unity's rule: public or [SerializeField] instance fields, not [NonSerialized]. </summary>
        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (var t = type; t != null; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly)
                        yield return f;
        }

        static void UseSerializedFields(JsonTypeInfo info)
        {
            if (info.Kind != JsonTypeInfoKind.Object)
                return;
            info.Properties.Clear();
            foreach (var f in SerializedFields(info.Type))
            {
                var p = info.CreateJsonPropertyInfo(f.FieldType, f.Name);
                p.Get = f.GetValue;
                p.Set = f.SetValue;
                info.Properties.Add(p);
            }
        }

        /// <summary> A field of an engine object type (a Sprite) holds the object's Resources path. </summary>
        class AssetPathConverter : JsonConverter<Object>
        {
            public override bool CanConvert(Type typeToConvert) => typeof(Object).IsAssignableFrom(typeToConvert);
            public override Object Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) => Resources.Load(reader.GetString(), typeToConvert);
            /// <summary>
            /// Writes the object's name; Unity's JsonUtility writes an engine object reference as
            /// its instance ID instead.
            /// </summary>
            public override void Write(Utf8JsonWriter writer, Object value, JsonSerializerOptions options) => writer.WriteStringValue(value.name);
        }
    }

    /// <summary> Kept in a file under persistentDataPath, so values last between runs. </summary>
    public static class PlayerPrefs
    {
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Dictionary<string, int> Read() => File.Exists(FilePath)
            ? JsonSerializer.Deserialize<Dictionary<string, int>>(File.ReadAllText(FilePath))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) => Read().TryGetValue(key, out var v) ? v : defaultValue;

        /// <summary>
        /// Each call rereads and rewrites the file; Unity keeps prefs in memory and writes them to
        /// disk on PlayerPrefs.Save or when the application quits.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            var prefs = Read();
            prefs[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(prefs));
        }
    }
}
