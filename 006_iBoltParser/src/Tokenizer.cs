/*
 * Turns an expression string into a stream of tokens, one token per call. Each NextToken skips
 * whitespace, records where the token starts and picks a reader by the first character: a digit or
 * a dot before a digit for numbers, a quote for literals, a letter or underscore for names, and
 * anything else for operators. Every reader advances _pos past what it consumed and ends in Take,
 * which copies that slice of the source into value and sets type. A caller loops on NextToken
 * until type is end_of_formula. Bad input never throws; it yields illegal_Token and scanning goes
 * on after it.
 */
using System;
using System.Collections.Generic;
using System.Text;


namespace iBoltParser
{
    /// <summary>
    /// Splits an expression into tokens for the Parser. value holds the raw source text of the
    /// current token (quotes and suffixes included) and startpos its 1-based start. Names are
    /// matched without regard to case: function names from the catalogue, TRUE/FALSE, the word
    /// operators MOD/AND/OR/NOT, variables F./C./G./B. and objects ODS./UDS./PSS./CNV./NODE./FLOW.
    /// followed by a name. A quoted literal may carry the suffix DATE, TIME or LOG.
    /// </summary>
    public class Tokenizer
    {
        private readonly string _text;
        private readonly HashSet<string> _functions;
        /// <summary>
        /// _pos is the 0-based index of the next unread character. It only moves forward, so a
        /// token cannot be read again.
        /// </summary>
        private int _pos;

        public Globals.eTokenType type;
        /// <summary>
        /// value is cleared at the start of every NextToken, so the caller has to copy the text
        /// before asking for the next token.
        /// </summary>
        public StringBuilder value = new StringBuilder();
        public int startpos;

        private static readonly Dictionary<string, Globals.eTokenType> Prefixes = new Dictionary<string, Globals.eTokenType>(StringComparer.OrdinalIgnoreCase)
        {
            { "F", Globals.eTokenType.flow_var },
            { "C", Globals.eTokenType.context_var },
            { "G", Globals.eTokenType.global_var },
            { "B", Globals.eTokenType.bp_var },
            { "ODS", Globals.eTokenType.ods_obj },
            { "UDS", Globals.eTokenType.uds_obj },
            { "PSS", Globals.eTokenType.pss_obj },
            { "CNV", Globals.eTokenType.cnv_obj },
            { "NODE", Globals.eTokenType.node_obj },
            { "FLOW", Globals.eTokenType.flow_ref }
        };

        private static readonly Dictionary<string, Globals.eTokenType> Words = new Dictionary<string, Globals.eTokenType>(StringComparer.OrdinalIgnoreCase)
        {
            { "TRUE", Globals.eTokenType.value_true },
            { "FALSE", Globals.eTokenType.value_false },
            { "MOD", Globals.eTokenType.operator_mod },
            { "AND", Globals.eTokenType.operator_and },
            { "OR", Globals.eTokenType.operator_or },
            { "NOT", Globals.eTokenType.operator_not }
        };

        public Tokenizer(string text, Dictionary<string, string> functionNames)
        {
            _text = text ?? string.Empty;
            // Only the keys of functionNames are used. They go into a case-insensitive set, so
            // keys that differ only in case collapse into one, and a null dictionary means no name
            // is a function.
            _functions = functionNames == null
                ? new HashSet<string>(StringComparer.OrdinalIgnoreCase)
                : new HashSet<string>(functionNames.Keys, StringComparer.OrdinalIgnoreCase);
            type = Globals.eTokenType.none;
        }

        public void NextToken()
        {
            while (_pos < _text.Length && char.IsWhiteSpace(_text[_pos]))
            {
                _pos++;
            }
            value.Clear();
            // startpos is 1-based: for "  12" the two spaces are skipped, _pos is 2 and startpos
            // is 3. At the end of the text it points one past the last character.
            startpos = _pos + 1;
            if (_pos >= _text.Length)
            {
                type = Globals.eTokenType.end_of_formula;
                return;
            }

            char c = _text[_pos];
            // A leading dot counts as a number only when a digit follows it. So ".5" is a number,
            // while a lone "." goes to ReadOperator and becomes illegal_Token.
            if (char.IsDigit(c) || (c == '.' && _pos + 1 < _text.Length && char.IsDigit(_text[_pos + 1])))
            {
                int start = _pos;
                while (_pos < _text.Length && char.IsDigit(_text[_pos]))
                {
                    _pos++;
                }
                // The fraction is taken only when a digit follows the dot. "3." yields the number
                // "3" and then an illegal ".", and "1.2.3" yields "1.2" followed by the number
                // ".3".
                if (_pos + 1 < _text.Length && _text[_pos] == '.' && char.IsDigit(_text[_pos + 1]))
                {
                    _pos++;
                    while (_pos < _text.Length && char.IsDigit(_text[_pos]))
                    {
                        _pos++;
                    }
                }
                Take(start, Globals.eTokenType.value_number);
            }
            else if (c == '\'')
            {
                ReadQuoted();
            }
            else if (char.IsLetter(c) || c == '_')
            {
                ReadName();
            }
            else
            {
                ReadOperator(c);
            }
        }

        private void Take(int start, Globals.eTokenType tokenType)
        {
            value.Append(_text, start, _pos - start);
            type = tokenType;
        }

        private void ReadQuoted()
        {
            int start = _pos;
            // There is no escape for a quote inside a literal, so the first following quote closes
            // it. If there is no closing quote, the rest of the text becomes a single
            // illegal_Token.
            int close = _text.IndexOf('\'', _pos + 1);
            if (close == -1)
            {
                _pos = _text.Length;
                Take(start, Globals.eTokenType.illegal_Token);
                return;
            }
            _pos = close + 1;
            Globals.eTokenType tokenType = Globals.eTokenType.value_string;
            int suffixEnd = _pos;
            while (suffixEnd < _text.Length && char.IsLetter(_text[suffixEnd]))
            {
                suffixEnd++;
            }
            string suffix = _text.Substring(_pos, suffixEnd - _pos).ToUpperInvariant();
            // For the LOG check the body is trimmed and upper-cased, so ' true 'LOG gives
            // value_true and 'yes'LOG gives illegal_Token.
            string body = _text.Substring(start + 1, close - start - 1).Trim().ToUpperInvariant();
            switch (suffix)
            {
                case "DATE":
                    tokenType = Globals.eTokenType.value_date;
                    break;
                case "TIME":
                    tokenType = Globals.eTokenType.value_time;
                    break;
                case "LOG":
                    tokenType = body == "TRUE" ? Globals.eTokenType.value_true : body == "FALSE" ? Globals.eTokenType.value_false : Globals.eTokenType.illegal_Token;
                    break;
                default:
                    // Any other run of letters is not part of the literal. For 'abc'XY the token
                    // is 'abc', and XY is read next as a name. The same happens to DATEX, since
                    // only an exact suffix matches.
                    suffixEnd = _pos;
                    break;
            }
            _pos = suffixEnd;
            Take(start, tokenType);
        }

        private void ReadName()
        {
            int start = _pos;
            while (_pos < _text.Length && IsNameChar(_text[_pos]))
            {
                _pos++;
            }
            string word = _text.Substring(start, _pos - start);
            Globals.eTokenType tokenType;
            // A prefix applies only when a dot and a name character follow it straight away.
            // ODS.Order.Line gives one ods_obj token holding that whole text. F. at the end, or
            // F.+, falls through, and F is then looked up as a function or word.
            if (_pos + 1 < _text.Length && _text[_pos] == '.' && Prefixes.TryGetValue(word, out tokenType) && IsNameChar(_text[_pos + 1]))
            {
                _pos++;
                while (_pos < _text.Length && (IsNameChar(_text[_pos]) || _text[_pos] == '.'))
                {
                    _pos++;
                }
                Take(start, tokenType);
            }
            else if (_functions.Contains(word))
            {
                Take(start, Globals.eTokenType.function);
            }
            else if (Words.TryGetValue(word, out tokenType))
            {
                Take(start, tokenType);
            }
            else
            {
                Take(start, Globals.eTokenType.illegal_Token);
            }
        }

        private static bool IsNameChar(char c)
        {
            return char.IsLetterOrDigit(c) || c == '_';
        }

        private void ReadOperator(char c)
        {
            int start = _pos;
            // next is '\0' at the end of the text, which matches no second character, so a final <
            // or > stays a one-character operator.
            char next = _pos + 1 < _text.Length ? _text[_pos + 1] : '\0';
            Globals.eTokenType tokenType;
            _pos++;
            switch (c)
            {
                case '+': tokenType = Globals.eTokenType.operator_plus; break;
                case '-': tokenType = Globals.eTokenType.operator_minus; break;
                case '*': tokenType = Globals.eTokenType.operator_mul; break;
                case '/': tokenType = Globals.eTokenType.operator_div; break;
                case '^': tokenType = Globals.eTokenType.operator_Exponent; break;
                case '%': tokenType = Globals.eTokenType.operator_percent; break;
                case '&': tokenType = Globals.eTokenType.operator_concat; break;
                case '=': tokenType = Globals.eTokenType.operator_eq; break;
                case '(': tokenType = Globals.eTokenType.open_parenthesis; break;
                case ')': tokenType = Globals.eTokenType.close_parenthesis; break;
                case ',': tokenType = Globals.eTokenType.comma; break;
                // Only <>, <= and >= are two-character operators. >< is read as > then <, and
                // characters such as ! become one-character illegal tokens.
                case '<':
                    if (next == '>')
                    {
                        _pos++;
                        tokenType = Globals.eTokenType.operator_ne;
                    }
                    else if (next == '=')
                    {
                        _pos++;
                        tokenType = Globals.eTokenType.operator_le;
                    }
                    else
                    {
                        tokenType = Globals.eTokenType.operator_lt;
                    }
                    break;
                case '>':
                    if (next == '=')
                    {
                        _pos++;
                        tokenType = Globals.eTokenType.operator_ge;
                    }
                    else
                    {
                        tokenType = Globals.eTokenType.operator_gt;
                    }
                    break;
                default:
                    tokenType = Globals.eTokenType.illegal_Token;
                    break;
            }
            Take(start, tokenType);
        }
    }
}
