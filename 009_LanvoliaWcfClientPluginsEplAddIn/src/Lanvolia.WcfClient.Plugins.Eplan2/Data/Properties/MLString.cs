/*
 * Holds one text in five slots: invariant, English, German, French and Hungarian. It is built from
 * plain strings, numbers, EPLAN MultiLangString or LANVOLIA MultilanguageString values, and
 * converted back with ToEplanMls. A null slot means "not set", and IsMultilanguage, ToString,
 * ToEplanMls, concatenation and Equals all depend on that distinction. DefaultText picks a
 * language through EplanHelper.GetLanguageConfig, so its result follows that configuration. Trim,
 * TrimFrom, Clone and the + operators return new instances and leave their operands unchanged.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using Eplan.EplApi.Base;
using Lanvolia.Common;

namespace Lanvolia.WcfClient.Plugins.Eplan2.Data.Properties
{
	/// <summary>Multilanguage string</summary>
	public class MLString
	{
		/// <summary>
		/// The invariant slot is an empty string and the language slots are null, so the result is
		/// not multilanguage.
		/// </summary>
		public MLString()
		{
			TextInvariant = string.Empty;
		}

		public MLString(string text)
		{
			TextInvariant = text;
		}

		/// <summary>
		/// Invariant culture keeps the number formatting independent of the user's culture, for
		/// example -5 becomes "-5".
		/// </summary>
		public MLString(int number)
		{
			TextInvariant = number.ToString(CultureInfo.InvariantCulture);
		}

		public MLString(MultiLangString eplanMls)
		{
			TextInvariant = eplanMls.GetString(ISOCode.Language.L___);
			TextEn = eplanMls.GetString(ISOCode.Language.L_en_US);
			TextDe = eplanMls.GetString(ISOCode.Language.L_de_DE);
			TextFr = eplanMls.GetString(ISOCode.Language.L_fr_FR);
			TextHu = eplanMls.GetString(ISOCode.Language.L_hu_HU);
		}

		/// <summary>
		/// The invariant slot is an empty string, not null. Languages are read under the keys "en",
		/// "de", "fr" and "hu".
		/// </summary>
		public MLString(MultilanguageString lanvoliaMls)
		{
			TextInvariant = string.Empty;
			TextEn = lanvoliaMls["en"];
			TextDe = lanvoliaMls["de"];
			TextFr = lanvoliaMls["fr"];
			TextHu = lanvoliaMls["hu"];
		}

		/// <summary>Text in invariant culture</summary>
		public string TextInvariant { get; set; }

		/// <summary>Text in English</summary>
		public string TextEn { get; set; }

		/// <summary>Text in German</summary>
		public string TextDe { get; set; }

		/// <summary>Text in French</summary>
		public string TextFr { get; set; }

		/// <summary>Text in Hungarian</summary>
		public string TextHu { get; set; }

		/// <summary>Determines the text in first available language of the user's priority list</summary>
		public string DefaultText
		{
			get
			{
				// Walks the user's language priority list and returns the first matching non-empty
				// text. Unknown codes are ignored. Example: with the list ["de", "en"], TextDe ""
				// and TextEn "Motor", the result is "Motor".
				foreach (string lang in EplanHelper.GetLanguageConfig())
				{
					switch (lang)
					{
						case "en":
							if(TextEn.IsNotEmpty()) return TextEn;
							break;
						case "de":
							if(TextDe.IsNotEmpty()) return TextDe;
							break;
						case "fr":
							if(TextFr.IsNotEmpty()) return TextFr;
							break;
						case "hu":
							if(TextHu.IsNotEmpty()) return TextHu;
							break;
					}
				}
				// Falls back to the invariant text, and null becomes "".
				return TextInvariant ?? string.Empty;
			}
		}

		/// <summary>Checks, whether the string is a multilanguage string</summary>
		public bool IsMultilanguage
		{
			// Only the four language slots count. A language slot holding "" still makes the
			// string multilanguage, while an invariant-only string never is.
			get { return TextEn != null || TextDe != null || TextFr != null || TextHu != null; }
		}

		/// <summary>
		/// Both operands are dereferenced, so neither may be null. If either side is multilanguage,
		/// a plain side is copied into all four languages and each language is joined separately;
		/// the invariant slot is left null. Example: "A" + {En "B", De "C"} gives En "AB", De "AC",
		/// Fr "A", Hu "A".
		/// </summary>
		public static MLString operator +(MLString s1, MLString s2)
		{
			if (s1.IsMultilanguage || s2.IsMultilanguage)
			{
				if (!s1.IsMultilanguage)
					s1 = new MLString { TextEn = s1.TextInvariant, TextDe = s1.TextInvariant, TextFr = s1.TextInvariant, TextHu = s1.TextInvariant };

				if (!s2.IsMultilanguage)
					s2 = new MLString { TextEn = s2.TextInvariant, TextDe = s2.TextInvariant, TextFr = s2.TextInvariant, TextHu = s2.TextInvariant };

				return new MLString
				{
					TextEn = Join(s1.TextEn, s2.TextEn),
					TextDe = Join(s1.TextDe, s2.TextDe),
					TextFr = Join(s1.TextFr, s2.TextFr),
					TextHu = Join(s1.TextHu, s2.TextHu)
				};
			}
			return new MLString { TextInvariant = Join(s1.TextInvariant, s2.TextInvariant) };
		}

		/// <summary>
		/// The string goes through MLString(string), so a null string becomes a null invariant
		/// slot.
		/// </summary>
		public static MLString operator +(MLString s1, string s2)
		{
			return s1 + new MLString(s2);
		}

		public static MLString operator +(string s1, MLString s2)
		{
			return new MLString(s1) + s2;
		}

		public override bool Equals(object obj)
		{
			var mls = obj as MLString;
			if (mls == null) return false;
			// When both are multilanguage, all five slots must match exactly. Otherwise only
			// DefaultText is compared, so plain "Motor" equals a multilanguage value whose
			// preferred text is "Motor".
			if (this.IsMultilanguage && mls.IsMultilanguage)
			{
				return (this.TextInvariant == mls.TextInvariant && 
				        this.TextEn == mls.TextEn &&
						this.TextDe == mls.TextDe &&
						this.TextFr == mls.TextFr &&
						this.TextHu == mls.TextHu);
			}

			return this.DefaultText == mls.DefaultText;
		}

		public override int GetHashCode()
		{
			return this.ToString().GetHashCode();
		}

		/// <summary>
		/// Starts with the invariant text and then adds each non-null language as a tagged line.
		/// The newline is added only when res is already non-empty. Example: invariant null, En
		/// "A", De "B" gives "/EN:'A'", a newline, then "/DE:'B'".
		/// </summary>
		public override string ToString()
		{
			var res = string.Empty;
			if (TextInvariant != null) res = TextInvariant;
			if (TextEn != null)
			{
				if (res.IsNotEmpty()) res += Environment.NewLine;
				res += string.Format("/EN:'{0}'", TextEn);
			}
			if (TextDe != null)
			{
				if (res.IsNotEmpty()) res += Environment.NewLine;
				res += string.Format("/DE:'{0}'", TextDe);
			}
			if (TextFr != null)
			{
				if (res.IsNotEmpty()) res += Environment.NewLine;
				res += string.Format("/FR:'{0}'", TextFr);
			}
			if (TextHu != null)
			{
				if (res.IsNotEmpty()) res += Environment.NewLine;
				res += string.Format("/HU:'{0}'", TextHu);
			}
			return res;
		}

		// ReSharper disable once ConvertToExtensionMethod
		public MultiLangString ToEplanMls()
		{
			// Only non-null slots are added to the EPLAN string.
			var res = new MultiLangString();
			if (TextInvariant != null)
			{
				res.AddString(ISOCode.Language.L___, TextInvariant);
			}
			if (TextEn != null)
			{
				res.AddString(ISOCode.Language.L_en_US, TextEn);
			}
			if (TextDe != null)
			{
				res.AddString(ISOCode.Language.L_de_DE, TextDe);
			}
			if (TextFr != null)
			{
				res.AddString(ISOCode.Language.L_fr_FR, TextFr);
			}
			if (TextHu != null)
			{
				res.AddString(ISOCode.Language.L_hu_HU, TextHu);
			}
			return res;
		}

		/// <summary>
		/// Null slots stay null, so trimming does not change whether the string is multilanguage.
		/// </summary>
		public MLString Trim()
		{
			return new MLString
			{
				TextInvariant = TextInvariant == null ? null : TextInvariant.Trim(),
				TextEn = TextEn == null ? null : TextEn.Trim(),
				TextDe = TextDe == null ? null : TextDe.Trim(),
				TextFr = TextFr == null ? null : TextFr.Trim(),
				TextHu = TextHu == null ? null : TextHu.Trim()
			};
		}

		public MLString TrimFrom(string startString)
		{
			return new MLString
			{
				TextInvariant = TextInvariant == null ? null : TrimFrom(TextInvariant, startString),
				TextEn = TextEn == null ? null : TrimFrom(TextEn, startString),
				TextDe = TextDe == null ? null : TrimFrom(TextDe, startString),
				TextFr = TextFr == null ? null : TrimFrom(TextFr, startString),
				TextHu = TextHu == null ? null : TrimFrom(TextHu, startString)
			};
		}

		/// <summary>
		/// Strings are immutable, so sharing the references gives a complete independent copy.
		/// </summary>
		public MLString Clone()
		{
			return new MLString
			{
				TextInvariant = TextInvariant == null ? null : TextInvariant,
				TextEn = TextEn == null ? null : TextEn,
				TextDe = TextDe == null ? null : TextDe,
				TextFr = TextFr == null ? null : TextFr,
				TextHu = TextHu == null ? null : TextHu
			};
		}

		public bool IsEmpty()
		{
			return TextEn.IsEmpty() &&
			       TextDe.IsEmpty() &&
			       TextFr.IsEmpty() &&
			       TextHu.IsEmpty() &&
			       TextInvariant.IsEmpty();
		}

		/// <summary>
		/// Returns null only when both parts are null, which keeps a slot "not set" through
		/// concatenation.
		/// </summary>
		private static string Join(string s1, string s2)
		{
			if (s1 == null && s2 == null)
				return null;
			return (s1 ?? string.Empty) + (s2 ?? string.Empty);
		}

		private static string TrimFrom(string text, string startString)
		{
			// If startString is found at the start of the text, the result is empty. If it is
			// found later, everything from it onward is cut. If it is not found, the text is
			// unchanged. Example: "Motor (3kW)" with " (" gives "Motor". An empty startString
			// matches at 0 and empties the text.
			int startPos = text.IndexOf(startString, StringComparison.InvariantCulture);
			if (startPos == 0) return string.Empty;
			if (startPos > 0) return text.Remove(startPos);
			return text;
		}
	}
}
