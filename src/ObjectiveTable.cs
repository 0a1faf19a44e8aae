/*
 * Reads an objective table (csv in Resources) whose first five columns are id, objectiveType,
 * time, displayType and neededPoints, and fills the common ObjectiveData fields from a row.
 */
using System.Collections.Generic;
using ObleDor.Core.Data;
using ObleDor.Core.IO;

public static class ObjectiveTable
{
    /// <summary>
    /// The rows below the header row, each with one cell per header column.
    /// </summary>
    public static List<string[]> Read(string resourcePath, string[] header)
    {
        List<string[]> rows = new List<string[]>();
        string text;
        string[,] data;
        if (!FileIO.GetTextFromResources(resourcePath, out text) || !CSVReader.Read(text, out data))
        {
            return rows;
        }

        int headerIndex = CSVReader.FindHeaderIndex(data, header);
        if (headerIndex < 0)
        {
            return rows;
        }

        for (int y = headerIndex + 1; y < data.GetLength(1); y++)
        {
            string[] row = new string[header.Length];
            for (int x = 0; x < header.Length; x++)
            {
                row[x] = (data[x, y] ?? string.Empty).Trim();
            }
            rows.Add(row);
        }
        return rows;
    }

    public static T Fill<T>(T objective, string[] row) where T : ObjectiveData
    {
        objective.id = int.Parse(row[0]);
        objective.objectiveType = ObjectiveUtil.GetObjectiveType(row[1]);
        objective.time = ObjectiveUtil.GetObjectiveTime(row[2]);
        objective.pointsDisplayType = ObjectiveUtil.GetObjectiveDisplayType(row[3]);
        objective.neededPoints = int.Parse(row[4]);
        return objective;
    }
}
