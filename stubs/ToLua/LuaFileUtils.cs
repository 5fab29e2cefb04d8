// Stand-in for ToLua's LuaFileUtils and LuaResLoader: they read Lua files by name (".lua" may be
// left off). LuaFileUtils reads from <dataPath>/Lua (LuaConst.luaDir); LuaResLoader reads the
// files that ship under Resources/Lua in the player's folder.
using System.IO;
using UnityEngine;

namespace LuaInterface
{
    public class LuaFileUtils
    {
        protected string root = Path.Combine(Application.dataPath, "Lua");

        /// <summary>The file's text, or null if there is no such file.</summary>
        public virtual string ReadFile(string fileName)
        {
            if (!fileName.EndsWith(".lua")) fileName += ".lua";
            string path = Path.Combine(root, fileName);
            return File.Exists(path) ? File.ReadAllText(path) : null;
        }
    }

    public class LuaResLoader : LuaFileUtils
    {
        public LuaResLoader() { root = Path.Combine(Application.dataPath, "Resources", "Lua"); }
    }
}
