/*
 * Contract for mock databases that expose a settable connection string.
 */
namespace UnityIssue1
{
    public interface IMockDatabaseContract
    {
        string ConnectionString { get; set; }
    }
}
