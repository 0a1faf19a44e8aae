/*
 * Checks that reading CSV text keeps a comma inside a quoted field as part of its value, and that
 * the header search returns the index of the row that holds all the given column names.
 */
using ObleDor.Core.Data;
using Xunit;

public class DataTests
{
    [Fact]
    public void CsvKeepsCommasInsideQuotedFields()
    {
        Assert.True(CSVReader.Read("id,title\n1,\"Fly, then land\"\n2,Glide\n", out string[,] table));
        Assert.Equal("Fly, then land", table[1, 1]);
        Assert.Equal(0, CSVReader.FindHeaderIndex(table, new[] { "id", "title" }));

        // a shorter row before the header doesn't stop the search
        Assert.True(CSVReader.Read("id\nid,title\n1,Glide\n", out table));
        Assert.Equal(1, CSVReader.FindHeaderIndex(table, new[] { "id", "title" }));
    }
}
