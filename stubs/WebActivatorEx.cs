//// Stand-in for the WebActivatorEx library, which NuGet does not serve here: only the attributes
//// that NinjectWebCommon puts on the assembly. Before the application starts it calls every start
//// method so named; when the application's domain unloads, every shutdown method.
using System;
using System.Reflection;

[assembly: System.Web.PreApplicationStartMethod(typeof(WebActivatorEx.ActivationManager), "Run")]

namespace WebActivatorEx
{
    public abstract class BaseActivationMethodAttribute : Attribute
    {
        private Type type;
        private string methodName;

        protected BaseActivationMethodAttribute(Type type, string methodName)
        {
            this.type = type;
            this.methodName = methodName;
        }

        public void InvokeMethod()
        {
            this.type.GetMethod(this.methodName, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, null);
        }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class PreApplicationStartMethodAttribute : BaseActivationMethodAttribute
    {
        public PreApplicationStartMethodAttribute(Type type, string methodName) : base(type, methodName)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ApplicationShutdownMethodAttribute : BaseActivationMethodAttribute
    {
        public ApplicationShutdownMethodAttribute(Type type, string methodName) : base(type, methodName)
        {
        }
    }

    public static class ActivationManager
    {
        public static void Run()
        {
            Assembly site = typeof(ActivationManager).Assembly;
            foreach (PreApplicationStartMethodAttribute start in site.GetCustomAttributes(typeof(PreApplicationStartMethodAttribute), false))
            {
                start.InvokeMethod();
            }
            AppDomain.CurrentDomain.DomainUnload += (sender, e) =>
            {
                foreach (ApplicationShutdownMethodAttribute stop in site.GetCustomAttributes(typeof(ApplicationShutdownMethodAttribute), false))
                {
                    stop.InvokeMethod();
                }
            };
        }
    }
}
