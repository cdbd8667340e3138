/*
 * Represents the JSON null literal as a node: it reports the null tag, reads as the text "null"
 * and as false, ignores writes to its value, and writes itself as one type byte in binary form or
 * as null in text. The static JSON class forwards parsing to JSONNode.Parse.
 */
using System.IO;
using System.Text;

namespace SimpleJSON {

    public class JSONNull : JSONNode {

        public override JSONNodeType Tag {
            get { return JSONNodeType.NullValue; }
        }

        public override bool IsNull {
            get { return true; }
        }

        public override string Value {
            get { return "null"; }
            set { }
        }

        public override bool AsBool {
            get { return false; }
            set { }
        }

        public override bool Equals(object obj) {
            if (object.ReferenceEquals(this, obj)) {
                return true;
            }
            return obj is JSONNull;
        }

        /// <summary>
        /// Every JSONNull equals every other, so they must share one hash code; the constant 0
        /// keeps Equals and GetHashCode consistent.
        /// </summary>
        public override int GetHashCode() {
            return 0;
        }

        public override void Serialize(BinaryWriter aWriter) {
            aWriter.Write((byte)JSONNodeType.NullValue);
        }

        internal override void WriteToStringBuilder(StringBuilder aSB, int aIndent, int aIndentInc, JSONTextMode aMode) {
            aSB.Append("null");
        }
    }

    public static class JSON {

        public static JSONNode Parse(string aJSON) {
            return JSONNode.Parse(aJSON);
        }
    }
}
