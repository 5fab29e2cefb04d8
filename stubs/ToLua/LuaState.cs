// Stand-in for ToLua's LuaState and LuaFunction, handing on to the MoonSharp interpreter: DoFile
// runs a file that the loader reads (require goes through the same loader), GetFunction fetches a
// global function, and a LuaFunction calls it with the arguments pushed since BeginPCall. As ToLua's
// generated bindings do, a global that Lua does not define names the C# class of that name
// (UIManager.Instance:LoadUI(...)), reached through MoonSharp's userdata.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using MoonSharp.Interpreter;
using MoonSharp.Interpreter.Loaders;

namespace LuaInterface
{
    public class LuaState : IDisposable
    {
        Script script;

        class Loader : ScriptLoaderBase
        {
            readonly LuaFileUtils files;
            public Loader(LuaFileUtils files) { this.files = files; ModulePaths = new[] { "?.lua" }; }
            public override bool ScriptFileExists(string name) { return files.ReadFile(name) != null; }
            public override object LoadFile(string file, Table globalContext) { return files.ReadFile(file); }
        }

        static LuaState()
        {
            // MoonSharp takes the engine's UnityEngine types for Unity's and, when it starts, prints
            // to standard output that Unity's asset loader is missing. This state has its own
            // loader, so that line is dropped.
            TextWriter stdout = Console.Out;
            Console.SetOut(TextWriter.Null);
            try { RuntimeHelpers.RunClassConstructor(typeof(Script).TypeHandle); }
            finally { Console.SetOut(stdout); }
        }

        public LuaState(LuaFileUtils loader)
        {
            script = new Script(CoreModules.Preset_Complete);
            script.Options.DebugPrint = s => Debugger.Log(s);
            script.Options.ScriptLoader = new Loader(loader);
            UserData.RegistrationPolicy = MoonSharp.Interpreter.Interop.InteropRegistrationPolicy.Automatic;
            script.Globals.MetaTable = new Table(script);
            script.Globals.MetaTable["__index"] = DynValue.NewCallback((context, args) => ClassNamed(args[1].CastToString()));
        }

        /// <summary>The C# class of that full name as a Lua value, or nil.</summary>
        static DynValue ClassNamed(string name)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type = name == null ? null : assembly.GetType(name);
                if (type != null) return UserData.CreateStatic(type);
            }
            return DynValue.Nil;
        }

        public void DoFile(string fileName)
        {
            var loader = (ScriptLoaderBase)script.Options.ScriptLoader;
            string code = (string)loader.LoadFile(fileName, null);
            if (code == null) throw new LuaException("cannot open " + fileName);
            script.DoString(code, null, fileName);
        }

        /// <summary>The global function of that name, or null (logged when beLogMiss) if there is none.</summary>
        public LuaFunction GetFunction(string funcName, bool beLogMiss = true)
        {
            DynValue value = script.Globals.Get(funcName);
            if (value.Type == DataType.Function) return new LuaFunction(script, value);
            if (beLogMiss) Debugger.LogWarning("Lua function {0} not exists", funcName);
            return null;
        }

        public void Dispose() { script = null; }
    }

    public class LuaFunction : IDisposable
    {
        readonly Script script;
        DynValue func;
        readonly List<DynValue> args = new List<DynValue>();

        internal LuaFunction(Script script, DynValue func) { this.script = script; this.func = func; }

        public void BeginPCall() { args.Clear(); }
        public void Push(object arg) { args.Add(DynValue.FromObject(script, arg)); }
        public void PCall() { script.Call(func, args.ToArray()); }

        /// <summary>Calls with the pushed arguments and these, then forgets them.</summary>
        public void Call(params object[] more)
        {
            foreach (object arg in more) Push(arg);
            PCall();
            args.Clear();
        }

        public void EndPCall() { args.Clear(); }
        public void Dispose() { args.Clear(); func = null; }
    }

    public class LuaException : Exception
    {
        public LuaException(string message) : base(message) { }
    }
}
