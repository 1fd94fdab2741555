// Stands in for the SimpleJSON library: the members ConfigManager and TutorialManager call,
// with the parsing handed to System.Text.Json.
using System.Text.Json;

namespace SimpleJSON
{
    public class JSONNode
    {
        protected readonly JsonElement element;

        internal JSONNode(JsonElement element) { this.element = element; }

        internal static JSONNode Wrap(JsonElement element)
        {
            return element.ValueKind == JsonValueKind.Array ? new JSONArray(element) : new JSONNode(element);
        }

        /// <summary>The value under key, or null where there is none.</summary>
        public JSONNode this[string key]
        {
            get
            {
                JsonElement value;
                if (element.ValueKind == JsonValueKind.Object && element.TryGetProperty(key, out value))
                    return Wrap(value);
                return null;
            }
        }

        /// <summary>The element at index, or null where there is none.</summary>
        public JSONNode this[int index]
        {
            get
            {
                if (element.ValueKind == JsonValueKind.Array && index >= 0 && index < element.GetArrayLength())
                    return Wrap(element[index]);
                return null;
            }
        }

        public int Count
        {
            // Count of an object is 0 in this stub, unlike SimpleJSON, where it is the number of
            // keys the object holds.
            get { return element.ValueKind == JsonValueKind.Array ? element.GetArrayLength() : 0; }
        }

        public JSONArray AsArray { get { return this as JSONArray; } }

        public static implicit operator string(JSONNode node)
        {
            if (ReferenceEquals(node, null)) return null;
            return node.element.ValueKind == JsonValueKind.String ? node.element.GetString() : node.element.GetRawText();
        }

        /// <summary>
        /// A string node gives its text without quotes here, while SimpleJSON's ToString gives JSON
        /// text, so a string comes back quoted.
        /// </summary>
        public override string ToString() { return this; }
    }

    public class JSONArray : JSONNode
    {
        internal JSONArray(JsonElement element) : base(element) { }
    }

    public static class JSON
    {
        public static JSONNode Parse(string text)
        {
            using (JsonDocument document = JsonDocument.Parse(text))
                return JSONNode.Wrap(document.RootElement.Clone());
        }
    }
}
