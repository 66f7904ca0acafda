// Stand-in wiring for the Entity Framework 6 provider for PostgreSQL in PostgresServices.cs.
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Infrastructure.Interception;
using Npgsql;
using NpgsqlTypes;

namespace AlneRio.Stubs
{
    public class PostgresConfiguration : DbConfiguration
    {
        public PostgresConfiguration()
        {
            SetProviderFactory("Npgsql", NpgsqlFactory.Instance);
            SetProviderServices("Npgsql", PostgresServices.Instance);
            AddInterceptor(new UntypedStrings());
        }

        /// <summary>
        /// Raw SQL passes dates as strings, which SQL Server converts; PostgreSQL refuses a text
        /// value for a timestamp column, so string values go untyped and PostgreSQL converts them.
        /// </summary>
        private class UntypedStrings : DbCommandInterceptor
        {
            public override void NonQueryExecuting(DbCommand command, DbCommandInterceptionContext<int> interceptionContext)
            {
                foreach (NpgsqlParameter parameter in command.Parameters)
                {
                    if (parameter.Value is string)
                    {
                        parameter.NpgsqlDbType = NpgsqlDbType.Unknown;
                    }
                }
            }
        }
    }
}
