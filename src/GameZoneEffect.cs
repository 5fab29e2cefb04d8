/*
 * Pushes scene-wide render settings to shaders and RenderSettings. The settings are applied in
 * Awake and OnEnable, including in edit mode. The global cubemap, sun culling mask and a zeroed
 * _GlobalTime are always set. Ambient light and turning off shadow casting under the scene root
 * happen only in play mode. In play mode, LateUpdate writes unscaled real time into _GlobalTime
 * each frame.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GameZoneEffect : MonoBehaviour 
{
    public Cubemap envCubeMap;
    public Transform sceneRoot;
    public Light sunLight;
    public Color ambientColor = Color.white;
    public float ambientIntensity = 0.5f;

    void Awake()
    {
        SetGlobalShaderConsts();
    }

    void SetGlobalShaderConsts()
    {
        if (envCubeMap != null)
        {
            Shader.SetGlobalTexture("_EnvCube", envCubeMap);
        }
        if (sunLight != null)
        {
            sunLight.cullingMask = ObjectLayerMask.SunLightMask;
        }
        // Edit mode keeps the time at 0; in play mode LateUpdate overwrites it every frame.
        Shader.SetGlobalFloat("_GlobalTime", 0);

        if (Application.isPlaying)
        {
            RenderSettings.ambientLight = ambientColor;
            RenderSettings.ambientIntensity = ambientIntensity;
            if (sceneRoot == null)
            {
                // Without an assigned root, shadow changes apply to this object's hierarchy.
                sceneRoot = this.transform;
            }
            if (SceneMgr.Instance != null)
            {                                        
                if(SceneMgr.Instance.GetCurLevelId()!= (int)SceneELType.StrongHold)//堡垒level隐藏了 只有场景模型不接收投影会出问题
                    UnGfx.SetShadowRecursively(sceneRoot, UnityEngine.Rendering.ShadowCastingMode.Off, true);
            }
        }
    }

    void OnEnable()
    {
        SetGlobalShaderConsts();
    }

    void LateUpdate()
    {
        if (Application.isPlaying)
        {
            Shader.SetGlobalFloat("_GlobalTime", Time.realtimeSinceStartup);
        }
    }
}
