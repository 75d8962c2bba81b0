/*
 * Turns request parameters into URL-encoded query or form text, and turns response bytes back into
 * text or a tree of JSON values. DecodeResponseToJson decodes the bytes as UTF-8 through
 * DecodeResponseToString, then hands the text to the private JsonParser. JsonParser is a
 * recursive-descent parser whose single position index every Parse method advances in turn. Each
 * method starts on the first character of its construct and leaves position just past it.
 * Malformed input throws FormatException, which DecodeResponseToJson turns into null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Assets.REST {
	/// <summary>
	/// Encoding and decoding for Rest: form/query encoding of parameters, and response bodies read as
	/// UTF-8 text or as JSON.
	/// </summary>
	public static class Util {

		/// <summary>
		/// "key=value&amp;key2=value2" with both sides URL-escaped, prefixed with "?" when
		/// startsQuery. Null values give an empty value, booleans "true"/"false", and numbers use
		/// invariant formatting.
		/// </summary>
		public static string EncodeDictionaryToQuery(Dictionary<string, object> parameters, bool startsQuery) {
			StringBuilder query = new StringBuilder();
			foreach (KeyValuePair<string, object> parameter in parameters) {
				// The separator depends on whether anything has been written yet, so an empty
				// dictionary yields an empty string even when startsQuery is set; {a: 1, b: "x y"}
				// with startsQuery gives "?a=1&b=x%20y".
				query.Append(query.Length == 0 ? (startsQuery ? "?" : string.Empty) : "&");
				query.Append(Uri.EscapeDataString(parameter.Key));
				query.Append('=');
				query.Append(Uri.EscapeDataString(ValueToString(parameter.Value)));
			}
			return query.ToString();
		}

		/// <summary>
		/// The body as UTF-8 text, or null when there is no body.
		/// </summary>
		public static string DecodeResponseToString(byte[] bytes) {
			if (bytes == null) {
				return null;
			}
			return Encoding.UTF8.GetString(bytes);
		}

		/// <summary>
		/// The body parsed as JSON: objects become Dictionary&lt;string, object&gt;, arrays
		/// List&lt;object&gt;, integers long, other numbers double, then string, bool and null.
		/// Returns null when the body is missing or is not valid JSON.
		/// </summary>
		public static object DecodeResponseToJson(byte[] bytes) {
			string text = DecodeResponseToString(bytes);
			if (text == null) {
				return null;
			}
			try {
				JsonParser parser = new JsonParser(text);
				object value = parser.ParseValue();
				parser.SkipWhitespace();
				// Text left over after the first value, as in "{} x", makes the whole body count
				// as invalid instead of being ignored.
				return parser.AtEnd ? value : null;
			}
			catch (FormatException) {
				return null;
			}
		}

		private static string ValueToString(object value) {
			if (value == null) {
				return string.Empty;
			}
			// Booleans are written in lower case here, since their own ToString gives "True" and
			// "False".
			if (value is bool) {
				return (bool)value ? "true" : "false";
			}
			// Numbers format with the invariant culture, so 1.5 is sent as "1.5" even where the
			// device culture writes "1,5"; other values fall back to ToString.
			IFormattable formattable = value as IFormattable;
			return formattable != null ? formattable.ToString(null, CultureInfo.InvariantCulture) : value.ToString();
		}

		private class JsonParser {
			private readonly string text;
			/// <summary>
			/// Index of the next unread character, shared by all parse methods.
			/// </summary>
			private int position;

			public JsonParser(string text) {
				this.text = text;
				// A UTF-8 byte order mark decodes to U+FEFF; it is not part of the JSON.
				position = text.Length > 0 && text[0] == '\uFEFF' ? 1 : 0;
			}

			public bool AtEnd {
				get { return position >= text.Length; }
			}

			public void SkipWhitespace() {
				while (!AtEnd && (text[position] == ' ' || text[position] == '\t' || text[position] == '\n' || text[position] == '\r')) {
					position++;
				}
			}

			public object ParseValue() {
				SkipWhitespace();
				if (AtEnd) {
					throw new FormatException("Unexpected end of JSON");
				}
				char c = text[position];
				// The first character alone decides the kind of value; a word beginning with t, f
				// or n must then spell true, false or null exactly.
				switch (c) {
					case '{': return ParseObject();
					case '[': return ParseArray();
					case '"': return ParseString();
					case 't': ExpectWord("true"); return true;
					case 'f': ExpectWord("false"); return false;
					case 'n': ExpectWord("null"); return null;
					default:
						if (c == '-' || (c >= '0' && c <= '9')) {
							return ParseNumber();
						}
						throw new FormatException("Unexpected character in JSON");
				}
			}

			private Dictionary<string, object> ParseObject() {
				Dictionary<string, object> result = new Dictionary<string, object>();
				position++;
				SkipWhitespace();
				// The opening brace was skipped above, and an immediately closing brace gives an
				// empty dictionary, so the loop can demand a key each time; this makes a trailing
				// comma such as {"a":1,} an error.
				if (!AtEnd && text[position] == '}') {
					position++;
					return result;
				}
				while (true) {
					SkipWhitespace();
					if (AtEnd || text[position] != '"') {
						throw new FormatException("Expected a JSON key");
					}
					string key = ParseString();
					SkipWhitespace();
					Expect(':');
					// A repeated key keeps its last value: {"a":1,"a":2} gives a = 2.
					result[key] = ParseValue();
					SkipWhitespace();
					if (!AtEnd && text[position] == ',') {
						position++;
						continue;
					}
					// After a value only a comma or the closing brace may follow; anything else,
					// or the end of the text, throws here.
					Expect('}');
					return result;
				}
			}

			private List<object> ParseArray() {
				List<object> result = new List<object>();
				position++;
				SkipWhitespace();
				// As in ParseObject, an empty array is handled before the loop, so [1,] fails when
				// ParseValue meets ']'.
				if (!AtEnd && text[position] == ']') {
					position++;
					return result;
				}
				while (true) {
					result.Add(ParseValue());
					SkipWhitespace();
					if (!AtEnd && text[position] == ',') {
						position++;
						continue;
					}
					Expect(']');
					return result;
				}
			}

			private string ParseString() {
				StringBuilder result = new StringBuilder();
				// Skips the opening quote; callers only enter here when the current character is
				// '"'.
				position++;
				while (true) {
					if (AtEnd) {
						throw new FormatException("Unterminated JSON string");
					}
					char c = text[position++];
					if (c == '"') {
						return result.ToString();
					}
					if (c < ' ') {
						throw new FormatException("Control character in JSON string");
					}
					if (c != '\\') {
						result.Append(c);
						continue;
					}
					if (AtEnd) {
						throw new FormatException("Unterminated JSON string");
					}
					char escape = text[position++];
					switch (escape) {
						case '"': result.Append('"'); break;
						case '\\': result.Append('\\'); break;
						case '/': result.Append('/'); break;
						case 'b': result.Append('\b'); break;
						case 'f': result.Append('\f'); break;
						case 'n': result.Append('\n'); break;
						case 'r': result.Append('\r'); break;
						case 't': result.Append('\t'); break;
						case 'u':
							int code;
							if (position + 4 > text.Length || !int.TryParse(text.Substring(position, 4), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out code)) {
								throw new FormatException("Bad \\u escape in JSON string");
							}
							result.Append((char)code);
							position += 4;
							break;
						default:
							throw new FormatException("Bad escape in JSON string");
					}
				}
			}

			private object ParseNumber() {
				int start = position;
				bool integer = true;
				// The scan is loose: it takes any run of digits, signs, dots and exponent letters
				// and leaves validation to TryParse, so "1-2" is scanned whole and then rejected.
				if (text[position] == '-') {
					position++;
				}
				while (!AtEnd) {
					char c = text[position];
					if (c >= '0' && c <= '9') {
						position++;
					}
					else if (c == '.' || c == 'e' || c == 'E' || c == '+' || c == '-') {
						integer = false;
						position++;
					}
					else {
						break;
					}
				}
				string number = text.Substring(start, position - start);
				long longValue;
				// Only text without dots, exponents or inner signs becomes long: "-12" gives -12L,
				// while "1.0" and "1e3" give doubles, and a whole number beyond long's range such
				// as 9223372036854775808 also falls through to double.
				if (integer && long.TryParse(number, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out longValue)) {
					return longValue;
				}
				double doubleValue;
				if (double.TryParse(number, NumberStyles.Float, CultureInfo.InvariantCulture, out doubleValue)) {
					return doubleValue;
				}
				throw new FormatException("Bad JSON number");
			}

			private void ExpectWord(string word) {
				// CompareOrdinal compares only what remains of the text, so a word cut short at
				// the end, such as "tru", differs and throws.
				if (string.CompareOrdinal(text, position, word, 0, word.Length) != 0) {
					throw new FormatException("Unexpected word in JSON");
				}
				position += word.Length;
			}

			private void Expect(char c) {
				if (AtEnd || text[position] != c) {
					throw new FormatException("Expected '" + c + "' in JSON");
				}
				position++;
			}
		}
	}
}
