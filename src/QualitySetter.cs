/*
 * Applies the current QualityManager level to the scene by switching two groups of objects on or
 * off, setting the camera's far clip plane, turning post-processing on or off and capping
 * per-pixel lights, with Low and Med also asking CSShaderChanger for low-quality shaders and High
 * and Ultra for high-quality ones. Awake caches components from the camera, and Start applies the
 * level once and then subscribes, so every later level change reruns the same method.
 */
using UnityEngine;

public class QualitySetter : MonoBehaviour {
    /// <summary>
    /// Objects in disableWhenLow are inactive only at Low, while disableWhenMed objects are
    /// inactive at both Low and Med; both groups are active at High and Ultra, and null entries are
    /// skipped.
    /// </summary>
    public GameObject[] disableWhenLow, disableWhenMed;
    public Material[] roadsMaterials;
    Shader lowQualityShader, highQualityShader;
    public Camera gameCamera;
    DynamicFogAndMist.DynamicFog fog;
    UnityEngine.PostProcessing.PostProcessingBehaviour postprocess;

    /// <summary>
    /// Awake runs before Start, so the cached references exist when the first SetForQuality runs;
    /// without a gameCamera they stay null and the setters below do nothing.
    /// </summary>
    void Awake() {
        if (gameCamera != null) {
            fog = gameCamera.gameObject.GetComponent<DynamicFogAndMist.DynamicFog>();
            postprocess = gameCamera.gameObject.GetComponent<UnityEngine.PostProcessing.PostProcessingBehaviour>();
        }

        lowQualityShader = Shader.Find("Mobile/Bumped Diffuse");
        highQualityShader = Shader.Find("Standard");
    }

    void Start() {
        SetForQuality();

        QualityManager.QualityChangedEvent += SetForQuality;
    }

    /// <summary>
    /// Removing the handler keeps the static event from calling back into a destroyed component.
    /// </summary>
    void OnDestroy() {
        QualityManager.QualityChangedEvent -= SetForQuality;
    }

    /// <summary>
    /// Each case sets both object groups explicitly, so the result does not depend on the previous
    /// level; a level with no case changes nothing.
    /// </summary>
    void SetForQuality() {
        switch (QualityManager.currentLevel) {
            case QualityManager.Level.Low:
                for (int i = 0; i < disableWhenLow.Length; i++) {
                    if (disableWhenLow[i]) {
                        disableWhenLow[i].SetActive(false);
                    }
                }

                for (int i = 0; i < disableWhenMed.Length; i++) {
                    if (disableWhenMed[i]) {
                        disableWhenMed[i].SetActive(false);
                    }
                }

                SetFarPlane(100);
                SetPostprocess(false);

                // Zero leaves no light counted as a per-pixel light, against 1 at High and 2 at
                // Ultra.
                QualitySettings.pixelLightCount = 0;

                // This requires CSShaderChanger.instance to be set before the call.
                CSShaderChanger.instance.SetShaders(CSShaderChanger.ShaderQuality.LOW);
                break;
            case QualityManager.Level.Med:
                for (int i = 0; i < disableWhenLow.Length; i++) {
                    if (disableWhenLow[i]) {
                        disableWhenLow[i].SetActive(true);
                    }
                }

                for (int i = 0; i < disableWhenMed.Length; i++) {
                    if (disableWhenMed[i]) {
                        disableWhenMed[i].SetActive(false);
                    }
                }

                SetFarPlane(120);
                SetPostprocess(false);

                QualitySettings.pixelLightCount = 0;
                CSShaderChanger.instance.SetShaders(CSShaderChanger.ShaderQuality.LOW);
                break;
            case QualityManager.Level.High:
                for (int i = 0; i < disableWhenLow.Length; i++) {
                    if (disableWhenLow[i]) {
                        disableWhenLow[i].SetActive(true);
                    }
                }

                for (int i = 0; i < disableWhenMed.Length; i++) {
                    if (disableWhenMed[i]) {
                        disableWhenMed[i].SetActive(true);
                    }
                }

                SetPostprocess(false);
                SetFarPlane(150);
                SetPostprocess(false);

                QualitySettings.pixelLightCount = 1;
                // A game scene started on its own, without the menu, has no shader changer.
                if (CSShaderChanger.instance != null)
                    CSShaderChanger.instance.SetShaders(CSShaderChanger.ShaderQuality.HIGH);
                break;
            case QualityManager.Level.Ultra:
                for (int i = 0; i < disableWhenLow.Length; i++) {
                    if (disableWhenLow[i]) {
                        disableWhenLow[i].SetActive(true);
                    }
                }

                for (int i = 0; i < disableWhenMed.Length; i++) {
                    if (disableWhenMed[i]) {
                        disableWhenMed[i].SetActive(true);
                    }
                }

                SetPostprocess(true);

                SetFarPlane(170);

                QualitySettings.pixelLightCount = 2;
                if (CSShaderChanger.instance != null)
                    CSShaderChanger.instance.SetShaders(CSShaderChanger.ShaderQuality.HIGH);
                break;
        }
    }

    void SetDynamicFog(bool enabled) {
        if (fog != null) {
            fog.enabled = enabled;
        }
    }

    /// <summary>
    /// Distances rise with quality: 100 at Low, 120 at Med, 150 at High and 170 at Ultra.
    /// </summary>
    void SetFarPlane(float value) {
        if (gameCamera != null) {
            gameCamera.farClipPlane = value;
        }
    }

    void SetPostprocess(bool enabled) {
        if (postprocess != null) {
            postprocess.enabled = enabled;
        }
    }
}
