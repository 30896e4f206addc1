/*
 * Mock database whose connection string Unity sets twice: first through the marked constructor,
 * then through the injection method.
 */
using Microsoft.Practices.Unity;

namespace UnityIssue1
{
    public class MockDatabase : IMockDatabaseContract
    {
        public string ConnectionString { get; set; }

        [InjectionConstructor]
        public MockDatabase(string connectionString)
        {
            ConnectionString = connectionString;
        }

        /// <summary>
        /// Unity calls this after construction, so its value replaces the constructor's.
        /// </summary>
        [InjectionMethod]
        public void Initialize(string connectionString, string credentials)
        {
            ConnectionString = connectionString;
        }
    }
}
