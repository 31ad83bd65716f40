// Stand-in for Microsoft SQL Server: reads T-SQL (tokens, statements) and rewrites one statement
// into SQLite's dialect, and works out the SQL Server type of each result column.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace SqlServerStandIn
{
    enum K { Word, Quoted, Str, Num, Param, Op, Raw }

    class Tok
    {
        public K Kind;
        public string Text;
        public string Space;
        public int Pos; // where it starts in the text it was read from
        public Tok(K kind, string text, string space) { Kind = kind; Text = text; Space = space; }
        public string Up { get { return Text.ToUpperInvariant(); } }
        // the name without [brackets], "quotes" or 'quotes'
        public string Name { get { return Kind == K.Quoted || Kind == K.Str ? Text.Substring(1, Text.Length - 2) : Text; } }
        public bool Is(string s) { return (Kind == K.Word || Kind == K.Op) && string.Equals(Text, s, StringComparison.OrdinalIgnoreCase); }
        public bool IsName { get { return Kind == K.Quoted || Kind == K.Word && !TSql.Keywords.Contains(Up); } }
    }

    // What a statement needs from the database: declared column types and parameter types.
    interface ISchema
    {
        string ColumnType(string obj, string column);
    }

    class Item
    {
        public string Alias;   // null when none
        public bool ColumnRef; // a plain column reference (SQLite's name is the right one)
        public bool Star;
        public string Type;
    }

    static class TSql
    {
        public static readonly HashSet<string> Keywords = new HashSet<string>(("SELECT FROM WHERE AND OR NOT LIKE IN IS NULL BETWEEN THEN WHEN ELSE END CASE AS ON JOIN INNER LEFT RIGHT OUTER FULL CROSS " +
            "GROUP ORDER BY HAVING SET VALUES INTO UNION ALL DISTINCT TOP EXISTS ASC DESC WITH INSERT UPDATE DELETE CREATE TABLE VIEW PROCEDURE " +
            "PROC DEFAULT PRIMARY KEY IDENTITY APPLY ESCAPE COLLATE OVER PARTITION EXCEPT INTERSECT RETURN BEGIN DECLARE OUTPUT").Split(' '));

        static char At(string s, int i) { return i < s.Length ? s[i] : '\0'; }
        static bool WordChar(char c) { return char.IsLetterOrDigit(c) || c == '_' || c == '#' || c == '$'; }

        public static List<Tok> Tokenize(string s)
        {
            var list = new List<Tok>();
            var space = new StringBuilder();
            int i = 0;
            while (i < s.Length)
            {
                char c = s[i];
                if (char.IsWhiteSpace(c)) { space.Append(c); i++; continue; }
                if (c == '-' && At(s, i + 1) == '-') { while (i < s.Length && s[i] != '\n') i++; space.Append(' '); continue; }
                if (c == '/' && At(s, i + 1) == '*') { int e = s.IndexOf("*/", i + 2, StringComparison.Ordinal); i = e < 0 ? s.Length : e + 2; space.Append(' '); continue; }
                if ((c == 'N' || c == 'n') && At(s, i + 1) == '\'') { i++; c = '\''; }
                int start = i;
                K kind;
                if (c == '\'' || c == '[' || c == '"')
                {
                    char close = c == '[' ? ']' : c;
                    i++;
                    while (i < s.Length && (s[i] != close || At(s, i + 1) == close)) i += s[i] == close ? 2 : 1;
                    i = Math.Min(i + 1, s.Length);
                    kind = c == '\'' ? K.Str : K.Quoted;
                }
                else if (c == '@') { i++; while (i < s.Length && (WordChar(s[i]) || s[i] == '@')) i++; kind = K.Param; }
                else if (char.IsDigit(c) || c == '.' && char.IsDigit(At(s, i + 1)))
                {
                    while (i < s.Length && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                    if ((At(s, i) == 'e' || At(s, i) == 'E') && (char.IsDigit(At(s, i + 1)) || "+-".IndexOf(At(s, i + 1)) >= 0 && char.IsDigit(At(s, i + 2))))
                    { i += 2; while (i < s.Length && char.IsDigit(s[i])) i++; }
                    kind = K.Num;
                }
                else if (char.IsLetter(c) || c == '_' || c == '#') { while (i < s.Length && WordChar(s[i])) i++; kind = K.Word; }
                else
                {
                    i++;
                    if (i < s.Length && Array.IndexOf(new[] { "<=", ">=", "<>", "!=", "||", "!<", "!>" }, s.Substring(start, 2)) >= 0) i++;
                    kind = K.Op;
                }
                list.Add(new Tok(kind, s.Substring(start, i - start), space.ToString()) { Pos = start });
                space.Clear();
            }
            return list;
        }

        public static string Emit(List<Tok> t, int a, int b)
        {
            var sb = new StringBuilder();
            for (int i = a; i < b; i++)
            {
                string sp = i == a ? "" : t[i].Space;
                if (sp == "" && i > a && t[i].Kind != K.Op && t[i - 1].Kind != K.Op) sp = " ";
                sb.Append(sp).Append(t[i].Text);
            }
            return sb.ToString();
        }

        // Drops what SQLite must not see and that means nothing here: dbo. prefixes and WITH(NOLOCK) hints.
        public static void Clean(List<Tok> t)
        {
            for (int i = 0; i < t.Count; i++)
            {
                if ((t[i].Is("dbo") || t[i].Text == "[dbo]") && i + 2 < t.Count && t[i + 1].Is(".") && t[i + 2].Kind != K.Op)
                { t[i + 2].Space = t[i].Space; t.RemoveRange(i, 2); }
                else if (t[i].Is("WITH") && i + 3 < t.Count && t[i + 1].Is("(") && t[i + 2].Is("NOLOCK"))
                {
                    int e = i + 2;
                    while (e < t.Count && !t[e].Is(")")) e++;
                    t.RemoveRange(i, Math.Min(e + 1, t.Count) - i);
                    i--;
                }
            }
        }

        // Splits a batch into statements: at ';' and, as T-SQL allows, where a new statement begins without one.
        public static List<List<Tok>> Split(List<Tok> t)
        {
            var res = new List<List<Tok>>();
            var cur = new List<Tok>();
            int depth = 0;
            bool select0 = false, values0 = false, set0 = false;
            foreach (var x in t)
            {
                if (cur.Count > 2 && cur[0].Is("CREATE") && (cur[1].Is("PROCEDURE") || cur[1].Is("PROC"))) { cur.Add(x); continue; } // the rest of the batch
                if (depth == 0 && x.Is(";")) { if (cur.Count > 0) res.Add(cur); cur = new List<Tok>(); select0 = values0 = set0 = false; continue; }
                if (depth == 0 && cur.Count > 0 && StartsStatement(cur, x, select0, values0, set0))
                { res.Add(cur); cur = new List<Tok>(); select0 = values0 = set0 = false; }
                if (x.Is("(")) depth++;
                else if (x.Is(")")) depth--;
                if (depth == 0) { select0 |= x.Is("SELECT"); values0 |= x.Is("VALUES"); set0 |= x.Is("SET"); }
                cur.Add(x);
            }
            if (cur.Count > 0) res.Add(cur);
            return res;
        }

        static bool StartsStatement(List<Tok> cur, Tok x, bool select0, bool values0, bool set0)
        {
            string first = cur[0].Up;
            var prev = cur[cur.Count - 1];
            switch (x.Up)
            {
                case "INSERT": case "UPDATE": case "DELETE": case "CREATE": case "DECLARE": case "RETURN": case "DROP": return x.Kind == K.Word;
                case "SET": return !(first == "UPDATE" && !set0);
                case "SELECT":
                    if (prev.Is("UNION") || prev.Is("ALL") || prev.Is("EXCEPT") || prev.Is("INTERSECT") || prev.Is("AS")) return false;
                    if ((first == "INSERT" || first == "WITH" || first == "CREATE") && !select0 && !values0) return false;
                    return true;
            }
            return false;
        }

        public static string DeclaredType(string decl)
        {
            if (string.IsNullOrEmpty(decl)) return null;
            var t = Tokenize(decl);
            return TypeName(t, 0, t.Count);
        }

        // The SQL Server type (as this program names it) of a type written in T-SQL: t[a..b).
        public static string TypeName(List<Tok> t, int a, int b)
        {
            if (a >= b) return null;
            string arg = "";
            var ps = new List<int>();
            if (a + 1 < b && t[a + 1].Is("("))
                for (int i = a + 2; i < b && !t[i].Is(")"); i++)
                {
                    arg += t[i].Up;
                    if (t[i].Kind == K.Num) ps.Add(int.Parse(t[i].Text, CultureInfo.InvariantCulture));
                }
            switch (t[a].Up)
            {
                // TINYINT comes out as int here, while SQL Server reports tinyint as a type of its
                // own.
                case "INT": case "INTEGER": case "TINYINT": return "int";
                case "SMALLINT": return "smallint";
                case "BIGINT": return "bigint";
                case "BIT": return "bit";
                case "FLOAT": case "REAL": case "DOUBLE": return "float";
                case "MONEY": return "decimal(19,4)";
                case "DECIMAL": case "NUMERIC":
                    return "decimal(" + (ps.Count > 0 ? ps[0] : 18) + "," + (ps.Count > 1 ? ps[1] : 0) + ")";
                // DATE, DATETIME2 and SMALLDATETIME all collapse to datetime in this stub, whereas
                // SQL Server keeps them as distinct types.
                case "DATETIME": case "DATE": case "DATETIME2": case "SMALLDATETIME": return "datetime";
                // VARCHAR, CHAR, NCHAR and UNIQUEIDENTIFIER all become nvarchar here and any
                // declared length is dropped, unlike SQL Server, which keeps each type and its
                // length.
                case "NVARCHAR": case "VARCHAR": case "NCHAR": case "CHAR": case "UNIQUEIDENTIFIER": case "SYSNAME":
                    return arg == "MAX" || arg == "-1" ? "nvarchar(max)" : "nvarchar";
                case "NTEXT": case "TEXT": return "nvarchar(max)";
            }
            return null;
        }

        public static bool IsString(string type) { return type != null && type.StartsWith("nvarchar", StringComparison.Ordinal); }

        static int Rank(string type)
        {
            if (type.StartsWith("decimal", StringComparison.Ordinal)) return 5;
            return Array.IndexOf(new[] { "nvarchar", "nvarchar(max)", "bit", "smallint", "int", "bigint", "decimal", "float", "datetime" }, type);
        }

        // SQL Server's data type precedence: the type an expression of these operands gets.
        public static string Promote(IEnumerable<string> types)
        {
            string best = null;
            foreach (var ty in types.Where(x => x != null))
            {
                if (best == null || Rank(ty) > Rank(best)) best = ty;
                else if (Rank(ty) == 5 && Rank(best) == 5)
                {
                    int[] x = DecimalPS(ty), y = DecimalPS(best);
                    // Two decimals take the larger precision and the larger scale here, while SQL
                    // Server widens the result, so decimal(5,2) + decimal(5,2) is decimal(6,2)
                    // there but decimal(5,2) in this stub.
                    best = "decimal(" + Math.Max(x[0], y[0]) + "," + Math.Max(x[1], y[1]) + ")";
                }
            }
            return best;
        }

        public static int[] DecimalPS(string type)
        {
            var parts = type.Substring(8, type.Length - 9).Split(',');
            return new[] { int.Parse(parts[0], CultureInfo.InvariantCulture), int.Parse(parts[1], CultureInfo.InvariantCulture) };
        }

        // T-SQL functions SQLite lacks, as SQLite expressions of their arguments {0}, {1}, ...
        static readonly Dictionary<string, string> Functions = new Dictionary<string, string>
        {
            { "ISNULL", "IFNULL({0},{1})" },
            { "GETDATE", "strftime('%Y-%m-%d %H:%M:%S','now','localtime')" },
            { "NEWID", "lower(hex(randomblob(4))||'-'||hex(randomblob(2))||'-4'||substr(hex(randomblob(2)),2)||'-'||substr('89ab',1+abs(random()%4),1)||substr(hex(randomblob(2)),2)||'-'||hex(randomblob(6)))" },
            { "SCOPE_IDENTITY", "last_insert_rowid()" },
            { "YEAR", "CAST(strftime('%Y',{0}) AS INTEGER)" },
            { "MONTH", "CAST(strftime('%m',{0}) AS INTEGER)" },
            { "DAY", "CAST(strftime('%d',{0}) AS INTEGER)" },
            { "LEN", "length(rtrim({0}))" },
            { "LEFT", "substr({0},1,{1})" },
            { "RIGHT", "substr({0},-({1}))" },
            { "CHARINDEX", "instr({1},{0})" },
        };

        // CONVERT(type, x) / CAST(x AS type) as SQLite sees it.
        static string Cast(List<Tok> t, int a, int b, string x)
        {
            string type = TypeName(t, a, b);
            if (type == null) return null;
            // The target length is not applied, so CAST(x AS nvarchar(3)) does not cut x to three
            // characters as SQL Server does.
            if (IsString(type)) return "CAST(" + x + " AS TEXT)";
            // SQLite turns text with no leading number into 0 here, where SQL Server raises a
            // conversion error.
            if (type == "int" || type == "smallint" || type == "bigint") return "CAST(" + x + " AS INTEGER)";
            if (type == "float") return "CAST(" + x + " AS REAL)";
            if (type == "bit") return "(CAST(" + x + " AS INTEGER)<>0)";
            // A datetime target passes the value through unparsed, so text that SQL Server would
            // reject or convert stays as it was. Only DATE goes through strftime, which gives that
            // day at 00:00:00 as text.
            if (type == "datetime") return t[a].Is("DATE") ? "strftime('%Y-%m-%d 00:00:00'," + x + ")" : "(" + x + ")";
            // Decimals are only rounded to their scale here. The precision is not checked, so a
            // value too large for the type raises no overflow error as it would in SQL Server, and
            // the result stays a SQLite floating-point number.
            return "ROUND(" + x + "," + DecimalPS(type)[1] + ")";
        }

        public class Statement
        {
            readonly List<Tok> t;
            readonly ISchema schema;
            readonly Func<string, string> paramType;
            readonly Dictionary<string, string> aliases = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            int[] m; // index of the matching ')' / '(' and END / CASE

            public string Verb;
            public List<Item> Items;       // the result columns of the statement's SELECT, null when not known
            public List<string> Params = new List<string>();
            public string Sql;

            public Statement(List<Tok> tokens, ISchema schema, Func<string, string> paramType)
            {
                t = tokens.Select(x => new Tok(x.Kind, x.Text, x.Space)).ToList();
                this.schema = schema;
                this.paramType = paramType;
                Verb = t.Count > 0 ? t[0].Up : "";
                foreach (var x in t) if (x.Kind == K.Param && !x.Text.StartsWith("@@", StringComparison.Ordinal) && !Params.Contains(x.Text)) Params.Add(x.Text);
                Match();
                Aliases();
                int sel = -1;
                for (int i = 0; i < t.Count; i++)
                {
                    if (t[i].Is("SELECT")) { sel = i; break; }
                    if (t[i].Is("(") || t[i].Is("CASE")) i = m[i];
                }
                if (sel >= 0 && (Verb == "SELECT" || Verb == "WITH" || Verb == "CREATE")) Items = SelectItems(sel);
                Plus();
                Calls();
                Top();
                DeleteJoin();
                if (Verb == "CREATE" && t.Count > 1 && t[1].Is("TABLE")) CreateTable();
                Sql = Emit(t, 0, t.Count);
            }

            void Match()
            {
                m = new int[t.Count];
                var parens = new Stack<int>();
                var cases = new Stack<int>();
                for (int i = 0; i < t.Count; i++)
                {
                    m[i] = -1;
                    if (t[i].Is("(")) parens.Push(i);
                    else if (t[i].Is(")") && parens.Count > 0) { int o = parens.Pop(); m[o] = i; m[i] = o; }
                    else if (t[i].Is("CASE")) cases.Push(i);
                    else if (t[i].Is("END") && cases.Count > 0) { int o = cases.Pop(); m[o] = i; m[i] = o; }
                }
                for (int i = 0; i < t.Count; i++) if (m[i] < 0 && (t[i].Is("(") || t[i].Is("CASE"))) m[i] = t.Count - 1;
            }

            int Close(int open)
            {
                int depth = 0;
                for (int i = open; i < t.Count; i++)
                {
                    if (t[i].Is("(")) depth++;
                    else if (t[i].Is(")") && --depth == 0) return i;
                }
                return t.Count - 1;
            }

            // alias -> table or view, from FROM / JOIN / UPDATE / INTO
            void Aliases()
            {
                for (int i = 0; i < t.Count; i++)
                {
                    if (!(t[i].Is("FROM") || t[i].Is("JOIN") || t[i].Is("UPDATE") || t[i].Is("INTO"))) continue;
                    int j = i + 1;
                    while (j < t.Count)
                    {
                        string obj = null;
                        if (t[j].IsName)
                        {
                            obj = t[j].Name;
                            j++;
                            while (j + 1 < t.Count && t[j].Is(".")) { obj = t[j + 1].Name; j += 2; }
                            aliases[obj] = obj;
                        }
                        else if (t[j].Is("(") && m[j] > j) j = m[j] + 1;
                        else break;
                        if (j < t.Count && t[j].Is("AS")) j++;
                        if (j < t.Count && t[j].IsName) { if (obj != null) aliases[t[j].Name] = obj; j++; }
                        if (!(t[i].Is("FROM") && j < t.Count && t[j].Is(","))) break;
                        j++;
                    }
                }
            }

            bool EndsOperand(int i)
            {
                if (i < 0) return false;
                var x = t[i];
                return x.Kind != K.Op && x.Kind != K.Word || x.IsName || x.Is("NULL") || x.Is("END") || x.Is(")");
            }

            static bool Arith(Tok x) { return x.Kind == K.Op && "+-*/%".Contains(x.Text); }

            int Left(int j)
            {
                int s = j;
                if (t[j].Is(")") || t[j].Is("END")) { s = m[j] >= 0 ? m[j] : j; if (t[j].Is(")") && s > 0 && t[s - 1].Kind == K.Word && (t[s - 1].IsName || t[s - 1].Is("LEFT") || t[s - 1].Is("RIGHT"))) s--; }
                else if (t[j].IsName) while (s >= 2 && t[s - 1].Is(".") && t[s - 2].IsName) s -= 2;
                while (s >= 1 && (t[s - 1].Is("-") || t[s - 1].Is("+")) && !EndsOperand(s - 2)) s--;
                return s;
            }

            int Right(int i)
            {
                while (i < t.Count && (t[i].Is("-") || t[i].Is("+"))) i++;
                if (i >= t.Count) return i;
                if (t[i].Is("(") || t[i].Is("CASE")) return m[i] + 1;
                if (t[i].Kind == K.Word || t[i].Kind == K.Quoted)
                {
                    i++;
                    while (i + 1 < t.Count && t[i].Is(".") && (t[i + 1].IsName || t[i + 1].Is("*"))) i += 2;
                    if (i < t.Count && t[i].Is("(")) i = m[i] + 1;
                    return i;
                }
                return i + 1;
            }

            // '+' between strings is '||' in SQLite (there 'a' + 'b' is 0).
            void Plus()
            {
                var seen = new HashSet<int>();
                for (int p = 1; p < t.Count; p++)
                {
                    if (!t[p].Is("+") || seen.Contains(p) || !EndsOperand(p - 1)) continue;
                    var ops = new List<int> { p };
                    int L = Left(p - 1);
                    while (L >= 2 && Arith(t[L - 1]) && EndsOperand(L - 2)) { ops.Add(L - 1); L = Left(L - 2); }
                    int R = Right(p + 1);
                    while (R < t.Count && Arith(t[R])) { ops.Add(R); R = Right(R + 1); }
                    ops.Sort();
                    var cuts = ops.Where(o => t[o].Is("+") || t[o].Is("-")).ToList();
                    bool str = false, other = false;
                    int s = L;
                    foreach (int c in cuts.Concat(new[] { R }))
                    {
                        string ty = TypeOf(s, c);
                        if (IsString(ty)) str = true; else if (ty != null) other = true;
                        s = c + 1;
                    }
                    foreach (int o in ops)
                    {
                        seen.Add(o);
                        // When strings mix with numbers, '+' is kept, and SQLite then reads text
                        // with no leading number as 0, where SQL Server raises a conversion error.
                        if (str && !other && t[o].Is("+")) t[o].Text = "||";
                    }
                }
            }

            static readonly HashSet<string> Logic = new HashSet<string> { "AND", "OR", "NOT", "IS", "IN", "LIKE", "BETWEEN", "EXISTS", "=", "<", ">", "<>", "<=", ">=", "!=" };

            public string TypeOf(int a, int b)
            {
                var cuts = new List<int>();
                bool concat = false;
                for (int i = a; i < b; i++)
                {
                    if ((t[i].Is("(") || t[i].Is("CASE")) && m[i] > i) { i = m[i]; continue; }
                    if (Logic.Contains(t[i].Up) && (t[i].Kind == K.Op || t[i].Kind == K.Word)) return null;
                    if ((t[i].Is("+") || t[i].Is("-") || t[i].Is("||")) && i > a && EndsOperand(i - 1)) { cuts.Add(i); concat |= t[i].Is("||"); }
                }
                if (concat) return "nvarchar";
                if (cuts.Count == 0) return Term(a, b);
                var types = new List<string>();
                int s = a;
                foreach (int c in cuts.Concat(new[] { b })) { types.Add(Term(s, c)); s = c + 1; }
                if (types.Any(IsString) && !types.Any(x => x != null && !IsString(x))) return "nvarchar";
                return Promote(types.Where(x => !IsString(x)));
            }

            string Term(int a, int b)
            {
                var types = new List<string>();
                int s = a;
                for (int i = a; i < b; i++)
                {
                    if ((t[i].Is("(") || t[i].Is("CASE")) && m[i] > i) { i = m[i]; continue; }
                    if ((t[i].Is("*") || t[i].Is("/") || t[i].Is("%")) && i > a) { types.Add(Primary(s, i)); s = i + 1; }
                }
                if (types.Count == 0) return Primary(a, b);
                types.Add(Primary(s, b));
                return Promote(types.Where(x => !IsString(x)));
            }

            string Primary(int a, int b)
            {
                while (a < b && (t[a].Is("-") || t[a].Is("+"))) a++;
                if (a >= b) return null;
                var x = t[a];
                if (b - a == 1)
                {
                    switch (x.Kind)
                    {
                        case K.Str: return "nvarchar";
                        case K.Num:
                            if (x.Text.IndexOfAny(new[] { 'e', 'E' }) >= 0) return "float";
                            int dot = x.Text.IndexOf('.');
                            if (dot >= 0) return "decimal(" + Math.Max(1, x.Text.Length - 1) + "," + (x.Text.Length - dot - 1) + ")";
                            // Whole-number literals of 10 to 18 digits become bigint here. SQL
                            // Server types a literal that fits int as int and a larger one as
                            // decimal, so 1234567890 is int there and 3000000000 is decimal(10,0).
                            return x.Text.Length < 10 ? "int" : x.Text.Length < 19 ? "bigint" : "decimal(38,0)";
                        case K.Param: return paramType(x.Text);
                        case K.Quoted: return Column(null, x.Name);
                        case K.Word: return x.IsName ? Column(null, x.Name) : null;
                    }
                    return null;
                }
                if (x.Is("(") && m[a] == b - 1)
                {
                    if (t[a + 1].Is("SELECT")) { var items = SelectItems(a + 1); return items.Count > 0 ? items[0].Type : null; }
                    return TypeOf(a + 1, b - 1);
                }
                if (x.Is("CASE") && m[a] == b - 1) return CaseType(a, b - 1);
                if (x.Kind == K.Word && t[a + 1].Is("(") && m[a + 1] == b - 1) return FunctionType(x.Up, a + 2, b - 1);
                if (b - a == 3 && t[a + 1].Is(".")) return Column(t[a].Name, t[a + 2].Name);
                return null;
            }

            string Column(string alias, string name)
            {
                string obj;
                if (alias != null) return schema.ColumnType(aliases.TryGetValue(alias, out obj) ? obj : alias, name);
                foreach (var o in aliases.Values.Distinct())
                {
                    var ty = schema.ColumnType(o, name);
                    if (ty != null) return ty;
                }
                return null;
            }

            string CaseType(int a, int end)
            {
                var types = new List<string>();
                int s = -1;
                for (int i = a + 1; i <= end; i++)
                {
                    if ((t[i].Is("(") || t[i].Is("CASE")) && m[i] > i && i != end) { i = m[i]; continue; }
                    if (t[i].Is("WHEN") || t[i].Is("ELSE") || t[i].Is("END")) { if (s >= 0) types.Add(TypeOf(s, i)); s = -1; }
                    if (t[i].Is("THEN") || t[i].Is("ELSE")) s = i + 1;
                }
                if (types.Any(IsString) && !types.Any(x => x != null && !IsString(x))) return "nvarchar";
                return Promote(types.Where(x => !IsString(x)));
            }

            List<int[]> Args(int a, int b)
            {
                var res = new List<int[]>();
                int s = a;
                for (int i = a; i < b; i++)
                {
                    if ((t[i].Is("(") || t[i].Is("CASE")) && m[i] > i) { i = m[i]; continue; }
                    if (t[i].Is(",")) { res.Add(new[] { s, i }); s = i + 1; }
                }
                if (b > a) res.Add(new[] { s, b });
                return res;
            }

            string FunctionType(string name, int a, int b)
            {
                var args = Args(a, b);
                Func<int, string> arg = n => n < args.Count ? TypeOf(args[n][0], args[n][1]) : null;
                switch (name)
                {
                    case "CONVERT": return args.Count > 0 ? TypeName(t, args[0][0], args[0][1]) : null;
                    case "CAST":
                        for (int i = b - 1; i > a; i--) if (t[i].Is("AS")) return TypeName(t, i + 1, b);
                        return null;
                    case "ISNULL": case "IFNULL": case "COALESCE": case "NULLIF":
                        return Enumerable.Range(0, args.Count).Select(arg).FirstOrDefault(x => x != null);
                    case "SUM": case "AVG":
                        var ty = arg(0);
                        if (ty == "bit" || ty == "smallint") return "int";
                        // AVG of decimal(p,s) keeps scale s here, while SQL Server gives
                        // decimal(38, max(s,6)). So AVG over a decimal(10,2) column is
                        // decimal(38,2) here but decimal(38,6) there.
                        return ty != null && ty.StartsWith("decimal", StringComparison.Ordinal) ? "decimal(38," + DecimalPS(ty)[1] + ")" : ty;
                    case "MIN": case "MAX": case "ABS": case "ROUND": case "FLOOR": case "CEILING": return arg(0);
                    case "COUNT": case "LEN": case "CHARINDEX": case "YEAR": case "MONTH": case "DAY": return "int";
                    case "GETDATE": return "datetime";
                    case "SCOPE_IDENTITY": return "decimal(38,0)";
                    case "UPPER": case "LOWER": case "LTRIM": case "RTRIM": case "SUBSTRING": case "REPLACE": case "LEFT": case "RIGHT": case "NEWID":
                        return "nvarchar";
                }
                return null;
            }

            List<Item> SelectItems(int sel)
            {
                int i = sel + 1;
                if (i < t.Count && (t[i].Is("DISTINCT") || t[i].Is("ALL"))) i++;
                if (i < t.Count && t[i].Is("TOP")) i = t[i + 1].Is("(") ? m[i + 1] + 1 : i + 2;
                var items = new List<Item>();
                int s = i;
                for (; i <= t.Count; i++)
                {
                    bool end = i == t.Count || t[i].Is(")") || t[i].Is("FROM") || t[i].Is("WHERE") || t[i].Is("GROUP") || t[i].Is("ORDER")
                        || t[i].Is("UNION") || t[i].Is("INTO") || t[i].Is("HAVING") || t[i].Is("EXCEPT");
                    if (!end && (t[i].Is("(") || t[i].Is("CASE")) && m[i] > i) { i = m[i]; continue; }
                    if (end || t[i].Is(","))
                    {
                        if (i > s) items.Add(SelectItem(s, i));
                        s = i + 1;
                        if (end) break;
                    }
                }
                return items;
            }

            Item SelectItem(int s, int e)
            {
                var item = new Item();
                if (e - s >= 3 && t[e - 2].Is("AS")) { item.Alias = t[e - 1].Name; e -= 2; }
                else if (e - s >= 2 && (t[e - 1].IsName || t[e - 1].Kind == K.Str) && EndsOperand(e - 2) && !t[e - 2].Is(".")) { item.Alias = t[e - 1].Name; e -= 1; }
                else if (e - s >= 3 && t[s + 1].Is("=") && t[s].IsName) { item.Alias = t[s].Name; s += 2; }
                item.Star = t[e - 1].Is("*") && (e - s == 1 || t[e - 2].Is("."));
                item.ColumnRef = e - s == 1 && t[s].IsName || e - s == 3 && t[s + 1].Is(".") && t[e - 1].IsName;
                item.Type = item.Star ? null : TypeOf(s, e);
                return item;
            }

            // From the innermost call outwards: T-SQL functions into SQLite expressions.
            void Calls()
            {
                for (int i = t.Count - 1; i >= 0; i--)
                {
                    // last_insert_rowid() gives 0 before any insert on the connection, where SQL
                    // Server's @@IDENTITY and SCOPE_IDENTITY give NULL.
                    if (t[i].Kind == K.Param && t[i].Up == "@@IDENTITY") { t[i] = new Tok(K.Raw, "last_insert_rowid()", t[i].Space); continue; }
                    if (t[i].Kind != K.Word || i + 1 >= t.Count || !t[i + 1].Is("(")) continue;
                    int close = Close(i + 1);
                    var args = Args(i + 2, close);
                    string rep = null, tpl;
                    // CONVERT's third argument, the style, is ignored here, so a date format code
                    // has no effect, unlike in SQL Server.
                    if (t[i].Is("CONVERT") && args.Count >= 2)
                        rep = Cast(t, args[0][0], args[0][1], Emit(t, args[1][0], args[1][1]));
                    else if (t[i].Is("CAST"))
                    {
                        for (int j = close - 1; j > i + 2 && rep == null; j--)
                            if (t[j].Is("AS")) rep = Cast(t, j + 1, close, Emit(t, i + 2, j));
                    }
                    else if (Functions.TryGetValue(t[i].Up, out tpl))
                    {
                        // Arguments past those a template names are dropped, so CHARINDEX's third
                        // argument, the start position, is ignored here, unlike in SQL Server.
                        // GETDATE also stops at whole seconds, and NEWID yields lowercase hex,
                        // where SQL Server's uniqueidentifier prints in uppercase.
                        try { rep = string.Format(tpl, args.Select(x => (object)Emit(t, x[0], x[1])).ToArray()); }
                        catch (FormatException) { }
                    }
                    if (rep == null) continue;
                    var tok = new Tok(K.Raw, rep, t[i].Space);
                    t.RemoveRange(i, close - i + 1);
                    t.Insert(i, tok);
                    Match();
                }
            }

            // SELECT TOP n ... -> SELECT ... LIMIT n (at the end of that SELECT)
            void Top()
            {
                for (int i = 1; i < t.Count; i++)
                {
                    if (!t[i].Is("TOP") || !(t[i - 1].Is("SELECT") || t[i - 1].Is("DISTINCT") || t[i - 1].Is("ALL")) || i + 1 >= t.Count) continue;
                    int after = t[i + 1].Is("(") ? Close(i + 1) + 1 : i + 2;
                    string n = t[i + 1].Is("(") ? Emit(t, i + 2, after - 1) : t[i + 1].Text;
                    int e = after, depth = 0;
                    for (; e < t.Count; e++)
                    {
                        if (t[e].Is("(")) depth++;
                        else if (t[e].Is(")") && depth-- == 0) break;
                    }
                    t.Insert(e, new Tok(K.Raw, "LIMIT " + n, " "));
                    t.RemoveRange(i, after - i);
                }
            }

            // DELETE a FROM t1 x JOIN t2 a ... -> DELETE FROM t2 WHERE rowid IN (SELECT a.rowid FROM t1 x JOIN t2 a ...)
            void DeleteJoin()
            {
                if (Verb != "DELETE" || t.Count < 3 || t[1].Is("FROM")) return;
                if (!t[2].Is("FROM")) { t.Insert(1, new Tok(K.Word, "FROM", " ")); return; }
                string obj;
                if (!aliases.TryGetValue(t[1].Name, out obj)) obj = t[1].Name;
                string sql = "DELETE FROM [" + obj + "] WHERE rowid IN (SELECT " + t[1].Text + ".rowid " + Emit(t, 2, t.Count) + ")";
                t.Clear();
                t.Add(new Tok(K.Raw, sql, ""));
            }

            // CREATE TABLE: IDENTITY keys, NVARCHAR(MAX), DEFAULT functions, case-insensitive text as in SQL Server's CI collation.
            void CreateTable()
            {
                int open = t.FindIndex(x => x.Is("("));
                if (open < 0) return;
                int close = Close(open);
                t.RemoveRange(close + 1, t.Count - close - 1);
                var defs = new List<int[]>();
                int s = open + 1, depth = 0;
                for (int i = open + 1; i <= close; i++)
                {
                    if (t[i].Is("(")) depth++;
                    else if (t[i].Is(")") && depth-- == 0 || depth == 0 && t[i].Is(",")) { defs.Add(new[] { s, i }); s = i + 1; }
                }
                defs.Reverse();
                foreach (var d in defs)
                {
                    int a = d[0], b = d[1];
                    bool identity = t.Skip(a).Take(b - a).Any(x => x.Is("IDENTITY"));
                    for (int i = b - 1; i >= a; i--)
                    {
                        if (t[i].Is("MAX")) t[i] = new Tok(K.Num, "-1", t[i].Space);
                        if (t[i].Is("CLUSTERED") || t[i].Is("NONCLUSTERED")) { t.RemoveAt(i); b--; }
                        else if (t[i].Is("DEFAULT") && t[i + 1].Kind == K.Raw) t[i + 1].Text = "(" + t[i + 1].Text + ")";
                        else if (t[i].Is("KEY") && identity) { t.Insert(i + 1, new Tok(K.Word, "AUTOINCREMENT", " ")); b++; }
                        else if (t[i].Is("IDENTITY"))
                        {
                            // IDENTITY's seed and increment are discarded: the column becomes
                            // INTEGER with AUTOINCREMENT after its KEY, which counts from 1 by 1
                            // whatever IDENTITY(100,5) asked for.
                            int n = i + 1 < b && t[i + 1].Is("(") ? Close(i + 1) - i + 1 : 1;
                            t.RemoveRange(i, n);
                            b -= n;
                            t[a + 1] = new Tok(K.Word, "INTEGER", " ");
                        }
                    }
                    // SQLite's NOCASE folds only ASCII letters, so Ş and ş still differ here,
                    // where a case-insensitive SQL Server collation treats them as equal.
                    if (t[a].IsName && IsString(TypeName(t, a + 1, b)) && !t.Skip(a).Take(b - a).Any(x => x.Is("COLLATE")))
                        t.Insert(b, new Tok(K.Raw, "COLLATE NOCASE", " "));
                }
            }
        }
    }
}
