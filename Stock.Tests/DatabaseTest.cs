using Example;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Stock.Tests
{
    /// <summary>
    /// Each test starts on a fresh database, set up as the example sets it up.
    /// </summary>
    public abstract class DatabaseTest
    {
        protected DatabaseTest()
        {
            Program.SetUpDatabase();
        }

        protected static object Get(object row, string name)
        {
            return row.GetType().GetProperty(name).GetValue(row);
        }
    }
}
