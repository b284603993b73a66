// Replaces the missing framework class Dot.StreamObject.StreamContext.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using Ixlelin.Framework.Util;
using Npgsql;

namespace Dot.StreamObject
{
    /// <summary>
    /// One database of the connectionStrings, by name. Writeable opens a transaction that Commit and
    /// RollBack end and renew; otherwise each call takes a pooled connection only while it runs.
    /// </summary>
    public class StreamContext
    {
        private static readonly Dictionary<string, List<string>> _Keys = new Dictionary<string, List<string>>();
        private readonly string _ConnectionString;
        private NpgsqlConnection _Connection;
        private NpgsqlTransaction _Transaction;
        private bool _Writeable;

        /// <summary>Values of statements built by ZZQLite, bound by QueryRows where the statement names them.</summary>
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        public StreamContext(string dbName)
        {
            _ConnectionString = ConfigurationManager.ConnectionStrings[dbName ?? ""]?.ConnectionString;
        }

        public bool Writeable
        {
            get { return _Writeable; }
            set
            {
                _Writeable = value;
                if (value && _Transaction == null)
                {
                    _Connection = new NpgsqlConnection(_ConnectionString);
                    _Connection.Open();
                    _Transaction = _Connection.BeginTransaction();
                }
            }
        }

        public void Commit()
        {
            _Transaction?.Commit();
            if (_Transaction != null)
                _Transaction = _Connection.BeginTransaction();
        }

        public void RollBack()
        {
            _Transaction?.Rollback();
            if (_Transaction != null)
                _Transaction = _Connection.BeginTransaction();
        }

        /// <summary>Rolls back what is not committed and frees the connection.</summary>
        public void Close()
        {
            _Transaction?.Dispose();
            _Connection?.Dispose();
            _Transaction = null;
            _Connection = null;
            _Writeable = false;
        }

        public EntityObject RetrieveEntity(CriteriaRetrieve criteria)
        {
            return RetrieveEntitys(criteria).FirstOrDefault();
        }

        /// <summary>Loads the row with the entity's key into it; null when there is none.</summary>
        public EntityObject RetrieveEntity(EntityObject entity)
        {
            string table = EntityObject.TableOf(entity.GetType());
            List<string> keys = Keys(table);
            return Run(command =>
            {
                command.CommandText = "SELECT * FROM " + Condition.Column(table) + " WHERE " + KeyClause(command, entity, keys);
                using (IDataReader reader = command.ExecuteReader())
                {
                    if (!reader.Read())
                        return null;
                    Fill(entity, reader);
                    return entity;
                }
            });
        }

        public List<EntityObject> RetrieveEntitys(CriteriaRetrieve criteria)
        {
            return Run(command =>
            {
                criteria.Build(command);
                List<EntityObject> entitys = new List<EntityObject>();
                using (IDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        EntityObject entity = (EntityObject)Activator.CreateInstance(criteria.EntityType);
                        Fill(entity, reader);
                        entitys.Add(entity);
                    }
                }
                return entitys;
            });
        }

        public List<T> RetrieveEntitys<T>(CriteriaRetrieve criteria) where T : EntityObject
        {
            return RetrieveEntitys(criteria).Cast<T>().ToList();
        }

        /// <summary>Updates a Verified entity by its key and inserts any other.</summary>
        public void SaveChanges(EntityObject entity)
        {
            string table = EntityObject.TableOf(entity.GetType());
            List<string> keys = Keys(table);
            var columns = EntityObject.Columns(entity.GetType());
            Run(command =>
            {
                if (entity.Verified)
                {
                    string set = string.Join(", ", columns.Where(c => !keys.Contains(c.Value.ColumnName.ToLowerInvariant()))
                        .Select(c => Condition.Column(c.Value.ColumnName) + " = " + Condition.Parameter(command, c.Key.GetValue(entity))));
                    command.CommandText = "UPDATE " + Condition.Column(table) + " SET " + set + " WHERE " + KeyClause(command, entity, keys);
                }
                else
                {
                    command.CommandText = "INSERT INTO " + Condition.Column(table)
                        + " (" + string.Join(", ", columns.Select(c => Condition.Column(c.Value.ColumnName))) + ") VALUES ("
                        + string.Join(", ", columns.Select(c => Condition.Parameter(command, c.Key.GetValue(entity)))) + ")";
                }
                return command.ExecuteNonQuery();
            });
            entity.Verified = true;
        }

        public void DeleteEntity(EntityObject entity)
        {
            string table = EntityObject.TableOf(entity.GetType());
            List<string> keys = Keys(table);
            Run(command =>
            {
                command.CommandText = "DELETE FROM " + Condition.Column(table) + " WHERE " + KeyClause(command, entity, keys);
                return command.ExecuteNonQuery();
            });
            entity.Verified = false;
        }

        /// <summary>The primary key columns of a table, lower case, as the database defines them.</summary>
        internal List<string> Keys(string table)
        {
            lock (_Keys)
            {
                if (!_Keys.ContainsKey(table.ToLowerInvariant()))
                {
                    _Keys[table.ToLowerInvariant()] = Rows("SELECT a.attname FROM pg_index i JOIN pg_attribute a ON a.attrelid = i.indrelid"
                        + " AND a.attnum = ANY(i.indkey) WHERE i.indisprimary AND i.indrelid = to_regclass(@p0)", table.ToLowerInvariant())
                        .Select(r => r.getValue("attname")).ToList();
                }
                return _Keys[table.ToLowerInvariant()];
            }
        }

        /// <summary>Runs a statement with the values @p0, @p1, ... and gives its rows as named strings.</summary>
        internal List<VContexts> Rows(string sql, params object[] values)
        {
            return Run(command =>
            {
                Prepare(command, sql, values);
                List<VContexts> rows = new List<VContexts>();
                using (IDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        VContexts row = new VContexts();
                        for (int i = 0; i < reader.FieldCount; i++)
                            row[reader.GetName(i)] = Convert.ToString(reader.GetValue(i));
                        rows.Add(row);
                    }
                }
                return rows;
            });
        }

        internal int Execute(string sql, params object[] values)
        {
            return Run(command =>
            {
                Prepare(command, sql, values);
                return command.ExecuteNonQuery();
            });
        }

        /// <summary>Runs an action on a command in the transaction, or on a connection held only for the call.</summary>
        internal T Run<T>(Func<NpgsqlCommand, T> action)
        {
            if (_Transaction != null)
            {
                using (NpgsqlCommand command = new NpgsqlCommand("", _Connection, _Transaction))
                    return action(command);
            }
            using (NpgsqlConnection connection = new NpgsqlConnection(_ConnectionString))
            {
                connection.Open();
                using (NpgsqlCommand command = new NpgsqlCommand("", connection))
                    return action(command);
            }
        }

        private static void Prepare(NpgsqlCommand command, string sql, object[] values)
        {
            command.CommandText = sql;
            foreach (object value in values)
                Condition.Parameter(command, value);
        }

        private static string KeyClause(NpgsqlCommand command, EntityObject entity, List<string> keys)
        {
            var columns = EntityObject.Columns(entity.GetType());
            return string.Join(" AND ", keys.Select(key => Condition.Column(key) + " = " + Condition.Parameter(command,
                columns.First(c => c.Value.ColumnName.ToLowerInvariant() == key).Key.GetValue(entity))));
        }

        private static void Fill(EntityObject entity, IDataRecord record)
        {
            foreach (var column in EntityObject.Columns(entity.GetType()))
            {
                for (int i = 0; i < record.FieldCount; i++)
                {
                    if (string.Equals(record.GetName(i), column.Value.ColumnName, StringComparison.OrdinalIgnoreCase))
                        EntityObject.SetValue(entity, column.Key, record.GetValue(i));
                }
            }
            entity.Verified = true;
        }
    }
}
