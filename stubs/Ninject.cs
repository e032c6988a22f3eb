//// Stand-in for Ninject, Ninject.Web.Common and Ninject.MVC5 (not served by NuGet here): the members
//// NinjectWebCommon calls; the kernel becomes MVC's dependency resolver and builds the controllers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.Mvc;
using Ninject.Syntax;

namespace Ninject
{
    public interface IKernel : IDisposable
    {
        BindingToSyntax<T> Bind<T>();
        object Get(Type service);
        IEnumerable<object> GetAll(Type service);
    }

    public class StandardKernel : IKernel
    {
        private Dictionary<Type, List<Func<object>>> bindings = new Dictionary<Type, List<Func<object>>>();

        public BindingToSyntax<T> Bind<T>()
        {
            List<Func<object>> list = new List<Func<object>>();
            // Each Bind replaces any earlier bindings of the same type, whereas Ninject adds to
            // them.
            this.bindings[typeof(T)] = list;
            return new BindingToSyntax<T>(this, list);
        }

        ////the binding, else the class built through its constructor, else null
        public object Get(Type service)
        {
            object bound = this.GetAll(service).FirstOrDefault();
            if (bound != null || service.IsAbstract || service.ContainsGenericParameters)
            {
                return bound;
            }
            foreach (ConstructorInfo ctor in service.GetConstructors().OrderByDescending(c => c.GetParameters().Length))
            {
                object[] args = ctor.GetParameters().Select(p => this.Get(p.ParameterType)).ToArray();
                if (!args.Contains(null))
                {
                    return ctor.Invoke(args);
                }
            }
            // A type that is neither bound nor buildable gives null here; Ninject's Get throws an
            // ActivationException instead.
            return null;
        }

        public IEnumerable<object> GetAll(Type service)
        {
            List<Func<object>> list;
            this.bindings.TryGetValue(service, out list);
            return (list ?? new List<Func<object>>()).Select(create => create()).ToList();
        }

        public void Dispose()
        {
            this.bindings.Clear();
        }
    }
}

namespace Ninject.Syntax
{
    public class BindingToSyntax<T>
    {
        private IKernel kernel;
        private List<Func<object>> list;

        public BindingToSyntax(IKernel kernel, List<Func<object>> list)
        {
            this.kernel = kernel;
            this.list = list;
        }

        public void To<TImplementation>() where TImplementation : T
        {
            this.list.Add(() => this.kernel.Get(typeof(TImplementation)));
        }

        public void ToMethod(Func<IKernel, T> method)
        {
            this.list.Add(() => method(this.kernel));
        }
    }
}

namespace Ninject.Modules
{
}

namespace Ninject.Web.Common
{
    public class Bootstrapper
    {
        private static IKernel kernelInstance;

        public IKernel Kernel
        {
            get { return kernelInstance; }
        }

        public void Initialize(Func<IKernel> createKernelCallback)
        {
            kernelInstance = createKernelCallback();
            DependencyResolver.SetResolver(kernelInstance.Get, kernelInstance.GetAll);
        }

        public void ShutDown()
        {
            if (kernelInstance != null)
            {
                kernelInstance.Dispose();
                kernelInstance = null;
            }
        }
    }

    ////hands the application to the kernel's IHttpModule bindings
    public class NinjectHttpModule : IHttpModule
    {
        public void Init(HttpApplication context)
        {
            foreach (IHttpModule module in new Bootstrapper().Kernel.GetAll(typeof(IHttpModule)))
            {
                module.Init(context);
            }
        }

        public void Dispose()
        {
        }
    }

    ////nothing here is scoped to a request
    public class OnePerRequestHttpModule : IHttpModule
    {
        public void Init(HttpApplication context)
        {
        }

        public void Dispose()
        {
        }
    }

    ////nothing here is injected into the HttpApplication
    public class HttpApplicationInitializationHttpModule : IHttpModule
    {
        public void Init(HttpApplication context)
        {
        }

        public void Dispose()
        {
        }
    }
}
