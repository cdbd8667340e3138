/*
 * Concrete JSON node types: a string-keyed object, an array, and string, number and boolean
 * scalars. Each can write itself two ways. Serialize puts out a one-byte JSONNodeType tag followed
 * by its payload through a BinaryWriter, and WriteToStringBuilder puts out JSON text. Containers
 * recurse into their children in stored order for both. The parser in JSONNode.cs fills containers
 * through the internal Set and Add.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace SimpleJSON {

    public class JSONObject : JSONNode {

        /// <summary>
        /// Serialize, text output and GetEnumerator all walk this dictionary, so they give members
        /// in the same order.
        /// </summary>
        private readonly Dictionary<string, JSONNode> m_Dict = new Dictionary<string, JSONNode>();

        public override JSONNodeType Tag {
            get { return JSONNodeType.Object; }
        }

        /// <summary>
        /// A repeated key keeps the last value.
        /// </summary>
        internal void Set(string aKey, JSONNode aNode) {
            m_Dict[aKey] = aNode;
        }

        /// <summary>
        /// Each Current is a boxed KeyValuePair&lt;string, JSONNode&gt;, in insertion order as
        /// long as nothing is removed.
        /// </summary>
        public IEnumerator GetEnumerator() {
            return m_Dict.GetEnumerator();
        }

        public override void Serialize(BinaryWriter aWriter) {
            aWriter.Write((byte)JSONNodeType.Object);
            // The count comes before the entries so that a reader knows how many key/node pairs
            // follow; BinaryWriter writes each key with a length prefix.
            aWriter.Write(m_Dict.Count);
            foreach (KeyValuePair<string, JSONNode> kv in m_Dict) {
                aWriter.Write(kv.Key);
                kv.Value.Serialize(aWriter);
            }
        }

        internal override void WriteToStringBuilder(StringBuilder aSB, int aIndent, int aIndentInc, JSONTextMode aMode) {
            aSB.Append('{');
            // first keeps the comma off the first member, giving {"a":1,"b":2} rather than
            // {,"a":1,...}.
            bool first = true;
            foreach (KeyValuePair<string, JSONNode> kv in m_Dict) {
                if (!first) {
                    aSB.Append(',');
                }
                first = false;
                // Keys get the same quoting and escaping as string values.
                WriteQuoted(aSB, kv.Key);
                aSB.Append(':');
                kv.Value.WriteToStringBuilder(aSB, aIndent + aIndentInc, aIndentInc, aMode);
            }
            aSB.Append('}');
        }
    }

    public class JSONArray : JSONNode {

        private readonly List<JSONNode> m_List = new List<JSONNode>();

        public override JSONNodeType Tag {
            get { return JSONNodeType.Array; }
        }

        internal void Add(JSONNode aNode) {
            m_List.Add(aNode);
        }

        public override void Serialize(BinaryWriter aWriter) {
            aWriter.Write((byte)JSONNodeType.Array);
            // The element count precedes the elements, and each element starts with its own tag.
            aWriter.Write(m_List.Count);
            foreach (JSONNode node in m_List) {
                node.Serialize(aWriter);
            }
        }

        internal override void WriteToStringBuilder(StringBuilder aSB, int aIndent, int aIndentInc, JSONTextMode aMode) {
            aSB.Append('[');
            for (int i = 0; i < m_List.Count; i++) {
                // A comma goes before every element but the first.
                if (i > 0) {
                    aSB.Append(',');
                }
                m_List[i].WriteToStringBuilder(aSB, aIndent + aIndentInc, aIndentInc, aMode);
            }
            aSB.Append(']');
        }
    }

    public class JSONString : JSONNode {

        private string m_Data;

        public JSONString(string aData) {
            m_Data = aData;
        }

        public override JSONNodeType Tag {
            get { return JSONNodeType.String; }
        }

        public override string Value {
            get { return m_Data; }
            set { m_Data = value; }
        }

        public override void Serialize(BinaryWriter aWriter) {
            aWriter.Write((byte)JSONNodeType.String);
            aWriter.Write(m_Data);
        }

        internal override void WriteToStringBuilder(StringBuilder aSB, int aIndent, int aIndentInc, JSONTextMode aMode) {
            // Value gives the raw text, while this writes it quoted and escaped.
            WriteQuoted(aSB, m_Data);
        }
    }

    /// <summary>
    /// Held as a double, so integers above 2^53 lose precision.
    /// </summary>
    public class JSONNumber : JSONNode {

        private readonly double m_Data;

        public JSONNumber(double aData) {
            m_Data = aData;
        }

        public override JSONNodeType Tag {
            get { return JSONNodeType.Number; }
        }

        /// <summary>
        /// Only a getter is overridden, so assignments reach the base setter and are dropped.
        /// </summary>
        public override string Value {
            // "R" gives text that parses back to the same double, e.g. 0.1 gives "0.1" and 3 gives
            // "3".
            get { return m_Data.ToString("R", CultureInfo.InvariantCulture); }
        }

        public override void Serialize(BinaryWriter aWriter) {
            aWriter.Write((byte)JSONNodeType.Number);
            // Eight bytes of double follow the tag.
            aWriter.Write(m_Data);
        }

        internal override void WriteToStringBuilder(StringBuilder aSB, int aIndent, int aIndentInc, JSONTextMode aMode) {
            // Written bare, not quoted, using the same text as Value.
            aSB.Append(Value);
        }
    }

    public class JSONBool : JSONNode {

        private readonly bool m_Data;

        public JSONBool(bool aData) {
            m_Data = aData;
        }

        public override JSONNodeType Tag {
            get { return JSONNodeType.Boolean; }
        }

        public override string Value {
            get { return m_Data ? "true" : "false"; }
        }

        public override void Serialize(BinaryWriter aWriter) {
            aWriter.Write((byte)JSONNodeType.Boolean);
            // One byte follows the tag: 1 for true, 0 for false.
            aWriter.Write(m_Data);
        }

        internal override void WriteToStringBuilder(StringBuilder aSB, int aIndent, int aIndentInc, JSONTextMode aMode) {
            // Bare true or false, the words the parser reads back.
            aSB.Append(Value);
        }
    }
}
