/*
 * Base JSON node type plus the parser that turns text into a tree of nodes. Parse gives the whole
 * string to a new JSONParser, which reads one value by recursive descent, one method per JSON
 * form, all moving the single shared position m_Pos, and then rejects anything but whitespace
 * after it. Errors are plain Exceptions that carry the position at which they were raised.
 * Subclasses supply Tag, Serialize and WriteToStringBuilder, and ToString writes compact text with
 * WriteQuoted escaping strings and keys.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace SimpleJSON {

    public abstract class JSONNode {

        public abstract JSONNodeType Tag { get; }

        public virtual bool IsNull {
            get { return false; }
        }

        /// <summary>
        /// Text of a scalar node; containers return "". Only JSONString keeps assignments.
        /// </summary>
        public virtual string Value {
            get { return ""; }
            set { }
        }

        /// <summary>
        /// "true"/"false" (any case) parse as such; any other non-empty Value counts as true.
        /// </summary>
        public virtual bool AsBool {
            get {
                bool result;
                // A JSONNumber holding 0 has Value "0", which TryParse rejects; since it is
                // non-empty, AsBool gives true.
                return bool.TryParse(Value, out result) ? result : !string.IsNullOrEmpty(Value);
            }
            // The setter goes through Value, so it has an effect only on nodes that override the
            // Value setter, such as JSONString.
            set { Value = value ? "true" : "false"; }
        }

        /// <summary>
        /// The node itself when it is an object, otherwise null.
        /// </summary>
        public JSONObject AsObject {
            get { return this as JSONObject; }
        }

        public abstract void Serialize(BinaryWriter aWriter);

        /// <summary>
        /// Containers pass aIndent plus aIndentInc down to their children, one step per nesting
        /// level.
        /// </summary>
        internal abstract void WriteToStringBuilder(StringBuilder aSB, int aIndent, int aIndentInc, JSONTextMode aMode);

        /// <summary>
        /// Compact JSON text; a string node comes back quoted and escaped.
        /// </summary>
        public override string ToString() {
            StringBuilder sb = new StringBuilder();
            // Indent 0, increment 0 and Compact mode ask for no added spacing at any depth.
            WriteToStringBuilder(sb, 0, 0, JSONTextMode.Compact);
            return sb.ToString();
        }

        /// <summary>
        /// Throws an Exception naming the position when the text is not valid JSON.
        /// </summary>
        public static JSONNode Parse(string aJSON) {
            if (aJSON == null) {
                throw new ArgumentNullException("aJSON");
            }
            return new JSONParser(aJSON).ParseDocument();
        }

        internal static void WriteQuoted(StringBuilder aSB, string aText) {
            aSB.Append('"');
            foreach (char c in aText) {
                // k finds the quote, the backslash or one of five control characters, and the
                // second table gives the letter to write after a backslash, e.g. a newline (k 4)
                // becomes \n.
                int k = "\"\\\b\f\n\r\t".IndexOf(c);
                if (k >= 0) {
                    aSB.Append('\\').Append("\"\\bfnrt"[k]);
                } else if (c < ' ') {
                    aSB.Append("\\u").Append(((int)c).ToString("x4"));
                } else {
                    // Forward slash and every character from space up, non-ASCII included, are
                    // copied unescaped.
                    aSB.Append(c);
                }
            }
            aSB.Append('"');
        }
    }

    /// <summary>
    /// Recursive-descent parser over one string; use each instance once.
    /// </summary>
    internal class JSONParser {

        private readonly string m_Text;
        /// <summary>
        /// Index of the next unread character; every parse step advances it, and Error reports it.
        /// </summary>
        private int m_Pos;

        public JSONParser(string aText) {
            m_Text = aText;
        }

        public JSONNode ParseDocument() {
            JSONNode node = ParseValue();
            SkipWhitespace();
            // Trailing whitespace is allowed, but a second value, as in "1 2", is an error.
            if (m_Pos < m_Text.Length) {
                throw Error("unexpected text after the value");
            }
            return node;
        }

        private Exception Error(string aMessage) {
            // The position is a zero-based character index into the text.
            return new Exception("JSON parse error at position " + m_Pos + ": " + aMessage);
        }

        private void SkipWhitespace() {
            while (m_Pos < m_Text.Length && " \t\n\r".IndexOf(m_Text[m_Pos]) >= 0) {
                m_Pos++;
            }
        }

        private char Next() {
            if (m_Pos >= m_Text.Length) {
                throw Error("unexpected end of input");
            }
            return m_Text[m_Pos++];
        }

        // Consumes aChar if it is the next character; whitespace is not skipped.
        private bool Accept(char aChar) {
            if (m_Pos < m_Text.Length && m_Text[m_Pos] == aChar) {
                m_Pos++;
                return true;
            }
            return false;
        }

        private void Expect(char aChar) {
            // Unlike Accept, this skips whitespace first, so "a" : 1 is accepted.
            SkipWhitespace();
            if (!Accept(aChar)) {
                throw Error("expected '" + aChar + "'");
            }
        }

        private JSONNode ParseValue() {
            SkipWhitespace();
            // End of input reads as '\0', which no case matches, so it ends in the "expected a
            // value" error.
            char c = m_Pos < m_Text.Length ? m_Text[m_Pos] : '\0';
            switch (c) {
                case '{': return ParseObject();
                case '[': return ParseArray();
                case '"': return new JSONString(ParseString());
                // A leading t, f or n commits to that literal, and ParseWord then checks the full
                // word.
                case 't': ParseWord("true"); return new JSONBool(true);
                case 'f': ParseWord("false"); return new JSONBool(false);
                case 'n': ParseWord("null"); return new JSONNull();
            }
            // A number must begin with '-' or a digit, so "+1" and ".5" are rejected here.
            if (c == '-' || (c >= '0' && c <= '9')) {
                return ParseNumber();
            }
            throw Error(c == '\0' ? "expected a value" : "unexpected character '" + c + "'");
        }

        private JSONObject ParseObject() {
            JSONObject obj = new JSONObject();
            // Steps past the '{' that ParseValue looked at but did not consume.
            m_Pos++;
            SkipWhitespace();
            // "{}" gives an empty object; otherwise members repeat while a comma follows, so a
            // trailing comma as in {"a":1,} fails at the key check.
            if (!Accept('}')) {
                do {
                    SkipWhitespace();
                    if (m_Pos >= m_Text.Length || m_Text[m_Pos] != '"') {
                        throw Error("expected a string key");
                    }
                    string key = ParseString();
                    Expect(':');
                    obj.Set(key, ParseValue());
                    SkipWhitespace();
                } while (Accept(','));
                Expect('}');
            }
            return obj;
        }

        private JSONArray ParseArray() {
            JSONArray array = new JSONArray();
            m_Pos++;
            SkipWhitespace();
            // A trailing comma as in [1,] makes ParseValue meet ']' and throw.
            if (!Accept(']')) {
                do {
                    array.Add(ParseValue());
                    SkipWhitespace();
                } while (Accept(','));
                Expect(']');
            }
            return array;
        }

        private void ParseWord(string aWord) {
            if (string.CompareOrdinal(m_Text, m_Pos, aWord, 0, aWord.Length) != 0) {
                throw Error("expected '" + aWord + "'");
            }
            m_Pos += aWord.Length;
        }

        // Starts on the opening quote and ends after the closing quote.
        private string ParseString() {
            StringBuilder sb = new StringBuilder();
            // Steps past the opening quote; Next throws if the text ends before a closing quote.
            m_Pos++;
            while (true) {
                char c = Next();
                if (c == '"') {
                    return sb.ToString();
                } else if (c < ' ') {
                    throw Error("control character in string");
                } else if (c != '\\') {
                    sb.Append(c);
                    continue;
                }
                char e = Next();
                // k maps the escape letter to the character it stands for, e.g. 'n' (k 5) gives a
                // newline and '/' gives '/'.
                int k = "\"\\/bfnrt".IndexOf(e);
                int code;
                if (k >= 0) {
                    sb.Append("\"\\/\b\f\n\r\t"[k]);
                } else if (e != 'u') {
                    throw Error("unknown escape '\\" + e + "'");
                } else if (m_Pos + 4 <= m_Text.Length && int.TryParse(m_Text.Substring(m_Pos, 4), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out code)) {
                    sb.Append((char)code);
                    m_Pos += 4;
                } else {
                    throw Error("bad \\u escape");
                }
            }
        }

        private JSONNumber ParseNumber() {
            int start = m_Pos;
            Accept('-');
            // A leading 0 takes no further digits, so in "012" the "12" is left over and fails as
            // trailing text or as a missing separator.
            if (!Accept('0')) {
                Digits();
            }
            // "1." fails, since Digits needs at least one digit after the point.
            if (Accept('.')) {
                Digits();
            }
            // The exponent sign is optional, so "1e5", "1E+5" and "1e-5" all scan.
            if (Accept('e') || Accept('E')) {
                if (!Accept('+')) {
                    Accept('-');
                }
                Digits();
            }
            string text = m_Text.Substring(start, m_Pos - start);
            // The scanned text already follows JSON's number grammar; InvariantCulture keeps '.'
            // as the decimal point whatever the machine's locale.
            return new JSONNumber(double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture));
        }

        private void Digits() {
            int start = m_Pos;
            while (m_Pos < m_Text.Length && m_Text[m_Pos] >= '0' && m_Text[m_Pos] <= '9') {
                m_Pos++;
            }
            if (m_Pos == start) {
                throw Error("expected a digit");
            }
        }
    }
}
