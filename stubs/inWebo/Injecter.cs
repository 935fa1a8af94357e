// Stands in for Injecter of the inWebo in-document library: runs scripts in a page and sets the
// page's global variables.
using System;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;
using mshtml;
using Newtonsoft.Json;

namespace inWebo
{
    public class Injecter
    {
        private readonly HTMLDocument document;

        public Injecter(HTMLDocument document)
        {
            this.document = document;
        }

        /// <summary>
        /// True when the document has a window to run scripts in.
        /// </summary>
        public bool CanExecJs
        {
            get { return document != null && document.parentWindow != null; }
        }

        public void execScript(string script)
        {
            document.parentWindow.execScript(script, "JavaScript");
        }

        /// <summary>
        /// Declares the variable in the page, then sets it through the window's late binding, so
        /// that an object reaches the page's scripts as itself.
        /// </summary>
        public void setIndocVariable(string name, object value)
        {
            execScript("var " + name + " = null;");
            CallSite<Func<CallSite, object, object, object>> site = CallSite<Func<CallSite, object, object, object>>.Create(
                Binder.SetMember(CSharpBinderFlags.None, name, typeof(Injecter), new[]
                {
                    CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
                    CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null)
                }));
            site.Target(site, document.parentWindow, value);
        }
    }
}
