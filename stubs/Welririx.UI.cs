// Stands in for the Welririx framework: the base of all applets.
using System;
using Welririx.Core;
using Welririx.Core.AccessControl;
using Welririx.Core.Business;

namespace Welririx.UI {
    public abstract class VisualApplet {
        private readonly ComponentList m_CompList = new ComponentList();

        protected ComponentList CompList {
            get { return m_CompList; }
        }

        protected User CurrentUser {
            get { return User.Current; }
        }

        protected IBusinessComponent NewComponent(string moniker, User user) {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies()) {
                var type = assembly.GetType(moniker);
                if (type != null) {
                    return (IBusinessComponent) Activator.CreateInstance(type);
                }
            }
            return null;
        }

        public Result Initialize() {
            return SetDefaultValues();
        }

        protected virtual Result SetDefaultValues() {
            return Result.Success;
        }
    }
}
