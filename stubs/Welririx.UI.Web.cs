// Stands in for the Welririx framework: the child applet open in this browser session.
using System.Web;
using Welririx.Presentation;

namespace Welririx.UI.Web {
    public static class AppletSession {
        public static ChildVisualApplet Current {
            get { return HttpContext.Current.Session["Welririx.Applet"] as ChildVisualApplet; }
            set { HttpContext.Current.Session["Welririx.Applet"] = value; }
        }
    }
}
