/*
 * Parses CSV text into a string[column, row] table and provides helpers to print it and to find
 * the row matching a header. Read makes two passes over the lines: the first counts non-blank rows
 * and the widest row, and the second fills the table. FindHeaderIndex takes its width from
 * GetUpperBound(0), which for a Read table equals the parsed column count because Read allocates
 * one extra column.
 */
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using ObleDor.Core.Debug;

namespace ObleDor.Core.Data
{
    public static class CSVReader
    {
        /// <summary>
        /// Splits on a comma only when an even number of quote characters follows it to the end of
        /// the line, so commas inside a quoted field are kept.
        /// </summary>
        private const string SPLIT_EXPRESSION = ",(?=(?:[^\"]*\"[^\"]*\")*(?![^\"]*\"))";
        /// <summary>
        /// The two-character breaks are listed first, so a carriage return plus line feed is split
        /// once instead of leaving an empty piece between them.
        /// </summary>
        private const string LINE_SPLIT_EXPRESSION = @"\r\n|\n\r|\n|\r";
        private const string QUOTE = "\"";

        public static bool Read(string text, out string[,] output)
        {
            if (string.IsNullOrEmpty(text))
            {
                Debugger.LogError("No text");
                output = null;
                return false;
            }

            var lines = Regex.Split(text, LINE_SPLIT_EXPRESSION);

            if (0 == lines.Length)
            {
                Debugger.LogError("No lines");
                output = null;
                return false;
            }

            var width = 0;
            var height = 0;

            // Get dimensions of csv
            for (var y = 0; y < lines.Length; y++)
            {
                // Lines made only of commas count as blank and are skipped in both passes, which
                // keeps the row indices of the two passes aligned.
                if (string.IsNullOrEmpty(lines[y].Replace(",", string.Empty)))
                {
                    continue;
                }

                height++;
                var row = Regex.Split(lines[y], SPLIT_EXPRESSION);
                width = Mathf.Max(row.Length, width);
            }

            if (0 == width)
            {
                Debugger.LogError("No width");
                output = null;
                return false;
            }

            // Rows shorter than the widest leave null cells. For example, the lines a,"b,c" and
            // 1,2 give width 2 and height 2, allocated as [3, 2].
            output = new string[width + 1, height];

            // Create array of data from csv
            var rowIndex = 0;
            for (var y = 0; y < lines.Length; y++)
            {
                if (string.IsNullOrEmpty(lines[y].Replace(",", string.Empty)))
                {
                    continue;
                }

                var row = Regex.Split(lines[y], SPLIT_EXPRESSION);
                for (var x = 0; x < row.Length; x++)
                {
                    var column = row[x];

                    // contains a comma or quote
                    if (column.StartsWith(QUOTE) && column.EndsWith(QUOTE))
                    {
                        column = column.Substring(1, column.Length - 2);
                    }

                    output[x, rowIndex] = column;
                }

                rowIndex++;
            }

            return true;
        }

        /// <summary>
        /// Builds one text line per row with cells separated by a vertical bar and logs it through
        /// Debugger.
        /// </summary>
        public static void DebugOutput(string[,] data)
        {
            var sb = new StringBuilder();
            var height = data.GetLength(1);
            var width = data.GetUpperBound(0);
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    sb.Append(data[x, y]);
                    sb.Append(" | ");
                }
                sb.Append("\n");
            }

            Debugger.Log(sb);
        }

        /// <summary>
        /// Returns the first row whose first width cells equal header exactly, or -1 with an error
        /// logged when the lengths differ or no row matches. For example, a 3-column Read table has
        /// GetUpperBound(0) of 3, so header needs 3 entries.
        /// </summary>
        public static int FindHeaderIndex(string[,] data, string[] header)
        {
            var height = data.GetLength(1);
            var width = data.GetUpperBound(0);

            if (width != header.Length)
            {
                Debugger.LogError("Incorrect columns width");
                return -1;
            }

            for (int y = 0; y < height; y++)
            {
                var isMatch = true;
                for (int x = 0; x < width; x++)
                {
                    if (data[x, y] != header[x])
                    {
                        isMatch = false;
                        break;
                    }
                }

                if (isMatch)
                {
                    return y;
                }
            }

            Debugger.LogError("Could not find header");
            return -1;
        }
    }
}
