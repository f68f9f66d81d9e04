// The game-server stand-in (not the real game server): the game's config tables, read straight from the CSVs
// the client ships, in the shape ConfigFile.DoLoadFile reads: row 0 the member names (m_Id, ...), row 1 the
// column count in its first cell, data from row 2. A cell holding an item is "type|id|num" (a fourth value is a
// weight or a random range), a list of them is joined with "||", a list of lists with "|||".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace GameServer
{
    /// <summary>An item cell: type, id, number and the optional fourth value.</summary>
    public readonly struct CfgItem
    {
        public readonly int Type;
        public readonly int Id;
        public readonly long Num;
        public readonly int Extra;

        public CfgItem(int type, int id, long num, int extra = 0)
        {
            Type = type; Id = id; Num = num; Extra = extra;
        }

        public static CfgItem Parse(string cell)
        {
            string[] p = cell.Split('|');
            return new CfgItem(int.Parse(p[0], CultureInfo.InvariantCulture), int.Parse(p[1], CultureInfo.InvariantCulture),
                long.Parse(p[2], CultureInfo.InvariantCulture), p.Length > 3 ? int.Parse(p[3], CultureInfo.InvariantCulture) : 0);
        }

    }

    /// <summary>One row, its cells by column name.</summary>
    public sealed class CfgRow
    {
        private readonly Dictionary<string, string> cells;

        internal CfgRow(Dictionary<string, string> cells)
        {
            this.cells = cells;
            Id = Int("m_Id");
        }

        public int Id { get; }

        public string Str(string column) => cells.TryGetValue(column, out string v) ? v : "";

        public bool Has(string column) => Str(column).Length > 0 && Str(column) != "-1";

        public int Int(string column, int fallback = 0) =>
            int.TryParse(Str(column), NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : fallback;

        public long Long(string column, long fallback = 0) =>
            long.TryParse(Str(column), NumberStyles.Integer, CultureInfo.InvariantCulture, out long v) ? v : fallback;

        public float Float(string column, float fallback = 0) =>
            float.TryParse(Str(column), NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : fallback;

        /// <summary>The cell as one item, or null when empty, "-1" or malformed.</summary>
        public CfgItem? Item(string column)
        {
            try { return Has(column) ? CfgItem.Parse(Str(column)) : (CfgItem?)null; }
            catch (FormatException) { return null; }
            catch (IndexOutOfRangeException) { return null; }
        }

        /// <summary>The cell as a "||"-joined list of items.</summary>
        public List<CfgItem> Items(string column) => Split(Str(column), "||").Select(CfgItem.Parse).ToList();

        /// <summary>The cell as a "|||"-joined list of "||"-joined groups (e.g. upgrade costs: money||cards per level).</summary>
        public List<List<CfgItem>> Groups(string column) =>
            Split(Str(column), "|||").Select(g => Split(g, "||").Select(CfgItem.Parse).ToList()).ToList();

        private static IEnumerable<string> Split(string value, string separator) =>
            value.Split(new[] { separator }, StringSplitOptions.RemoveEmptyEntries);
    }

    /// <summary>One table: rows by m_Id.</summary>
    public sealed class CfgTable
    {
        public static readonly CfgTable Empty = new CfgTable(new List<CfgRow>());
        private readonly Dictionary<int, CfgRow> byId = new Dictionary<int, CfgRow>();

        internal CfgTable(List<CfgRow> rows)
        {
            Rows = rows;
            foreach (CfgRow row in rows) byId[row.Id] = row;
        }

        public List<CfgRow> Rows { get; }

        public CfgRow this[int id] => byId.TryGetValue(id, out CfgRow row) ? row : null;

        /// <summary>As ConfigTable.FindByTier: among matching rows, the highest tier not above the given one, else the lowest.</summary>
        public CfgRow ByTier(int tier, Func<CfgRow, bool> match = null)
        {
            var rows = Rows.Where(r => match == null || match(r)).ToList();
            return rows.Where(r => r.Int("m_Tier") <= tier).OrderByDescending(r => r.Int("m_Tier")).FirstOrDefault()
                ?? rows.OrderBy(r => r.Int("m_Tier")).FirstOrDefault();
        }
    }

    /// <summary>The tables, each read on first use.</summary>
    public sealed class Tables
    {
        private readonly string folder;
        private readonly Action<string> log;
        private readonly Dictionary<string, CfgTable> loaded = new Dictionary<string, CfgTable>();

        public Tables(string folder, Action<string> log)
        {
            this.folder = folder;
            this.log = log;
        }

        public CfgTable this[string name]
        {
            get
            {
                if (!loaded.TryGetValue(name, out CfgTable table))
                {
                    table = Read(name);
                    loaded[name] = table;
                }
                return table;
            }
        }

        private CfgTable Read(string name)
        {
            string path = Path.Combine(folder ?? "", name + ".csv");
            if (!File.Exists(path))
            {
                log("no config table " + path);
                return CfgTable.Empty;
            }
            string[] lines = File.ReadAllLines(path).Select(l => l.TrimEnd('\r')).Where(l => l.Trim().Length > 0).ToArray();
            if (lines.Length < 2) return CfgTable.Empty;
            string[] names = lines[0].Split(',').Select(n => n.Trim()).ToArray();
            int columns = int.TryParse(lines[1].Split(',')[0], out int max) ? Math.Min(max, names.Length) : names.Length;
            var rows = new List<CfgRow>();
            for (int i = 2; i < lines.Length; i++)
            {
                string[] cells = lines[i].Split(',');
                var dict = new Dictionary<string, string>();
                for (int c = 0; c < columns && c < cells.Length; c++)
                    if (names[c].Length > 0) dict[names[c]] = cells[c].Trim();
                rows.Add(new CfgRow(dict));
            }
            return new CfgTable(rows);
        }
    }
}
