// Stand-in for Noesis.Javascript, a Windows-only V8 wrapper that no registry here serves:
// only the members that XModify calls, handing the work on to the Jint interpreter.
using System;
using Jint;

namespace Noesis.Javascript
{
    public class JavascriptContext : IDisposable
    {
        private readonly Engine engine = new Engine();

        public void SetParameter(string name, object obj)
        {
            engine.SetValue(name, obj);
        }

        // A script error throws out of Run.
        public object Run(string code)
        {
            return engine.Evaluate(code).ToObject();
        }

        public void Dispose()
        {
            engine.Dispose();
        }
    }
}
