// Stand-in for an Entity Framework 6 provider for PostgreSQL, which no registry serves here.
// EF6's own SQL Server generator writes each command; this provider rewrites that T-SQL for
// PostgreSQL and hands it to Npgsql. It creates the database and its tables from the model.
// Only what this application's queries and commands need is rewritten.
using System;
using System.Data;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.SqlServer;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Npgsql;

namespace AlneRio.Stubs
{
    public class PostgresServices : DbProviderServices
    {
        public static readonly PostgresServices Instance = new PostgresServices();

        private static readonly Regex Token = new Regex(@"N?'(?:[^']|'')*'|\[([^\]]*)\]");

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            DbCommand sqlServer = SqlProviderServices.Instance.CreateCommandDefinition(providerManifest, commandTree).CreateCommand();
            var command = new NpgsqlCommand(ToPostgres(sqlServer.CommandText));
            foreach (DbParameter parameter in sqlServer.Parameters)
            {
                command.Parameters.Add(new NpgsqlParameter { ParameterName = parameter.ParameterName, DbType = parameter.DbType, Direction = parameter.Direction, IsNullable = parameter.IsNullable, Value = parameter.Value });
            }
            return CreateCommandDefinition(command);
        }

        protected override void SetDbParameterValue(DbParameter parameter, TypeUsage parameterType, object value)
        {
            parameter.Value = value ?? DBNull.Value;
        }

        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            // The token is fixed and the connection is not read, unlike the Npgsql provider for
            // EF6, which takes it from the server's version.
            return "2008";
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            // Any token gives EF6's SQL Server 2008 manifest, not a PostgreSQL one, so the model
            // maps to SQL Server store type names such as nvarchar and datetime, which ColumnType
            // and ToPostgres then translate.
            return SqlProviderServices.Instance.GetProviderManifest("2008");
        }

        /// <summary>
        /// Turns the T-SQL that EF6 writes into PostgreSQL: names lower-cased and double-quoted,
        /// TOP into LIMIT, APPLY into LATERAL joins, the identity read-back into RETURNING.
        /// </summary>
        private static string ToPostgres(string sql)
        {
            sql = Token.Replace(sql.Replace("[dbo].", ""), m => m.Groups[1].Success ? Quote(m.Groups[1].Value) : m.Value.TrimStart('N'));
            sql = Regex.Replace(sql, @"^INSERT ", "INSERT INTO ");
            sql = Regex.Replace(sql, @"\s+SELECT (""\w+"")\s+FROM .*\s+WHERE @@ROWCOUNT > 0 AND .* = scope_identity\(\)", " RETURNING $1");
            sql = Regex.Replace(sql, @"\bAS nvarchar\(max\)", "AS text");
            sql = sql.Replace("CROSS APPLY", "CROSS JOIN LATERAL");
            for (Match top; (top = Regex.Match(sql, @"TOP \((\d+)\) ", RegexOptions.RightToLeft)).Success;)
            {
                sql = sql.Remove(top.Index, top.Length);
                sql = sql.Insert(ScopeEnd(sql, top.Index), " LIMIT " + top.Groups[1].Value);
            }
            for (int apply; (apply = sql.IndexOf("OUTER APPLY")) >= 0;)
            {
                int open = sql.IndexOf('(', apply);
                Match alias = new Regex(@"\s*AS ""\w+""").Match(sql, ScopeEnd(sql, open + 1) + 1);
                sql = sql.Insert(alias.Index + alias.Length, " ON TRUE").Remove(apply, 11).Insert(apply, "LEFT JOIN LATERAL");
            }
            return sql;
        }

        // The index of the parenthesis that closes the scope in which start stands, or the end.
        private static int ScopeEnd(string sql, int start)
        {
            int depth = 0;
            for (int i = start; i < sql.Length; i++)
            {
                if (sql[i] == '(')
                {
                    depth++;
                }
                else if (sql[i] == ')' && depth-- == 0)
                {
                    return i;
                }
            }
            return sql.Length;
        }

        protected override bool DbDatabaseExists(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            using (NpgsqlConnection server = Server(connection))
            {
                var command = new NpgsqlCommand("SELECT count(*) FROM pg_database WHERE datname = @name", server);
                command.Parameters.AddWithValue("name", connection.Database);
                return (long)command.ExecuteScalar() > 0;
            }
        }

        protected override void DbCreateDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            if (!DbDatabaseExists(connection, commandTimeout, storeItemCollection))
            {
                using (NpgsqlConnection server = Server(connection))
                {
                    new NpgsqlCommand("CREATE DATABASE \"" + connection.Database + "\"", server).ExecuteNonQuery();
                }
            }
            connection.Open();
            try
            {
                // EF6 joins strings with +, as T-SQL does.
                string concat = "CREATE OPERATOR + (LEFTARG = text, RIGHTARG = text, FUNCTION = textcat);\n";
                new NpgsqlCommand(concat + DbCreateDatabaseScript("2008", storeItemCollection), (NpgsqlConnection)connection).ExecuteNonQuery();
            }
            finally
            {
                connection.Close();
            }
        }

        protected override string DbCreateDatabaseScript(string providerManifestToken, StoreItemCollection storeItemCollection)
        {
            var script = new StringBuilder();
            foreach (EntitySet set in storeItemCollection.GetItems<EntityContainer>().SelectMany(c => c.BaseEntitySets.OfType<EntitySet>()))
            {
                var columns = set.ElementType.Properties.Select(p => Quote(p.Name) + " " + ColumnType(p));
                var keys = set.ElementType.KeyMembers.Select(k => Quote(k.Name));
                script.AppendFormat("CREATE TABLE {0} ({1}, PRIMARY KEY ({2}));\n", Quote(set.Table ?? set.Name), string.Join(", ", columns), string.Join(", ", keys));
            }
            return script.ToString();
        }

        private static string ColumnType(EdmProperty property)
        {
            string name = property.TypeUsage.EdmType.Name;
            string type = name == "int" ? "integer" : name == "datetime" ? "timestamp" : name.Contains("binary") ? "bytea" : name.Contains("char") ? "text" : name;
            if (property.IsStoreGeneratedIdentity)
            {
                type += " GENERATED BY DEFAULT AS IDENTITY";
            }
            return type + (property.Nullable ? "" : " NOT NULL");
        }

        private static string Quote(string name)
        {
            return "\"" + name.ToLowerInvariant() + "\"";
        }

        // An open connection to the server's own database, for creating this one.
        private static NpgsqlConnection Server(DbConnection connection)
        {
            var builder = new NpgsqlConnectionStringBuilder(connection.ConnectionString) { Database = "postgres", Pooling = false };
            var server = new NpgsqlConnection(builder.ConnectionString);
            server.Open();
            return server;
        }
    }
}
