// SQL Server stand-in: splits T-SQL batches into statements and turns each into SQLite SQL.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SqlServer
{
    enum TokenKind { Space, String, Identifier, Quoted, Number, Parameter, Symbol }

    sealed class Token
    {
        public TokenKind Kind;
        public string Text;

        public Token(TokenKind kind, string text)
        {
            Kind = kind;
            Text = text;
        }

        public bool Is(string word) => (Kind == TokenKind.Identifier || Kind == TokenKind.Symbol)
            && string.Equals(Text, word, StringComparison.OrdinalIgnoreCase);

        /// <summary>The name of an identifier, without its brackets or quotes.</summary>
        public string Name => Kind == TokenKind.Quoted ? Text.Substring(1, Text.Length - 2) : Text;

        public bool IsName => Kind == TokenKind.Identifier || Kind == TokenKind.Quoted;
    }

    enum StatementKind { Other, Select, SelectInto, Insert, Update, Delete, Ddl, SetOption }

    sealed class Statement
    {
        public StatementKind Kind;
        public string Sql;
        public string Target;
        public string Option;
        public bool OptionOn;
    }

    static class TSql
    {
        static readonly HashSet<string> SetOptions = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "FMTONLY", "NO_BROWSETABLE", "NOCOUNT", "TEXTSIZE", "ANSI_NULLS", "ANSI_PADDING", "ANSI_WARNINGS",
            "ANSI_NULL_DFLT_ON", "ARITHABORT", "CONCAT_NULL_YIELDS_NULL", "QUOTED_IDENTIFIER",
            "IMPLICIT_TRANSACTIONS", "CURSOR_CLOSE_ON_COMMIT", "XACT_ABORT", "DATEFORMAT", "DATEFIRST",
            "LANGUAGE", "TRANSACTION", "ROWCOUNT", "LOCK_TIMEOUT", "DEADLOCK_PRIORITY"
        };

        /// <summary>Names compare without case and with ß equal to ss.</summary>
        public static string Fold(string s) => s.ToUpperInvariant().Replace("ß", "SS");

        public static List<Token> Tokenize(string sql)
        {
            var tokens = new List<Token>();
            int i = 0;
            while (i < sql.Length)
            {
                char c = sql[i];
                int start = i;
                if (char.IsWhiteSpace(c))
                {
                    while (i < sql.Length && char.IsWhiteSpace(sql[i])) i++;
                    tokens.Add(new Token(TokenKind.Space, " "));
                }
                else if (c == '-' && At(sql, i + 1) == '-')
                {
                    while (i < sql.Length && sql[i] != '\n') i++;
                    tokens.Add(new Token(TokenKind.Space, " "));
                }
                else if (c == '/' && At(sql, i + 1) == '*')
                {
                    int end = sql.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    i = end < 0 ? sql.Length : end + 2;
                    tokens.Add(new Token(TokenKind.Space, " "));
                }
                else if (c == '\'' || ((c == 'N' || c == 'n') && At(sql, i + 1) == '\''))
                {
                    if (c != '\'') start = ++i;
                    i++;
                    while (i < sql.Length && (sql[i] != '\'' || At(sql, i + 1) == '\''))
                        i += sql[i] == '\'' ? 2 : 1;
                    i++;
                    // A string with no closing quote runs to the end of the batch in this stub.
                    // SQL Server rejects such a batch for an unclosed quotation mark.
                    tokens.Add(new Token(TokenKind.String, sql.Substring(start, Math.Min(i, sql.Length) - start)));
                }
                else if (c == '[' || c == '"')
                {
                    // Double quotes always delimit a name in this stub. SQL Server reads them as
                    // string delimiters while QUOTED_IDENTIFIER is OFF.
                    char close = c == '[' ? ']' : '"';
                    i++;
                    while (i < sql.Length && (sql[i] != close || At(sql, i + 1) == close))
                        i += sql[i] == close ? 2 : 1;
                    i++;
                    string name = sql.Substring(start + 1, Math.Min(i, sql.Length) - start - 2)
                        .Replace(new string(close, 2), close.ToString());
                    tokens.Add(new Token(TokenKind.Quoted, "[" + name + "]"));
                }
                else if (char.IsDigit(c) || (c == '.' && char.IsDigit(At(sql, i + 1))))
                {
                    while (i < sql.Length && (char.IsDigit(sql[i]) || sql[i] == '.'
                        || ((sql[i] == 'e' || sql[i] == 'E') && i + 1 < sql.Length)))
                    {
                        if ((sql[i] == 'e' || sql[i] == 'E') && (sql[i + 1] == '+' || sql[i + 1] == '-')) i++;
                        i++;
                    }
                    tokens.Add(new Token(TokenKind.Number, sql.Substring(start, i - start)));
                }
                else if (c == '@' && IsNameChar(At(sql, i + 1)) && At(sql, i + 1) != '@')
                {
                    i++;
                    while (i < sql.Length && IsNameChar(sql[i])) i++;
                    tokens.Add(new Token(TokenKind.Parameter, sql.Substring(start, i - start)));
                }
                else if (IsNameChar(c))
                {
                    while (i < sql.Length && IsNameChar(sql[i])) i++;
                    tokens.Add(new Token(TokenKind.Identifier, sql.Substring(start, i - start)));
                }
                else
                {
                    string two = i + 1 < sql.Length ? sql.Substring(i, 2) : "";
                    int length = two == "<>" || two == "<=" || two == ">=" || two == "!=" || two == "||" ? 2 : 1;
                    i += length;
                    tokens.Add(new Token(TokenKind.Symbol, sql.Substring(start, length)));
                }
            }
            return tokens;
        }

        static char At(string s, int i) => i < s.Length ? s[i] : '\0';

        static bool IsNameChar(char c) => char.IsLetterOrDigit(c) || c == '_' || c == '#' || c == '@' || c == '$';

        /// <summary>
        /// Splits a batch at semicolons and before SET options, which SqlClient appends to a
        /// command's text without a separator.
        /// </summary>
        public static List<List<Token>> Split(List<Token> tokens)
        {
            var statements = new List<List<Token>>();
            var current = new List<Token>();
            int depth = 0;
            for (int i = 0; i < tokens.Count; i++)
            {
                var token = tokens[i];
                if (token.Is("(")) depth++;
                if (token.Is(")")) depth--;
                if (depth == 0 && token.Is(";"))
                {
                    Add(statements, current);
                    current = new List<Token>();
                    continue;
                }
                // Statements with no semicolon between them stay in one piece here, unless the
                // next one begins with a listed SET option. SQL Server accepts statements with no
                // separator between them.
                if (depth == 0 && token.Is("SET") && SetOptions.Contains(NextName(tokens, i)))
                {
                    Add(statements, current);
                    current = new List<Token>();
                }
                current.Add(token);
            }
            Add(statements, current);
            return statements;
        }

        static void Add(List<List<Token>> statements, List<Token> statement)
        {
            if (statement.Any(t => t.Kind != TokenKind.Space)) statements.Add(statement);
        }

        static string NextName(List<Token> tokens, int i)
        {
            int next = NextSignificant(tokens, i);
            return next < 0 ? "" : tokens[next].Text;
        }

        static int NextSignificant(List<Token> tokens, int i)
        {
            for (i++; i < tokens.Count; i++)
                if (tokens[i].Kind != TokenKind.Space) return i;
            return -1;
        }

        static int PreviousSignificant(List<Token> tokens, int i)
        {
            for (i--; i >= 0; i--)
                if (tokens[i].Kind != TokenKind.Space) return i;
            return -1;
        }

        /// <summary>
        /// Translates one statement. isStringParameter tells whether a parameter holds text, so
        /// that + next to it concatenates.
        /// </summary>
        public static Statement Translate(List<Token> statement, Catalog catalog, Func<string, bool> isStringParameter)
        {
            var tokens = statement.ToList();
            int first = NextSignificant(tokens, -1);
            string verb = tokens[first].Text.ToUpperInvariant();
            var result = new Statement { Kind = StatementKind.Other };

            if (verb == "SET" && tokens[first].Kind == TokenKind.Identifier)
            {
                int name = NextSignificant(tokens, first);
                int value = name < 0 ? -1 : NextSignificant(tokens, name);
                result.Kind = StatementKind.SetOption;
                result.Option = name < 0 ? "" : tokens[name].Text.ToUpperInvariant();
                // Only a following ON sets OptionOn. For options that take a value, such as
                // ROWCOUNT 10 or DATEFORMAT dmy, the value itself is not kept, while SQL Server
                // applies it.
                result.OptionOn = value >= 0 && tokens[value].Is("ON");
                return result;
            }
            if (verb == "CREATE" || verb == "DROP" || verb == "ALTER")
            {
                result.Kind = StatementKind.Ddl;
                if (verb == "CREATE")
                {
                    DropStorageOptions(tokens);
                    AddCollations(tokens, catalog);
                }
            }
            else if (verb == "SELECT") result.Kind = StatementKind.Select;
            else if (verb == "INSERT")
            {
                result.Kind = StatementKind.Insert;
                int next = NextSignificant(tokens, first);
                if (next >= 0 && !tokens[next].Is("INTO"))
                    tokens.Insert(next, new Token(TokenKind.Identifier, "INTO "));
            }
            else if (verb == "UPDATE") result.Kind = StatementKind.Update;
            else if (verb == "DELETE")
            {
                result.Kind = StatementKind.Delete;
                int next = NextSignificant(tokens, first);
                if (next >= 0 && !tokens[next].Is("FROM"))
                    tokens.Insert(next, new Token(TokenKind.Identifier, "FROM "));
            }

            for (int i = 0; i < tokens.Count; i++)
            {
                var token = tokens[i];
                int next = NextSignificant(tokens, i);
                if ((token.Is("dbo") || (token.Kind == TokenKind.Quoted && token.Name.Equals("dbo", StringComparison.OrdinalIgnoreCase))) && next >= 0 && tokens[next].Is("."))
                {
                    tokens.RemoveRange(i, next - i + 1);
                    i--;
                    continue;
                }
                if (next >= 0 && tokens[next].Is("("))
                {
                    // LEN becomes SQLite's LENGTH, which counts trailing spaces. SQL Server's LEN
                    // leaves them out, so 'ab  ' gives 4 here and 2 there.
                    if (token.Is("ISNULL")) token.Text = "IFNULL";
                    else if (token.Is("LEN")) token.Text = "LENGTH";
                }
                if (token.Is("information_schema") && next >= 0 && tokens[next].Is(".") && tokens[NextSignificant(tokens, next)].Is("tables"))
                {
                    tokens.RemoveRange(i + 1, NextSignificant(tokens, next) - i);
                    token.Kind = TokenKind.Symbol;
                    // SQL Server's INFORMATION_SCHEMA.TABLES also has TABLE_CATALOG, TABLE_SCHEMA
                    // and TABLE_TYPE and lists views as well. This view has only table_name and
                    // lists tables only.
                    token.Text = "(SELECT name AS table_name FROM sqlite_master WHERE type = 'table')";
                }
                // EXISTS((SELECT ...)): SQLite takes one pair of parentheses only.
                if (token.Is("EXISTS") && next >= 0 && tokens[next].Is("(") && tokens[NextSignificant(tokens, next)].Is("("))
                {
                    int inner = NextSignificant(tokens, next);
                    tokens.RemoveAt(Close(tokens, inner));
                    tokens.RemoveAt(inner);
                }
                if (token.Is("SELECT")) MoveTop(tokens, i);
                if (token.Is("+"))
                {
                    int previous = PreviousSignificant(tokens, i);
                    // + becomes || only when one side is a string literal, a text parameter or a
                    // group that visibly yields text. Two text columns joined by + stay a numeric
                    // addition in SQLite, whereas SQL Server concatenates them.
                    if (IsText(tokens, previous, isStringParameter) || IsText(tokens, next, isStringParameter))
                        token.Text = "||";
                }
            }

            if (result.Kind == StatementKind.Select)
            {
                int into = FindTopLevel(tokens, "INTO");
                if (into >= 0)
                {
                    int target = NextSignificant(tokens, into);
                    result.Kind = StatementKind.SelectInto;
                    result.Target = catalog.Canonical(tokens[target].Name) ?? tokens[target].Name;
                    tokens.RemoveRange(into, target - into + 1);
                }
            }

            var sql = new StringBuilder();
            foreach (var token in tokens)
            {
                if (token.Kind == TokenKind.Parameter) sql.Append("@" + Fold(token.Text.Substring(1)));
                else if (token.IsName && result.Kind != StatementKind.Ddl) sql.Append(NameFor(token, catalog));
                else if (token.IsName && token.Name.StartsWith("#")) sql.Append("[" + token.Name + "]");
                else sql.Append(token.Text);
            }
            result.Sql = sql.ToString();
            return result;
        }

        static bool IsText(List<Token> tokens, int i, Func<string, bool> isStringParameter)
        {
            if (i < 0) return false;
            return tokens[i].Kind == TokenKind.String
                || (tokens[i].Kind == TokenKind.Parameter && isStringParameter(Fold(tokens[i].Text.Substring(1))))
                || YieldsText(tokens, i);
        }

        /// <summary>
        /// Whether the group (a call or parenthesis) that ends or starts at i yields text: one holding,
        /// at its own level, a string literal after ',', THEN or ELSE (ISNULL(x, ''), (CASE ... ELSE '' END)).
        /// </summary>
        static bool YieldsText(List<Token> tokens, int i)
        {
            int step = tokens[i].Is(")") ? -1 : 1;
            if (step == 1 && !tokens[i].Is("(")) i = NextSignificant(tokens, i);
            if (i < 0 || !tokens[i].Is(step == 1 ? "(" : ")")) return false;
            for (int depth = 0; i >= 0 && i < tokens.Count; i += step)
            {
                if (tokens[i].Is("(") || tokens[i].Is(")")) depth += tokens[i].Is(step == 1 ? "(" : ")") ? 1 : -1;
                if (depth == 0) return false;
                int previous = PreviousSignificant(tokens, i);
                if (depth == 1 && tokens[i].Kind == TokenKind.String && (tokens[previous].Is(",") || tokens[previous].Is("THEN") || tokens[previous].Is("ELSE"))) return true;
            }
            return false;
        }

        /// <summary>
        /// SQLite matches names without case for ASCII letters only; other spellings of a table or
        /// column (umlauts in another case, ß for ss) are written as the catalog has them.
        /// </summary>
        static string NameFor(Token token, Catalog catalog)
        {
            string name = token.Name;
            if (name.StartsWith("#")) return "[" + (catalog.Canonical(name) ?? name) + "]";
            string canonical = catalog.Canonical(name);
            if (canonical == null || AsciiUpper(canonical) == AsciiUpper(name)) return token.Text;
            return "[" + canonical + "]";
        }

        static string AsciiUpper(string s) => new string(s.Select(c => c < 128 ? char.ToUpperInvariant(c) : c).ToArray());

        static int FindTopLevel(List<Token> tokens, string word)
        {
            int depth = 0;
            for (int i = 0; i < tokens.Count; i++)
            {
                if (tokens[i].Is("(")) depth++;
                else if (tokens[i].Is(")")) depth--;
                else if (depth == 0 && tokens[i].Is(word)) return i;
            }
            return -1;
        }

        /// <summary>SELECT [DISTINCT] TOP n ... becomes SELECT [DISTINCT] ... LIMIT n at the end of that query.</summary>
        static void MoveTop(List<Token> tokens, int select)
        {
            int top = NextSignificant(tokens, select);
            if (top >= 0 && tokens[top].Is("DISTINCT")) top = NextSignificant(tokens, top);
            if (top < 0 || !tokens[top].Is("TOP")) return;
            int count = NextSignificant(tokens, top);
            int countEnd = count;
            if (tokens[count].Is("("))
            {
                for (int depth = 0; countEnd < tokens.Count; countEnd++)
                {
                    if (tokens[countEnd].Is("(")) depth++;
                    if (tokens[countEnd].Is(")") && --depth == 0) break;
                }
            }
            int percent = NextSignificant(tokens, countEnd);
            if (percent >= 0 && tokens[percent].Is("PERCENT"))
            {
                // TOP 100 PERCENT, the only percentage the code uses: every row.
                tokens.RemoveRange(top, percent - top + 1);
                return;
            }
            var limit = tokens.GetRange(count, countEnd - count + 1);
            tokens.RemoveRange(top, countEnd - top + 1);

            int end = select;
            for (int depth = 0; end < tokens.Count; end++)
            {
                if (tokens[end].Is("(")) depth++;
                if (tokens[end].Is(")") && --depth < 0) break;
                if (depth == 0 && tokens[end].Is(";")) break;
            }
            tokens.Insert(end, new Token(TokenKind.Identifier, " LIMIT "));
            tokens.InsertRange(end + 1, limit);
            tokens.Insert(end + 1 + limit.Count, new Token(TokenKind.Space, " "));
        }

        /// <summary>The index of the parenthesis that closes the one at i.</summary>
        static int Close(List<Token> tokens, int i)
        {
            for (int depth = 0; i < tokens.Count; i++)
            {
                if (tokens[i].Is("(")) depth++;
                if (tokens[i].Is(")") && --depth == 0) return i;
            }
            return tokens.Count - 1;
        }

        /// <summary>What SQL Server's CREATE TABLE / INDEX says of storage: CLUSTERED, NONCLUSTERED, WITH (...), ON [PRIMARY].</summary>
        static void DropStorageOptions(List<Token> tokens)
        {
            for (int i = 0; i < tokens.Count; i++)
            {
                int next = NextSignificant(tokens, i);
                if (tokens[i].Is("CLUSTERED") || tokens[i].Is("NONCLUSTERED")) tokens.RemoveAt(i--);
                else if (tokens[i].Is("WITH") && next >= 0 && tokens[next].Is("(")) tokens.RemoveRange(i, Close(tokens, next) - i + 1);
                else if (tokens[i].Is("ON") && next >= 0 && tokens[next].Name.Equals("PRIMARY", StringComparison.OrdinalIgnoreCase)) tokens.RemoveRange(i, next - i + 1);
            }
        }

        /// <summary>
        /// In CREATE TABLE, text and uniqueidentifier columns compare without case and with ß as
        /// ss, and (max) lengths become a number SQLite accepts. A column takes the spelling that
        /// the database already has for its name, so that each name is spelt one way only.
        /// </summary>
        static void AddCollations(List<Token> tokens, Catalog catalog)
        {
            int open = tokens.FindIndex(t => t.Is("("));
            if (open < 0 || !tokens.Take(open).Any(t => t.Is("TABLE"))) return;
            int depth = 0;
            bool atColumnStart = true;
            for (int i = open + 1; i < tokens.Count; i++)
            {
                var token = tokens[i];
                if (token.Kind == TokenKind.Space) continue;
                if (token.Is("(")) { depth++; continue; }
                if (token.Is(")")) { depth--; continue; }
                if (depth > 0)
                {
                    if (token.Is("max")) token.Text = "-1";
                    continue;
                }
                if (depth < 0) break;
                if (token.Is(",")) { atColumnStart = true; continue; }
                if (!atColumnStart) continue;
                atColumnStart = false;
                if (token.Is("CONSTRAINT") || token.Is("PRIMARY") || token.Is("UNIQUE") || token.Is("FOREIGN") || token.Is("CHECK"))
                    continue;
                string canonical = token.IsName ? catalog.Canonical(token.Name) : null;
                if (canonical != null) token.Text = "[" + canonical + "]";
                int type = NextSignificant(tokens, i);
                if (type >= 0 && tokens[type].Kind == TokenKind.Quoted) tokens[type].Text = tokens[type].Name;
                if (type < 0 || !IsTextType(tokens[type].Text)) continue;
                int after = type;
                int next = NextSignificant(tokens, type);
                if (next >= 0 && tokens[next].Is("("))
                {
                    after = tokens.FindIndex(next, t => t.Is(")"));
                    if (tokens[next + 1].Is("max")) tokens[next + 1].Text = "-1";
                }
                tokens.Insert(after + 1, new Token(TokenKind.Identifier, " COLLATE CI"));
                i = after + 1;
            }
        }

        public static bool IsTextType(string type)
        {
            type = type.ToLowerInvariant();
            return type.Contains("char") || type.Contains("text") || type == "uniqueidentifier";
        }
    }
}
