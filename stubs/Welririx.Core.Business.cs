// Stands in for the Welririx framework: business components, one row each of the DataStore table named like the class.
using System;
using System.Collections.Generic;
using System.Data;
using Welririx.Core.Exceptions;
using Welririx.Core.SystemServices;
using Welririx.Resources;

namespace Welririx.Core.Business {
    public interface IBusinessComponent {
        Result LoadByKey();
        Result Add();
        Result Update();
        Result BeginTransaction(string name);
        Result CommitTransaction(string name);
        Result RollBackTransaction(string name);
    }

    public abstract class BusinessComponent : IBusinessComponent {
        private string m_Transaction;

        public abstract int Key { get; set; }

        protected virtual void Read(DataRow row) {}

        protected virtual void Write(DataRow row) {}

        public Result LoadByKey() {
            return Run(table => Found(table, Read));
        }

        public Result Add() {
            return Run(table => {
                var row = table.NewRow();
                Write(row);
                table.Rows.Add(row);
                Key = (int) row[table.PrimaryKey[0]];
                return Result.Success;
            });
        }

        public Result Update() {
            return Run(table => Found(table, Write));
        }

        public Result BeginTransaction(string name) {
            if (m_Transaction != null) {
                return Error(string.Format(Messages.TransactionOpen, m_Transaction));
            }
            m_Transaction = name;
            return Result.Success;
        }

        public Result CommitTransaction(string name) {
            return EndTransaction(name, DataStore.Save);
        }

        public Result RollBackTransaction(string name) {
            return EndTransaction(name, DataStore.RejectChanges);
        }

        private Result EndTransaction(string name, Action end) {
            if (name != m_Transaction) {
                return Error(string.Format(Messages.NoTransaction, name));
            }
            m_Transaction = null;
            return Run(table => {
                end();
                return Result.Success;
            });
        }

        private Result Run(Func<DataTable, Result> step) {
            lock (DataStore.Lock) {
                try {
                    var rslt_Run = step(DataStore.Table(GetType().Name));
                    if (m_Transaction == null) {
                        DataStore.Save();
                    }
                    return rslt_Run;
                } catch (Exception e) {
                    DataStore.RejectChanges();
                    return ExceptionManager.Publish(this, e);
                }
            }
        }

        private Result Found(DataTable table, Action<DataRow> step) {
            var row = table.Rows.Find(Key);
            if (row == null) {
                return Error(string.Format(Messages.NotFound, GetType().Name, Key));
            }
            step(row);
            return Result.Success;
        }

        private Result Error(string message) {
            return new Result(this, 0, ResultSeverity.Error, message);
        }
    }

    public class ComponentList {
        private readonly Dictionary<string, IBusinessComponent> m_Components = new Dictionary<string, IBusinessComponent>();

        public void Add(IBusinessComponent component, string id) {
            m_Components[id] = component;
        }

        public IBusinessComponent GetByID(string id) {
            IBusinessComponent component;
            return m_Components.TryGetValue(id, out component) ? component : null;
        }
    }
}
