-- The game's Lua entry: Client runs this file and calls Main once the asset files are ready.

-- Opens the start screen (health notice, user agreement, enter).
function Main()
	UIManager.Instance:LoadUI("UI/Prefab/Warning")
end

-- Called by SceneMgr after each scene load, before the hall or the battle is set up.
function OnLevelWasLoaded(level)
end

-- Called by Client when the app is paused or resumed.
function OnApplicationPause(paused)
end
