/*
 * Reads a table file into rows of cells and parses those cells for the generated row classes. Read
 * pads each row to the header's width, Load builds a dictionary keyed by trimmed id, and Find
 * looks up that dictionary. The To* helpers parse with the invariant culture and log instead of
 * throwing: a bad int or float becomes 0, and a bad entry in a float list becomes NaN.
 */
namespace Google2u
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using UnityEngine;

    /// <summary>
    /// Reads the tables shipped as Resources/Tables/<name>.tsv (first line the column names, then
    /// one row a line: the id, then the cells in constructor order) and parses cells as the
    /// generated rows do.
    /// </summary>
    public static class Google2uData
    {
        public static List<string[]> Read(string table)
        {
            List<string[]> rows = new List<string[]>();
            string path = Path.Combine(AppContext.BaseDirectory, "Resources", "Tables", table + ".tsv");
            if (!File.Exists(path))
            {
                // A missing file gives no rows, so every GetRow on that table answers null.
                Debug.LogError("Missing table: " + path);
                return rows;
            }
            string[] lines = File.ReadAllLines(path);
            // The header line sets the width, and only its column count is used, never its names.
            int columns = lines.Length > 0 ? lines[0].Split('\t').Length : 0;
            for (int i = 1; i < lines.Length; i++)
            {
                string line = lines[i].TrimEnd('\r', '\n');
                // Lines that are empty or only whitespace are skipped, not turned into rows.
                if (line.Trim().Length == 0) continue;
                string[] cells = line.Split('\t');
                // Short rows are padded so constructors can index every column: with four header
                // columns, "A\t1" becomes ["A","1","",""].
                if (cells.Length < columns) Array.Resize(ref cells, columns);
                for (int c = 0; c < cells.Length; c++)
                {
                    // Array.Resize leaves the new slots null, and they are set to empty so the
                    // constructors' Trim calls do not fail.
                    if (cells[c] == null) cells[c] = string.Empty;
                }
                rows.Add(cells);
            }
            return rows;
        }

        /// <summary>Builds one row per line, keyed by its id (the first cell).</summary>
        public static Dictionary<string, T> Load<T>(string table, Func<string[], T> make)
        {
            Dictionary<string, T> dic = new Dictionary<string, T>();
            foreach (string[] cells in Read(table))
            {
                // Ids are trimmed, and a repeated id replaces the earlier row.
                dic[cells[0].Trim()] = make(cells);
            }
            return dic;
        }

        public static T Find<T>(Dictionary<string, T> rows, string id) where T : class
        {
            T row = null;
            // A null id answers null instead of reaching TryGetValue, which would throw on a null
            // key.
            if (id != null) rows.TryGetValue(id, out row);
            return row;
        }

        public static int ToInt(string cell, string column)
        {
            int temp;
            // NumberStyles.Any also accepts signs, spaces and thousands separators, so "1,000"
            // parses as 1000 in a single cell; in list cells the commas are split first.
            if (int.TryParse(cell, NumberStyles.Any, CultureInfo.InvariantCulture, out temp)) return temp;
            Debug.LogError("Failed To Convert " + column + " string: " + cell + " to int");
            // After the error is logged, a bad cell reads as 0, the same as a real zero.
            return 0;
        }

        public static float ToFloat(string cell, string column)
        {
            float temp;
            if (float.TryParse(cell, NumberStyles.Any, CultureInfo.InvariantCulture, out temp)) return temp;
            Debug.LogError("Failed To Convert " + column + " string: " + cell + " to float");
            return 0f;
        }

        public static List<string> ToStringList(string cell)
        {
            List<string> list = new List<string>();
            // Empty entries are dropped, so "a,,b" gives two items and an empty cell gives an
            // empty list; an entry of spaces only survives as "".
            foreach (string s in cell.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
            {
                list.Add(s.Trim());
            }
            return list;
        }

        public static List<int> ToIntList(string cell, string column)
        {
            List<int> list = new List<int>();
            foreach (string s in cell.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
            {
                list.Add(ToInt(s, column));
            }
            return list;
        }

        public static List<float> ToFloatList(string cell, string column)
        {
            List<float> list = new List<float>();
            foreach (string s in cell.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
            {
                float temp;
                if (float.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out temp))
                {
                    list.Add(temp);
                }
                else
                {
                    // NaN keeps the failed entry's position and marks it apart from a real 0.
                    list.Add(float.NaN);
                    Debug.LogError("Failed To Convert " + column + " string: " + s + " to float");
                }
            }
            return list;
        }
    }
}
