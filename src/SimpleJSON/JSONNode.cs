/*
 * Wraps System.Text.Json nodes behind a small read-only API. Parse and both indexers pass their
 * results through Wrap, which turns a missing value into null and an array into a JSONArray.
 * Because a lookup can return null, chaining a further indexer after a missing key throws
 * NullReferenceException.
 */
using System.Text.Json.Nodes;

namespace SimpleJSON
{
    /// <summary>
    /// A read-only JSON value; parsing is handed on to System.Text.Json, so text that is not JSON
    /// throws. A missing key reads as null.
    /// </summary>
    public class JSONNode
    {
        protected readonly JsonNode node;

        protected JSONNode(JsonNode aNode)
        {
            node = aNode;
        }

        static JSONNode Wrap(JsonNode aNode)
        {
            if (aNode == null)
            {
                return null;
            }
            // Arrays get the JSONArray subclass; objects and plain values stay as JSONNode.
            return aNode is JsonArray ? new JSONArray(aNode) : new JSONNode(aNode);
        }

        public static JSONNode Parse(string aJSON)
        {
            return Wrap(JsonNode.Parse(aJSON));
        }

        public JSONNode this[string aKey]
        {
            // AsObject throws InvalidOperationException when the node is not an object. A missing
            // key yields null, which Wrap returns as null.
            get { return Wrap(node.AsObject()[aKey]); }
        }

        public JSONNode this[int aIndex]
        {
            get { return Wrap(node.AsArray()[aIndex]); }
        }

        public int Count
        {
            get { return node is JsonArray ? node.AsArray().Count : node.AsObject().Count; }
        }

        public string Value
        {
            // For a JsonValue, ToString gives its text, so a string comes back without quotes.
            // Objects and arrays are returned as JSON text instead.
            get { return node is JsonValue ? node.ToString() : node.ToJsonString(); }
        }

        public int AsInt { get { return node.GetValue<int>(); } }
        public float AsFloat { get { return node.GetValue<float>(); } }
        public bool AsBool { get { return node.GetValue<bool>(); } }
        public JSONArray AsArray { get { return new JSONArray(node.AsArray()); } }

        /// <summary>
        /// Converting a null node gives a null string rather than throwing.
        /// </summary>
        public static implicit operator string(JSONNode d)
        {
            return d == null ? null : d.Value;
        }
    }

    public class JSONArray : JSONNode
    {
        public JSONArray(JsonNode aNode) : base(aNode)
        {
        }
    }
}
