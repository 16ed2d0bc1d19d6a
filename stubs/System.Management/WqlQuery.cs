// Stand-in for Windows WMI (System.Management), written for this project; it answers WMI
// queries from Linux machine data. This file reads the small WQL subset the callers use:
// SELECT ... FROM Win32_X [WHERE a = 'b' AND c = 3 AND d LIKE 'e%'].
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace System.Management
{
    internal sealed class WqlQuery
    {
        private sealed class Condition
        {
            public string Property;
            public string Operator; // "=", "<>" or "LIKE"
            public string Value;
        }

        private static readonly Regex SelectPattern = new Regex(
            @"^\s*SELECT\s+.+?\s+FROM\s+(\w+)\s*(?:WHERE\s+(.+?))?\s*$",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);

        private static readonly Regex ConditionPattern = new Regex(
            @"^\s*(\w+)\s*(=|<>|!=|\s+LIKE\s+)\s*(?:'([^']*)'|""([^""]*)""|(\S+))\s*$",
            RegexOptions.IgnoreCase);

        private readonly List<Condition> conditions = new List<Condition>();

        public string ClassName { get; private set; }

        public static WqlQuery Parse(string text)
        {
            Match m = SelectPattern.Match(text ?? "");
            if (!m.Success)
                throw new ManagementException("Invalid query");

            WqlQuery query = new WqlQuery();
            query.ClassName = m.Groups[1].Value;
            if (m.Groups[2].Success)
            {
                if (Regex.IsMatch(m.Groups[2].Value, @"\s+OR\s+", RegexOptions.IgnoreCase))
                    throw new ManagementException("Invalid query (OR is not supported by this stand-in)");

                foreach (string part in Regex.Split(m.Groups[2].Value, @"\s+AND\s+", RegexOptions.IgnoreCase))
                {
                    Match c = ConditionPattern.Match(part);
                    if (!c.Success)
                        throw new ManagementException("Invalid query");
                    string op = c.Groups[2].Value.Trim().ToUpperInvariant();
                    query.conditions.Add(new Condition
                    {
                        Property = c.Groups[1].Value,
                        Operator = op == "!=" ? "<>" : op,
                        Value = c.Groups[3].Success ? c.Groups[3].Value
                              : c.Groups[4].Success ? c.Groups[4].Value
                              : c.Groups[5].Value,
                    });
                }
            }
            return query;
        }

        public bool Matches(Dictionary<string, object> row)
        {
            foreach (Condition c in conditions)
            {
                string actual = null;
                foreach (KeyValuePair<string, object> kv in row)
                {
                    if (string.Equals(kv.Key, c.Property, StringComparison.OrdinalIgnoreCase))
                        actual = Convert.ToString(kv.Value) ?? "";
                }
                if (actual == null)
                    throw new ManagementException("Invalid query (unknown property " + c.Property + ")");

                bool ok;
                if (c.Operator == "LIKE")
                {
                    string pattern = "^" + Regex.Escape(c.Value).Replace("%", ".*").Replace("_", ".") + "$";
                    ok = Regex.IsMatch(actual, pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline);
                }
                else
                {
                    ok = string.Equals(actual, c.Value, StringComparison.OrdinalIgnoreCase);
                    if (c.Operator == "<>")
                        ok = !ok;
                }
                if (!ok)
                    return false;
            }
            return true;
        }
    }
}
