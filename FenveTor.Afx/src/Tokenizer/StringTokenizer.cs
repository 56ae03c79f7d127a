/*
 * Scans a string once from left to right. At each position the first character picks the token
 * kind, and a loop consumes as many characters as that kind allows. The consumed span becomes a
 * Token unless it is white space the caller asked to drop.
 */
using System.Collections.Generic;
using System.Text;

namespace FenveTor.Afx.Extensions.Tokenizer
{
    public enum TokenKind
    {
        Word,
        Number,
        /// <summary>A double-quoted string; the value keeps its quotes.</summary>
        ExtractedString,
        WhiteSpace,
        Symbol
    }

    public class Token
    {
        public Token(TokenKind kind, string value)
        {
            Kind = kind;
            Value = value;
        }

        public TokenKind Kind { get; private set; }

        public string Value { get; private set; }

        public override string ToString()
        {
            return Kind + ": " + Value;
        }
    }

    /// <summary>
    /// Splits text into words (letters, digits, '_', starting with a letter or '_'), numbers,
    /// double-quoted strings, runs of white space and single symbol characters.
    /// </summary>
    public static class StringTokenizer
    {
        public static List<Token> ExtractAll(string text, bool includeWhiteSpace)
        {
            var tokens = new List<Token>();
            // A null text gives an empty list; an empty text does too, since the loop never runs.
            if (text == null)
            {
                return tokens;
            }

            int i = 0;
            while (i < text.Length)
            {
                char c = text[i];
                int start = i;
                TokenKind kind;
                if (char.IsWhiteSpace(c))
                {
                    while (i < text.Length && char.IsWhiteSpace(text[i])) i++;
                    kind = TokenKind.WhiteSpace;
                }
                else if (char.IsLetter(c) || c == '_')
                {
                    while (i < text.Length && (char.IsLetterOrDigit(text[i]) || text[i] == '_')) i++;
                    kind = TokenKind.Word;
                }
                else if (char.IsDigit(c))
                {
                    while (i < text.Length && (char.IsDigit(text[i]) || text[i] == '.')) i++;
                    // A number takes digits and dots in any order, so "1.2.3" is one Number, and
                    // "3.14x" is the Number "3.14" followed by the Word "x". Digits after a letter
                    // stay in the Word, as in "a1".
                    kind = TokenKind.Number;
                }
                else if (c == '"')
                {
                    // An unclosed string runs to the end of the text.
                    i = text.IndexOf('"', i + 1);
                    // For the text say "hi", IndexOf finds the second quote and i moves one past
                    // it, so the token is "hi" with both quotes included.
                    i = i < 0 ? text.Length : i + 1;
                    kind = TokenKind.ExtractedString;
                }
                else
                {
                    // Any other character is a one-character Symbol, so "<=" gives two tokens.
                    i++;
                    kind = TokenKind.Symbol;
                }

                if (kind != TokenKind.WhiteSpace || includeWhiteSpace)
                {
                    tokens.Add(new Token(kind, text.Substring(start, i - start)));
                }
            }
            return tokens;
        }
    }
}
