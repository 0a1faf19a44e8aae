/*
 * The base of the mission and achievement lists: a table (csv in Resources) whose first five
 * columns are id, objectiveType, time, displayType and neededPoints, read once into objectives
 * that are looked up by id.
 */
using System.Collections.Generic;
using ObleDor.Core.Data;
using ObleDor.Core.IO;

public abstract class ObjectiveTable<TList, TData> : IObjectiveList
    where TList : ObjectiveTable<TList, TData>, new()
    where TData : ObjectiveData, new()
{
    private static TList instance;
    protected readonly List<TData> objectives = new List<TData>();

    public static TList Instance
    {
        get
        {
            if (null == instance)
            {
                Load();
            }
            return instance;
        }
    }

    public static void Load()
    {
        if (null != instance)
        {
            return;
        }

        instance = new TList();
        foreach (string[] row in Read(instance.ResourcePath, instance.Header))
        {
            TData objective = new TData();
            objective.id = int.Parse(row[0]);
            objective.objectiveType = ObjectiveUtil.GetObjectiveType(row[1]);
            objective.time = ObjectiveUtil.GetObjectiveTime(row[2]);
            objective.pointsDisplayType = ObjectiveUtil.GetObjectiveDisplayType(row[3]);
            objective.neededPoints = int.Parse(row[4]);
            instance.FillRest(objective, row);
            instance.objectives.Add(objective);
        }
    }

    protected abstract string ResourcePath { get; }
    protected abstract string[] Header { get; }

    /// <summary>
    /// Fills the fields of the columns after the first five.
    /// </summary>
    protected abstract void FillRest(TData objective, string[] row);

    public bool GetObjective(int objectiveID, out ObjectiveData objectiveData)
    {
        objectiveData = objectives.Find(o => o.id == objectiveID);
        return null != objectiveData;
    }

    /// <summary>
    /// The rows below the header row, each with one cell per header column.
    /// </summary>
    private static List<string[]> Read(string resourcePath, string[] header)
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
}
