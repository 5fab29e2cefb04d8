// Stand-in for ToLua's LuaClient: the MonoBehaviour that owns the main Lua state. Awake makes the
// state with the loader from InitLoader, then OnLoadFinished runs StartMain, which runs Main.lua,
// keeps its OnLevelWasLoaded and calls its Main.
namespace LuaInterface
{
    public class LuaClient : UnityEngine.MonoBehaviour
    {
        public static LuaClient Instance;
        protected LuaState luaState;
        protected LuaFunction levelLoaded;

        public static LuaState GetMainState() { return Instance.luaState; }

        protected virtual LuaFileUtils InitLoader() { return new LuaFileUtils(); }

        protected virtual void Awake()
        {
            Instance = this;
            luaState = new LuaState(InitLoader());
            OnLoadFinished();
        }

        protected virtual void OnLoadFinished() { StartMain(); }

        protected virtual void StartMain()
        {
            luaState.DoFile("Main.lua");
            levelLoaded = luaState.GetFunction("OnLevelWasLoaded");
            CallMain();
        }

        protected void CallMain()
        {
            LuaFunction main = luaState.GetFunction("Main");
            main.Call();
            main.Dispose();
        }

        public virtual void Destroy()
        {
            if (levelLoaded != null) levelLoaded.Dispose();
            levelLoaded = null;
            if (luaState != null) luaState.Dispose();
            luaState = null;
            if (ReferenceEquals(Instance, this)) Instance = null;
        }
    }
}
