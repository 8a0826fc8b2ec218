// Stand-in for the Dot.StreamObject library: a small working replacement of its data layer over PostgreSQL (Npgsql).
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Reflection;
using Npgsql;

namespace Dot.StreamObject
{
    public class StreamContext
    {
        private string _ConnectionString;
        private NpgsqlConnection _Connection;
        private NpgsqlTransaction _Transaction;

        /// A Writeable context runs in one transaction until Commit or RollBack
        public bool Writeable { get; set; }

        public StreamContext(string DbName)
        {
            _ConnectionString = ConfigurationManager.ConnectionStrings[DbName].ConnectionString;
        }

        public void Commit() { End(true); }
        public void RollBack() { End(false); }
        public void Close() { End(false); }

        private void End(bool commit)
        {
            if (_Connection == null) return;
            try
            {
                if (commit) _Transaction.Commit(); else _Transaction.Rollback();
            }
            finally
            {
                _Connection.Close();
                _Connection = null;
                _Transaction = null;
            }
        }

        /// Runs one command: on the pending transaction of a Writeable context, else on a connection closed right after
        private T Run<T>(string sql, List<object> args, Func<NpgsqlCommand, T> work)
        {
            NpgsqlConnection objConnection = _Connection;
            if (objConnection == null)
            {
                objConnection = new NpgsqlConnection(_ConnectionString);
                objConnection.Open();
                if (Writeable)
                {
                    _Connection = objConnection;
                    _Transaction = objConnection.BeginTransaction();
                }
            }
            try
            {
                using (NpgsqlCommand objCommand = new NpgsqlCommand(sql, objConnection, _Transaction))
                {
                    for (int uint_index = 0; uint_index < args.Count; uint_index++)
                        objCommand.Parameters.AddWithValue("p" + uint_index, args[uint_index] ?? DBNull.Value);
                    return work(objCommand);
                }
            }
            finally
            {
                if (_Connection == null) objConnection.Close();
            }
        }

        internal List<object[]> Rows(string sql, List<object> args, int top)
        {
            return Run(sql, args, objCommand =>
            {
                List<object[]> objRows = new List<object[]>();
                using (NpgsqlDataReader objReader = objCommand.ExecuteReader())
                {
                    while ((top <= 0 || objRows.Count < top) && objReader.Read())
                    {
                        object[] objRow = new object[objReader.FieldCount];
                        objReader.GetValues(objRow);
                        objRows.Add(objRow);
                    }
                }
                return objRows;
            });
        }

        private static List<PropertyInfo> Mapped(Type type, out string table)
        {
            table = "";
            List<PropertyInfo> objProps = new List<PropertyInfo>();
            foreach (PropertyInfo objProp in type.GetProperties())
            {
                AttributeMapping objAttr = (AttributeMapping)Attribute.GetCustomAttribute(objProp, typeof(AttributeMapping));
                if (objAttr == null) continue;
                table = objAttr.TableName;
                objProps.Add(objProp);
            }
            return objProps;
        }

        private static string Column(PropertyInfo objProp)
        {
            return ((AttributeMapping)Attribute.GetCustomAttribute(objProp, typeof(AttributeMapping))).ColumnName;
        }

        private static object Value(PropertyInfo objProp, EntityObject entity)
        {
            object uobj_value = objProp.GetValue(entity, null);
            return uobj_value is DateTime && (DateTime)uobj_value == default(DateTime) ? null : uobj_value;
        }

        public List<EntityObject> RetrieveEntitys(CriteriaRetrieve criteria)
        {
            return RetrieveEntitys<EntityObject>(criteria);
        }

        public List<T> RetrieveEntitys<T>(CriteriaRetrieve criteria) where T : EntityObject
        {
            string ustr_table;
            List<PropertyInfo> objProps = Mapped(criteria.EntityType, out ustr_table);
            List<object> args = new List<object>();
            string ustr_columns = string.Join(", ", objProps.ConvertAll(Column));
            List<T> objEntitys = new List<T>();
            foreach (object[] objRow in Rows("SELECT " + ustr_columns + " FROM " + ustr_table + criteria.Sql(args), args, 0))
            {
                T objEntity = (T)Activator.CreateInstance(criteria.EntityType);
                for (int uint_index = 0; uint_index < objProps.Count; uint_index++)
                {
                    if (objRow[uint_index] != DBNull.Value) objProps[uint_index].SetValue(objEntity, objRow[uint_index], null);
                }
                objEntity.Verified = true;
                objEntitys.Add(objEntity);
            }
            return objEntitys;
        }

        public EntityObject RetrieveEntity(CriteriaRetrieve criteria)
        {
            List<EntityObject> objEntitys = RetrieveEntitys(criteria);
            return objEntitys.Count > 0 ? objEntitys[0] : null;
        }

        /// Loads the row of the entity's key into the entity, which is Verified when found
        public void RetrieveEntity(EntityObject entity)
        {
            CriteriaRetrieve objCriteria = new CriteriaRetrieve(entity.GetType());
            KeyCondition(entity, objCriteria.NewCondition());
            EntityObject objFound = RetrieveEntity(objCriteria);
            if (objFound == null) return;
            string ustr_table;
            foreach (PropertyInfo objProp in Mapped(entity.GetType(), out ustr_table)) objProp.SetValue(entity, objProp.GetValue(objFound, null), null);
            entity.Verified = true;
        }

        /// Inserts a new entity, updates a Verified one
        public void SaveChanges(EntityObject entity)
        {
            string ustr_table;
            List<PropertyInfo> objProps = Mapped(entity.GetType(), out ustr_table);
            List<object> args = new List<object>();
            List<string> ustr_names = new List<string>();
            foreach (PropertyInfo objProp in objProps)
            {
                args.Add(Value(objProp, entity));
                ustr_names.Add(entity.Verified ? Column(objProp) + " = @p" + (args.Count - 1) : "@p" + (args.Count - 1));
            }
            string ustr_sql;
            if (entity.Verified)
            {
                Condition objKeys = new Condition();
                KeyCondition(entity, objKeys);
                ustr_sql = "UPDATE " + ustr_table + " SET " + string.Join(", ", ustr_names) + " WHERE " + objKeys.Sql(args);
            }
            else
            {
                ustr_sql = "INSERT INTO " + ustr_table + " (" + string.Join(", ", objProps.ConvertAll(Column)) + ") VALUES (" + string.Join(", ", ustr_names) + ")";
            }
            Run(ustr_sql, args, objCommand => objCommand.ExecuteNonQuery());
            entity.Verified = true;
        }

        public void DeleteEntity(EntityObject entity)
        {
            string ustr_table;
            Mapped(entity.GetType(), out ustr_table);
            Condition objKeys = new Condition();
            KeyCondition(entity, objKeys);
            List<object> args = new List<object>();
            Run("DELETE FROM " + ustr_table + " WHERE " + objKeys.Sql(args), args, objCommand => objCommand.ExecuteNonQuery());
        }

        /// Adds the entity's primary key, as the database defines it, to a condition
        private void KeyCondition(EntityObject entity, Condition objCondition)
        {
            string ustr_table;
            List<PropertyInfo> objProps = Mapped(entity.GetType(), out ustr_table);
            List<object> args = new List<object>();
            args.Add(ustr_table.ToLowerInvariant());
            List<object[]> objKeys = Rows("SELECT a.attname FROM pg_index i JOIN pg_attribute a ON a.attrelid = i.indrelid AND a.attnum = ANY(i.indkey) WHERE i.indisprimary AND i.indrelid = to_regclass(@p0)", args, 0);
            foreach (PropertyInfo objProp in objProps)
            {
                if (objKeys.Exists(objKey => string.Equals((string)objKey[0], Column(objProp), StringComparison.OrdinalIgnoreCase)))
                    objCondition.Equals(Column(objProp), Value(objProp, entity));
            }
        }
    }
}
