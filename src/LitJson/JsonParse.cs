using System;

namespace LitJson
{
    /// <summary>
    /// A node of a JSON answer, read through LitJson's JsonData.
    /// </summary>
    public class JsonParse
    {
        private readonly JsonData _data;

        public JsonParse(JsonData data)
        {
            _data = data;
        }

        public static JsonParse decode(string json)
        {
            return new JsonParse(JsonMapper.ToObject(json));
        }

        /// <summary>
        /// The value under the key; null where the key is absent or its value is null.
        /// </summary>
        public JsonParse this[string key]
        {
            get
            {
                if (!_data.IsObject || !_data.ContainsKey(key) || _data[key] == null)
                    return null;
                return new JsonParse(_data[key]);
            }
        }

        /// <summary>
        /// False for false, null, an absent key or an empty string; true otherwise.
        /// </summary>
        public static explicit operator bool(JsonParse node)
        {
            if (node == null)
                return false;
            if (node._data.IsBoolean)
                return (bool)node._data;
            return !node._data.IsString || ((string)node._data).Length > 0;
        }

        /// <summary>
        /// Plain values as they are, objects and arrays through JsonMapper.
        /// </summary>
        public T GetType<T>()
        {
            if (_data.IsObject || _data.IsArray)
                return JsonMapper.ToObject<T>(_data.ToJson());
            return (T)Convert.ChangeType(_data.ToString(), typeof(T));
        }

        public override string ToString()
        {
            return _data.ToString();
        }
    }
}
