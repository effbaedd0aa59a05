using System;
using System.IO;
using TorsaRen.Stubs;

namespace TorsaRen.Tests
{
    /// <summary>
    /// A new, empty SQL Server stand-in database in a temporary file.
    /// </summary>
    public static class TestDb
    {
        public static SqlServerStubProvider NewProvider()
        {
            return new SqlServerStubProvider(Path.Combine(Path.GetTempPath(), "torsaren-" + Guid.NewGuid().ToString("N") + ".db"));
        }
    }
}
