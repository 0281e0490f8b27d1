// Stand-in for Ajax.NET (Ajax.dll, namespace Ajax), which no package registry serves.
// Written from BusMap's own callers, with only what they use: [AjaxMethod] marks a method that the
// browser may call; Utility.RegisterTypeForAjax(type) writes into the calling page one JavaScript
// function per [AjaxMethod] method of that type, as TypeName.Method(arg1, ..., [callback]); and
// AjaxHandler (registered in src/web.config as ajax.ashx) creates the type, calls the named method
// with the posted arguments converted to its parameter types, and answers {"value":..,"error":..}.
using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.Compilation;
using System.Web.Script.Serialization;
using System.Web.UI;

namespace Ajax
{
    [AttributeUsage(AttributeTargets.Method)]
    public class AjaxMethodAttribute : Attribute
    {
    }

    public static class Utility
    {
        public static void RegisterTypeForAjax(Type type)
        {
            Page page = HttpContext.Current == null ? null : HttpContext.Current.Handler as Page;
            if (page == null)
                return;
            // Each generated function posts a synchronous XMLHttpRequest, and any trailing
            // callback runs before the call returns, whereas Ajax.NET calls asynchronously when a
            // callback is given.
            page.ClientScript.RegisterClientScriptBlock(typeof(Utility), "ajaxCall", "function ajaxCall(type, method, args) {\n" +
                "  var cb = args.length > 0 && typeof args[args.length - 1] == 'function' ? Array.prototype.pop.call(args) : null;\n" +
                "  var x = new XMLHttpRequest();\n" +
                "  x.open('POST', '" + VirtualPathUtility.ToAbsolute("~/ajax.ashx") + "?type=' + type + '&method=' + method, false);\n" +
                "  x.send(JSON.stringify(Array.prototype.slice.call(args)));\n" +
                "  var res = JSON.parse(x.responseText);\n" +
                "  if (cb) cb(res);\n" +
                "  return res;\n}\n", true);
            StringBuilder script = new StringBuilder("var " + type.Name + " = {};\n");
            foreach (MethodInfo method in type.GetMethods())
            {
                if (method.IsDefined(typeof(AjaxMethodAttribute), true))
                    script.Append(type.Name + "." + method.Name + " = function () { return ajaxCall('" +
                        type.FullName + "', '" + method.Name + "', arguments); };\n");
            }
            page.ClientScript.RegisterClientScriptBlock(typeof(Utility), type.FullName, script.ToString(), true);
        }
    }

    public class AjaxHandler : IHttpHandler
    {
        public bool IsReusable { get { return true; } }

        public void ProcessRequest(HttpContext context)
        {
            JavaScriptSerializer json = new JavaScriptSerializer();
            object value = null;
            string error = null;
            try
            {
                Type type = BuildManager.GetType(context.Request.QueryString["type"], true);
                MethodInfo method = type.GetMethod(context.Request.QueryString["method"]);
                if (method == null || !method.IsDefined(typeof(AjaxMethodAttribute), true))
                    throw new MissingMethodException(type.Name, context.Request.QueryString["method"]);
                string body = new System.IO.StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                object[] posted = body.Length == 0 ? new object[0] : json.Deserialize<object[]>(body);
                ParameterInfo[] parameters = method.GetParameters();
                object[] args = new object[parameters.Length];
                for (int i = 0; i < parameters.Length; i++)
                    args[i] = i < posted.Length && posted[i] != null
                        ? Convert.ChangeType(posted[i], parameters[i].ParameterType, CultureInfo.InvariantCulture) : null;
                value = method.Invoke(method.IsStatic ? null : Activator.CreateInstance(type), args);
            }
            catch (Exception ex)
            {
                while (ex is TargetInvocationException && ex.InnerException != null)
                    ex = ex.InnerException;
                error = ex.Message;
            }
            context.Response.ContentType = "application/json";
            context.Response.Write(json.Serialize(new { value = value, error = error }));
        }
    }
}
